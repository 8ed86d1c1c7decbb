/*
 * Main VIP status window showing the current grade name, remaining time, privilege text and count,
 * the diamond balance and a one-item gift slot. Start registers the other-grades button, attaches
 * a MyPopupList to the renew button and calls UpdateDisplay, which rebuilds every part from
 * VIPData and the master info. Choosing a grade in the popup opens VIPPayPanel as a normal
 * purchase of that grade.
 */
using Wnd;
using UnityEngine;
using System.Text;
public class VIPTimePanel : MasterWnd
{
	public GameObject			m_btRenew;
	public GameObject			m_btShowOtherVIP;
	public CityTime				m_cLeftTime;
	public UILabel				m_lbVipName;
	public ItemSlot				m_itemSlot;
	public UILabel				m_lbPrivilege;
	public PropItem				m_propDiamond;
	public Number				m_priCount;

	private MyPopupList m_popRenew;
	private int		m_iTotalPage;
	private int		m_iCurPage;
	private int		m_iToBuyGrade;

	void Start ()
	{
		RegisterButtonMsg();
		// The popup list is added at runtime. Its init callback opens VIPCheckPanel, and its click
		// callback receives the chosen grade as a boxed int.
		m_popRenew = m_btRenew.AddComponent<MyPopupList>();
		m_popRenew.m_clickFun = ClickPopBt;
		m_popRenew.m_initFun = InitBeforeClick;
		m_popRenew.m_prefabPath = "DynamicPrefabs/VIP/MyPopupContentBase";
		m_popRenew.m_bgName = "win_tipsbeijing";
		UpdateDisplay(null);
	}

	void Update ()
	{
		
	}

	void RegisterButtonMsg()
	{
		GlobalMethod.RegistObjectMessage(m_btShowOtherVIP,base.gameObject,"ClickShowOtherPrivilege");
	}

	void SetVipLeftInfo()
	{
		G_VipType vipType = new G_VipType();
		ScriptInfo.GetVipTypeInfo(VIPData.GetGrade(),ref vipType);
		m_lbVipName.text = GlobalMethod.getIDStr(VIPData.GetGrade())+GlobalMethod.SetStringColor(UILabelEx.Get("您现在是") + " ", "934e01") +
			GlobalMethod.SetStringColor(UILabelEx.Get(System.Text.Encoding.UTF8.GetString(vipType.cName).TrimEnd('\0')), vipType.iR,vipType.iG,vipType.iB,255);

		if (!VIPData.IsVIPFull())
		{
			m_lbVipName.text += "       "+GlobalMethod.SetStringColor(UILabelEx.Get("(提升VIP等级可获得更多特权)"), "ff0000");
		}

		m_cLeftTime.m_eTimeType = E_TimeType.ett_ss_ff;
		m_cLeftTime.SetTime(VIPData.GetLeftTime(),false,null);
	}

	void InitGift()
	{
		m_itemSlot.RemoveObj(null);
		int iValidGiftID = VIPData.GetGiftID();
		// A gift id of 0 falls back to the gift of the current grade before the slot is filled.
		if (iValidGiftID == 0)
			iValidGiftID = VIPData.GetVipType().iGiftID; 

		CMD_G_ItemData itemData = new CMD_G_ItemData();
		itemData.iID = iValidGiftID;
		itemData.iCount = 1;

		m_itemSlot.AddObj(itemData,null);
	}

	void ClickRenew()
	{
		VIPPayPanel.Create(VIPData.GetGrade(),true);
	}

	void ClickShowOtherPrivilege()
	{
		VIPCheckPanel.Create(true);
	}

	public static void Create()
	{
		MasterWnd.Create("VIP/VIPTimePanel");
	}

	private void BuyVIP()
	{
		CMD_G_MasterData masterInfo = TownMain.GetMasterInfo();
		G_VipType vipType = new G_VipType();
		ScriptInfo.GetVipTypeInfo(m_iToBuyGrade,ref vipType);

		// Prices are negative, so -iDiamod is the number of diamonds needed; a shortfall opens the
		// charge window instead of sending the request.
		if (-vipType.iDiamod > masterInfo.iDiamond)
		{
			ChargeWnd.Create();
			return;
		}

		VIPNetMsg.SendVIPRequest(VIPData.GetGrade(),0,true);
	}

	void ClickRightArrow()
	{
		if (m_iCurPage < m_iTotalPage)
			++m_iCurPage;
	}

	void ClickGet()
	{
		// A nonzero gift id means the gift can still be claimed; otherwise a toast is shown and
		// nothing is sent.
		if (VIPData.GetGiftID() != 0)
		{
			VIPNetMsg.SendVIPGiftRequest();
		}
		else
		{
			Toast.Show("今天您已领取过礼包，明天再来吧！",null,"DynamicPrefabs/UIToast/Toast");
		}
	}

	public override void UpdateDisplay(object obj)
	{
		m_lbPrivilege.text = VIPMain.GetVipPrivilegeDesc(VIPData.GetGrade());

		CMD_G_MasterData masterInfo = TownMain.GetMasterInfo();

		G_NomalValue nValue = new G_NomalValue();
		nValue.iType = 1;
		nValue.iID = 2;
		nValue.iCount = masterInfo.iDiamond;
		m_propDiamond.SetInfoNew(nValue,0,0,string.Empty,true);

		m_priCount.SetValue(VIPMain.GetVipRrivilegeCount(VIPData.GetGrade()).ToString());

		SetVipLeftInfo();
		InitGift();
	}

	void InitBeforeClick(MyPopupList param)
	{
		VIPCheckPanel.Create(false);
	}

	void ClickPopBt(object iIndex)
	{
		int iVipGrade = (int)iIndex;
		VIPPayPanel.Create(iVipGrade,true);
	}
}
