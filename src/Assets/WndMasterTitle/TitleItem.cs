/*
 * Represents one entry in the title list. UpdateTitleData binds a title ID and colours its name
 * grey when the player does not own the title. State reads ownership and use from the player's
 * data on every access. OnClick tells the open title window to move the selection here, set its
 * button state from State and display this title.
 */
using UnityEngine;

/// <summary>
/// 称号列表中的一项: 点击选中, 称号窗口显示它的说明和使用按钮的状态.
/// </summary>
public class TitleItem : MonoBehaviour
{
	public enum TitleState
	{
		TITLE_INACTIVE,		// 未获得
		TITLE_ACTIVE,		// 已获得
		TITLE_USED,			// 使用中
	}

	public UISprite lbBg;
	public UILabel lbName;
	public int m_titleId;
	public bool m_bSelect = false;

	/// 称号的状态
	public TitleState State
	{
		get
		{
			// A missing entry means the title is not owned. An owned entry then decides between in
			// use and merely owned through bIsUse.
			if (!PlayerData.MyData.hasData(30, m_titleId))
				return TitleState.TITLE_INACTIVE;
			G_TitleData titleData = (G_TitleData)PlayerData.MyData[30, m_titleId];
			return titleData.bIsUse ? TitleState.TITLE_USED : TitleState.TITLE_ACTIVE;
		}
	}

	public void UpdateTitleData(int titleId)
	{
		m_titleId = titleId;
		G_MasterTitle masterTitle = new G_MasterTitle();
		ScriptInfo.G_GetMasterTitle(titleId, ref masterTitle);
		string color = State == TitleState.TITLE_INACTIVE ? "[808080]" : "[692A00]";
		lbName.text = color + UILabelEx.Get(Converter.Bytes2String(masterTitle.cName)) + "[-]";
	}

	void OnClick()
	{
		// Clicks do nothing unless the current master window is the title window.
		MasterTitle wnd = MasterWnd.Wnd as MasterTitle;
		if (wnd == null)
			return;
		wnd.ChangeSelectEffect(gameObject);
		m_bSelect = true;
		lbBg.spriteName = "win_xiaokuang2";
		lbBg.MakePixelPerfect();
		wnd.SetButtonEnable(State);
		wnd.UpdateDisplay(m_titleId);
	}
}
