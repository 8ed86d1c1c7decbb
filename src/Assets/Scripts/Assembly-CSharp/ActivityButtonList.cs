/*
 * Town button bar for activities, shop and VIP. One instance is kept in a static field.
 * UpdateDisplay loads the prefab when no instance exists, and otherwise calls Refresh, which shows
 * or hides the activity-dependent buttons from ActivitiesData, TurntableData and VIPData. Start
 * wires every button to its click method and runs the first Refresh, so a freshly loaded bar is
 * correct without a second call.
 */
using UnityEngine;

/// <summary>
/// 城里的活动按钮: 活动, 首充, 转盘, 礼包, 月卡, 在线礼包, 充值, VIP, 商城, 黑市; 按现有的活动显示,
/// 点了打开对应的窗口. 收到活动列表时(ActivitiesNetMsg)建立并刷新.
/// </summary>
public class ActivityButtonList : MonoBehaviour
{
	public const string LAYER_MAIN = "PanelUI 0 Main";
	/// <summary>
	/// Fixed activity ID for the month card; its button looks up this exact ID, not the activity
	/// type.
	/// </summary>
	public const int MONTH_CARD_ID = 4101;

	public GameObject btnActivities;
	public GameObject btnFirstCharge;
	public GameObject btnLottery;
	public GameObject btnGiftBag;
	public GameObject btnMonthCard;
	public GameObject btnOnlineGift;
	public GameObject btnCharge;
	public GameObject btnVIP;
	public GameObject btnVIPUpgrade;
	public GameObject btnMall;
	public GameObject btnBlackShop;

	private static ActivityButtonList m_instance = null;

	/// 按现有的活动刷新按钮(还没有按钮时建立)
	public static void UpdateDisplay()
	{
		if (m_instance == null)
		{
			AssetBundleLoader.AddChild(BaseWnd.GetLayer(LAYER_MAIN), "DynamicPrefabs/Activities/ActivityButtonList");
			// No refresh here: the new bar refreshes itself in Start once it is loaded.
			return;
		}
		m_instance.Refresh();
	}

	void Awake()
	{
		// Set in Awake, which runs before Start, so UpdateDisplay calls in between still find this
		// instance.
		m_instance = this;
	}

	void Start()
	{
		GlobalMethod.RegistObjectMessage(btnActivities, gameObject, "ClickActivities");
		GlobalMethod.RegistObjectMessage(btnFirstCharge, gameObject, "ClickFirstCharge");
		GlobalMethod.RegistObjectMessage(btnLottery, gameObject, "ClickLottery");
		GlobalMethod.RegistObjectMessage(btnGiftBag, gameObject, "ClickGiftBag");
		GlobalMethod.RegistObjectMessage(btnMonthCard, gameObject, "ClickMonthCard");
		GlobalMethod.RegistObjectMessage(btnOnlineGift, gameObject, "ClickOnlineGift");
		GlobalMethod.RegistObjectMessage(btnCharge, gameObject, "ClickCharge");
		GlobalMethod.RegistObjectMessage(btnVIP, gameObject, "ClickVIP");
		GlobalMethod.RegistObjectMessage(btnVIPUpgrade, gameObject, "ClickVIPUpgrade");
		GlobalMethod.RegistObjectMessage(btnMall, gameObject, "ClickMall");
		GlobalMethod.RegistObjectMessage(btnBlackShop, gameObject, "ClickBlackShop");
		Refresh();
	}

	void Refresh()
	{
		ActivitiesData firstCharge = ActivitiesData.GetFirstDataByType((int)E_ActivityType.E_Type_FirstCharge);
		// The first-charge button shows while such an activity exists and its reward has not been
		// claimed.
		btnFirstCharge.SetActive(firstCharge != null && firstCharge.GetCompeleteState() != (int)ENUM_ActiveStatus.ACTIVE_RECEVED);
		TurntableData turntable = TurntableData.FindActiveTurnTable();
		// Shown only when an open turntable still has draws left today.
		btnLottery.SetActive(turntable != null && turntable.GetLeftTime() > 0);
		btnGiftBag.SetActive(ActivitiesData.GetCurDataByType((int)E_ActivityType.E_Type_GiftBag) != null);
		btnMonthCard.SetActive(ActivitiesData.GetByID(MONTH_CARD_ID) != null);
		btnOnlineGift.SetActive(ActivitiesData.GetCurDataByType((int)E_ActivityType.E_Type_OnlineGift) != null);
		// The upgrade button appears only for a VIP who is not yet at the top grade.
		btnVIPUpgrade.SetActive(VIPData.IsVIP() && !VIPData.IsVIPFull());
	}

	void ClickActivities()
	{
		ActivitiesMainPanel.Create();
	}

	void ClickFirstCharge()
	{
		FirstChargePanel.Create();
	}

	void ClickLottery()
	{
		LotteryActivitiesPanel.Create();
	}

	void ClickGiftBag()
	{
		BuyGiftBagPanel.Create((int)E_ActivityType.E_Type_GiftBag);
	}

	void ClickMonthCard()
	{
		MasterWnd.Create("Activities/MonthCardWnd");
	}

	void ClickOnlineGift()
	{
		ActivitiesData data = ActivitiesData.GetCurDataByType((int)E_ActivityType.E_Type_OnlineGift);
		// A claimable gift is claimed, otherwise the tip shows; with no current online-gift
		// activity nothing happens.
		if (data != null && data.GetCompeleteState() == (int)ENUM_ActiveStatus.ACTIVE_COMPLETED)
			ActivitiesNetMsg.SendActiveRequest(data.GetID());
		else if (data != null)
			OnlineGiftBagTip.Show(data);
	}

	void ClickCharge()
	{
		ChargeWnd.Create();
	}

	void ClickVIP()
	{
		// A VIP sees the time panel; others get the purchase panel.
		if (VIPData.IsVIP())
			VIPTimePanel.Create();
		else
			VIPCheckPanel.Create(false);
	}

	void ClickVIPUpgrade()
	{
		VIPUpgradePanel.Create();
	}

	void ClickMall()
	{
		MasterMall.Create();
	}

	void ClickBlackShop()
	{
		MasterWnd.Create("BlackShop");
	}

	void OnDestroy()
	{
		// Cleared only when this object is the stored instance, so a newer bar is not lost.
		if (m_instance == this)
			m_instance = null;
	}
}
