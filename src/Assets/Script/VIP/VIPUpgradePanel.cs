/*
 * Window for upgrading to a higher VIP grade. InitDisplay waits one frame, then InitPanel rebuilds
 * the grade list with only the grades above the player's own. The first item whose load callback
 * runs becomes the selection, and UpdateDisplay shows that grade's name, privileges, gift,
 * original price and upgrade price. ClickOpen passes the selected grade to VIPPayPanel with the
 * normal flag false, so the upgrade pricing is used.
 */
using System.Collections;
using Wnd;
using UnityEngine;
public class VIPUpgradePanel : MasterWnd
{
	public GameObject m_btOpen;
	public GameObject m_vipItemList;
	public Number	m_numPri;
	public Number	m_oldPrice;
	public Number	m_newPrice;
	public ItemSlot	m_giftSlot;
	public UILabel	m_lbVipName;
	public UILabel	m_lbPriInfo;
	public UILabel	m_lbDiamond;
	public UILabel	m_lbPlayerName;

	VIPItem		m_cSelectedVIP;
	MyGrid		m_grid;
	int			m_iVipGrade;

	void Start ()
	{
		GlobalMethod.RegistObjectMessage(m_btOpen,base.gameObject,"ClickOpen");
	}

	public static void Create()
	{
		CreateNew("VIP/VIPUpgradePanel");
	}

	protected override IEnumerator InitDisplay()
	{
		yield return 0;
		InitPanel();
	}

	public override void UpdateDisplay(object obj)
	{
		// Players who are not VIP, or are already at the top grade, have nothing to upgrade to, so
		// the window closes.
		if (!VIPData.IsVIP() || VIPData.IsVIPFull())
		{
			OnClose();
			return;
		}

		G_VipType vipType = new G_VipType();
		G_VipType ownerType = VIPData.GetVipType();

		// A zero return is only logged; the labels are still filled from the default-initialised
		// record.
		if (ScriptInfo.GetVipTypeInfo(m_iVipGrade,ref vipType) == 0)
		{
			Debug.LogError("error type = "+m_iVipGrade);
		}

		m_lbVipName.text = UILabelEx.Format("{0}特权:",UILabelEx.Get(Converter.RealTrim(vipType.cName)));
		m_lbPriInfo.text = VIPMain.GetVipPrivilegeDesc(m_iVipGrade);

		m_numPri.SetValue(VIPMain.GetVipRrivilegeCount(m_iVipGrade).ToString());

		// get gift info
		m_giftSlot.RemoveObj(null);
		CMD_G_ItemData	itemData = new CMD_G_ItemData();
		itemData.iID = vipType.iGiftID;
		itemData.iCount = 1;
		m_giftSlot.AddObj(itemData,null);

		CMD_G_MasterData masterInfo = TownMain.GetMasterInfo();
		m_lbDiamond.text = GlobalMethod.FormatValue(masterInfo.iDiamond);

		if (masterInfo.cNickName != null)
		{
			m_lbPlayerName.text = UILabelEx.Format(
				"亲爱的{0},您现在是{1}会员！",masterInfo.cNickName,
				UILabelEx.Format(Converter.RealTrim(ownerType.cName)));
		}

		// The old price is the negated table price, and the new price subtracts the current
		// grade's price. For example, -300 owned and -800 target give 800 and 500.
		m_oldPrice.SetValue((-vipType.iDiamod).ToString());
		m_newPrice.SetValue((ownerType.iDiamod - vipType.iDiamod).ToString());
	}

	private void InitPanel()
	{
		LoadAllVipGrade();

		// m_cSelectedVIP is set only inside an item's load callback in LoadAllVipGrade.
		if (m_cSelectedVIP == null)
		{
			OnClose();
			Toast.Show(UILabelEx.Get("您的Vip等级已是最高级"),null,"DynamicPrefabs/UIToast/Toast");
			return;
		}

		ShowSelectedVipInfo(m_cSelectedVIP);
	}

	void ClickOpen()
	{
		VIPPayPanel.Create(m_cSelectedVIP.GetVipGrade(),false);
	}

	private void LoadAllVipGrade()
	{
		// destory this first
		GlobalMethod.DestroyChildren(m_vipItemList.transform);

		G_VipGradeList vipGradeList = new G_VipGradeList();
		ScriptInfo.GetVipGradeList(ref vipGradeList);

		for (int i=0;i<vipGradeList.iGradeNum;++i)
		{
			// Grades at or below the current one are skipped.
			if (VIPData.GetGrade() >= vipGradeList.iGradeList[i])
				continue;

			VIPItem.CreateItem(m_vipItemList,vipGradeList.iGradeList[i],delegate(GameObject go) {
				VIPItem item = go.GetComponent<VIPItem>();
				GlobalMethod.RegistObjectMessage(go,base.gameObject,"ClickVIPItem",UIButtonMessage.Trigger.OnClick,true);

				if (m_cSelectedVIP == null)
				{
					m_cSelectedVIP = item;
					m_vipItemList.GetComponent<MarkControl>().SelectedOne(go.name);
				}
			});

		}

		if (m_grid == null)
		{
			m_grid = m_vipItemList.GetComponent<MyGrid>();
		}

		m_grid.SetUpdate();
	}

	// 函数说明：
	// 	1，根据选择的项调整VIP特权显示处
	private void ShowSelectedVipInfo(VIPItem item)
	{
		// Selecting the grade that is already shown returns without refreshing.
		if (m_iVipGrade == item.GetVipGrade())
			return;

		m_iVipGrade = item.GetVipGrade();

		UpdateDisplay(null);
	}

	void ClickVIPItem(GameObject param)
	{
		VIPItem item = param.GetComponent<VIPItem>();
		// Clicking the item that is already selected is ignored.
		if (m_cSelectedVIP == item)
			return;

		m_cSelectedVIP = item;
		ShowSelectedVipInfo(item);
	}
}
