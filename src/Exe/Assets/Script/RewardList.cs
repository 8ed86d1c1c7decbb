/*
 * Sets the text of a scrolling reward label, finding the child UILabel on first use if none is
 * assigned.
 */
using UnityEngine;

/// <summary>
/// 奖励列表: 可滚动的多行文字
/// </summary>
public class RewardList : MonoBehaviour
{
	public UILabel mLabel;

	public void SetText(string text)
	{
		if (mLabel == null)
		{
			mLabel = GetComponentInChildren<UILabel>();
		}
		if (mLabel != null)
		{
			mLabel.text = text;
		}
	}
}
