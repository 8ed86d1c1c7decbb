/*
 * List entry showing a player's name and level. The seek background and label are shown only when
 * the player's status is 1, and a click passes the player's user id to WndMasterInfo.SendMessage.
 */
using UnityEngine;

public class BtnSeekInfo : MonoBehaviour {
	
	public UISprite mSpSeekBg;
	public UILabel mLbSeek;
	
	private UserInfo m_Player;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void SetPlayerInfo(UserInfo player, int index)
	{
		m_Player = player;
		transform.FindChild("LabelName").GetComponent<UILabel>().text = m_Player.cUserName;
		transform.FindChild("LabelLevel").GetComponent<UILabel>().text = "Lv."+m_Player.iLevel.ToString();

		if (m_Player.iStatus == 1)
		{
			mSpSeekBg.gameObject.SetActive(true);
			mLbSeek.gameObject.SetActive(true);
		}
		else
		{
			mSpSeekBg.gameObject.SetActive(false);
			mLbSeek.gameObject.SetActive(false);
		}
	}
	
	void OnClick()
	{
		WndMasterInfo.SendMessage(m_Player.dwUserID, false);
	}
}
