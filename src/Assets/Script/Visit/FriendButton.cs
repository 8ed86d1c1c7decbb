/*
 * One social button in the friend button bar, typed 1, 2 or 3. Create loads the prefab with the
 * type, Ready renames the object by type, and InitButton picks its sprite from IconName. Clicks
 * open the social window, the visit window or the visit record window. Losing selection hides the
 * whole bar unless the new hit belongs to it.
 */
using UnityEngine;
using Wnd;

public class FriendButton : MonoBehaviour {
	public static XMap<int, string> IconName = new XMap<int, string> ()
	{
		{1, "sys_12"},
		{2, "sys_38"},
		{3, "sys_39"}
	};
	
	public UISprite m_spIcon;

	private int m_iType;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public static void Create(GameObject parent, int iType, AssetBundleLoader.DelegateAdded onFinish)
	{
		AssetBundleLoader.AddChild(parent, "DynamicPrefabs/Visit/FriendButton", iType, onFinish);
	}
	
	void Ready(object param)
	{
		int iType = (int)param;
		switch (iType)
		{
		case 1:
			this.name = "BtnFriend";
			break;
		case 2:
			this.name = "BtnVisit";
			break;
		case 3:
			this.name = "BtnVisitRecord";
			break;
		default:
			break;
		}
		InitButton (iType);
	}
	
	public void InitButton(int iType)
	{		
		m_iType = iType;
		m_spIcon.spriteName = IconName[iType];
		m_spIcon.MakePixelPerfect();
	}
	
	void OnClick()
	{
		switch(m_iType)
		{
		case 1:
			// Pending friend requests open the social window on the request view first.
			if (SocialData.mFriendsRequest.Count > 0)
			{
				WndSocial.Create(SocialType.FriendRequest);
			}
			else
			{
				WndSocial.Create(SocialType.Friend);
			}
			
			break;
		case 2:
			G_ValueRange vr = new G_ValueRange();
			ScriptInfo.GetValueRange((int)E_VALIDCONST.e_Visit_Min_Grade,ref vr);
			// Visit and visit record share a minimum grade read from the value table. Below that
			// grade, a toast names the level and no window opens.
			if (TownMain.GetMasterInfo().iGrade < vr.fMaxVal)
			{
				Toast.Show("功能"+vr.fMaxVal+"级后开启！",null,"DynamicPrefabs/UIToast/Toast");
				return;
			}

			MasterWnd.CreateNew("Visit/VisitWnd");
			break;
		case 3:
			G_ValueRange vr1 = new G_ValueRange();
			ScriptInfo.GetValueRange((int)E_VALIDCONST.e_Visit_Min_Grade,ref vr1);
			if (TownMain.GetMasterInfo().iGrade < vr1.fMaxVal)
			{
				Toast.Show("功能"+vr1.fMaxVal+"级后开启！",null,"DynamicPrefabs/UIToast/Toast");
				return;
			}

			MasterWnd.CreateNew("Visit/VisitRecordWnd");
			break;
		default:
			break;
		}
	}
	private void OnSelect(bool bSelect)
	{
		if (!bSelect)
		{
			BoxCollider col = UICamera.lastHit.collider as BoxCollider;
			if (col)
			{
				Transform t = col.transform;
				// The bar stays open when the new hit is the bar itself, its drag item or a direct
				// child of that item, or when an OnlineGiftBagTip is the current window.
				if (MasterWnd.Wnd is OnlineGiftBagTip || t == FriendButtonList.GetInstance.m_objDragItem || t.parent == FriendButtonList.GetInstance.m_objDragItem
					|| t == FriendButtonList.GetInstance.transform)
				{
					return;
				}
			}
			FriendButtonList.ForcusHideButtons();
		}
	}
}
