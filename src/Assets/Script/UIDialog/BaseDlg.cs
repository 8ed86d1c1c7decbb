using UnityEngine;

/// <summary>
/// 对话框的基类: 由窗口在自己的对话框面板下创建, OnOpen 显示, OnClose 关闭, UpdateDisplay() 刷新.
/// </summary>
public class BaseDlg : BaseWnd
{
	public virtual void UpdateDisplay()
	{
	}

	public override void UpdateDisplay(object obj)
	{
		UpdateDisplay();
	}
}
