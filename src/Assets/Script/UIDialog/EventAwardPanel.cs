/*
 * Popup that lists an event reward. Init builds one line per nonzero field of the CMD_G_AwardEvent
 * and wires the OK button to close. The collider and base init run whatever the parameter.
 */
using UnityEngine;

/// <summary>
/// 事件奖励弹出框: 列出事件得到的金币、粮食、经验、民心和物品
/// </summary>
public class EventAwardPanel : PopupWnd
{
	public const string PATH = "DynamicPrefabs/UIDialog/EventAwardPanel";

	public UILabel lbAward;
	public GameObject btnOK;

	CMD_G_AwardEvent mAward;

	public static void Create(CMD_G_AwardEvent award)
	{
		PopupWnd.Create(PATH, award, true);
	}

	protected override void Init(object param)
	{
		// With any other parameter type the label stays as in the prefab and OK is not wired.
		if (param is CMD_G_AwardEvent)
		{
			mAward = (CMD_G_AwardEvent)param;
			string str = string.Empty;
			// Only nonzero fields produce a line; for example, gold 50, food 0 and xp 10 give "金币
			// +50", then a newline, then "经验 +10".
			if (mAward.iGold != 0) str += UILabelEx.Format("金币 +{0}\n", mAward.iGold);
			if (mAward.iFood != 0) str += UILabelEx.Format("粮食 +{0}\n", mAward.iFood);
			if (mAward.iXp != 0) str += UILabelEx.Format("经验 +{0}\n", mAward.iXp);
			if (mAward.iCiviliNum != 0) str += UILabelEx.Format("民心 +{0}\n", mAward.iCiviliNum);
			if (mAward.iProp1 != 0) str += UILabelEx.Format("物品 {0}\n", mAward.iProp1);
			if (mAward.iProp2 != 0) str += UILabelEx.Format("物品 {0}\n", mAward.iProp2);
			// Every line ends in a newline, so the last one is trimmed.
			lbAward.text = str.TrimEnd('\n');
			GlobalMethod.RegistObjectMessage(btnOK, gameObject, "OnButtonExit", UIButtonMessage.Trigger.OnClick, true);
		}
		InitCollider(gameObject, string.Empty, true);
		base.Init(param);
	}
}
