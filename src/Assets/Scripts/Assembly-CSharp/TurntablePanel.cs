/*
 * Lists every turntable type with its remaining draws and shows the latest broadcast; the button
 * opens the lottery panel. InitDisplay waits one frame and then calls UpdateDisplay. UpdateDisplay
 * walks every value of TurntableData.E_TurntableID, skips types that have no data, and builds the
 * label text one line per turntable. Start hooks m_btGo's click up to ClickGo.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 转盘一览: 各转盘是否开放, 今天剩余次数, 最近的中奖广播; 点"去抽奖"打开转盘
/// </summary>
public class TurntablePanel : MasterWnd
{
	public UILabel m_lbTurntables;
	public UILabel m_lbBroadcast;
	public GameObject m_btGo;

	public static void Create()
	{
		MasterWnd.Create("Activities/TurntablePanel");
	}

	void Start()
	{
		// The handler is passed by name as a string, so renaming ClickGo without changing this
		// string leaves the button with no handler.
		GlobalMethod.RegistObjectMessage(m_btGo, base.gameObject, "ClickGo", UIButtonMessage.Trigger.OnClick, true);
	}

	protected override IEnumerator InitDisplay()
	{
		yield return null;
		UpdateDisplay();
	}

	public override void UpdateDisplay(object obj = null)
	{
		string text = string.Empty;
		foreach (TurntableData.E_TurntableID eType in System.Enum.GetValues(typeof(TurntableData.E_TurntableID)))
		{
			TurntableData data = TurntableData.FindTurnTableByType((int)eType);
			if (data == null)
				continue;
			text += Converter.RealTrim(data.GetBase().cDescript) + "  ";
			// A turntable that is not active shows the coming-soon text in place of a count, but
			// it still gets its own line.
			text += data.GetActiveStatus() ? UILabelEx.Get("今日剩余次数：") + data.GetLeftTime() : UILabelEx.Get("敬请期待~~");
			text += "\n";
		}
		m_lbTurntables.text = text;
		m_lbBroadcast.text = TurntableData.GetBroadcast();
	}

	void ClickGo()
	{
		LotteryActivitiesPanel.Create();
	}
}
