using UnityEngine;

/// <summary>
/// 系统对话框(Android 原生对话框的替代): 文本 "标题&内容&确定&取消", 确定时调用回调. 用 MessageBox 显示.
/// </summary>
public class AndroidDialog
{
	public static void Alert(string text, MessageBox.Callback onOK)
	{
		MessageBox.Show(MessageBox.MB.CONFIRM, text, onOK, null);
	}
}
