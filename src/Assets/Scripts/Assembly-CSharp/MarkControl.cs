using UnityEngine;

/// <summary>
/// 一组按钮(子物体)中标出选中的一个: 选中的按钮的子物体 "Mark" 显示, 其余隐藏
/// </summary>
public class MarkControl : MonoBehaviour
{
	public const string MARK = "Mark";

	string m_strSelected = string.Empty;

	/// 选中名为 strName 的子物体
	public void SelectedOne(string strName)
	{
		m_strSelected = strName;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform child = transform.GetChild(i);
			Transform mark = child.Find(MARK);
			if (mark != null)
				mark.gameObject.SetActive(child.name == strName);
		}
	}
}
