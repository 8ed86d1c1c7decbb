/*
 * Main activities window. UpdateDisplay rebuilds one labelled row per stored activity in ID order,
 * then fills the discount strip from open discount activities. It also shows the compensation
 * button only when gifts are waiting. Each row is named with its activity ID; ClickActivity reads
 * the ID back, looks the activity up again and sends it by type to its own window, a claim request
 * or a toast. The three side buttons are wired once in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 活动总览: 列出全部活动(名字, 状态); 点一项打开该活动的窗口, 普通活动直接领奖.
/// 另有 CDKEY, 补偿奖励, 转盘的入口.
/// </summary>
public class ActivitiesMainPanel : MasterWnd
{
	public GameObject m_activityList;
	public GameObject m_discountList;
	public GameObject m_btCDKey;
	public GameObject m_btCompensation;
	public GameObject m_btTurntable;

	public static void Create()
	{
		MasterWnd.Create("Activities/ActivitiesMainPanel");
	}

	void Start()
	{
		GlobalMethod.RegistObjectMessage(m_btCDKey, base.gameObject, "ClickCDKey", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(m_btCompensation, base.gameObject, "ClickCompensation", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(m_btTurntable, base.gameObject, "ClickTurntable", UIButtonMessage.Trigger.OnClick, true);
	}

	protected override IEnumerator InitDisplay()
	{
		yield return null;
		UpdateDisplay();
	}

	public override void UpdateDisplay(object obj = null)
	{
		GlobalMethod.DestroyChildren(m_activityList.transform);

		int index = 0;
		foreach (ActivitiesData data in ActivitiesData.GetAll())
		{
			G_ActiveEventType typeInfo = data.GetTypeInfo();
			GameObject go = NGUITools.AddChild(m_activityList);
			go.name = data.GetID().ToString();
			// Rows are spaced 80 units apart, top to bottom in ID order.
			go.transform.localPosition = new Vector3(0f, -index * 80f, 0f);
			UILabel label = NGUITools.AddWidget<UILabel>(go);
			label.text = UILabelEx.Get(Converter.RealTrim(typeInfo.cName)) + "  " + GetStateText(data);
			NGUITools.AddWidgetCollider(go);
			// Every row is clickable whatever its state; ClickActivity decides what a click does.
			GlobalMethod.RegistObjectMessage(go, base.gameObject, "ClickActivity", UIButtonMessage.Trigger.OnClick, true);
			++index;
		}

		// 打折的商品
		GlobalMethod.DestroyChildren(m_discountList.transform);
		List<object> discounts = new List<object>();
		ActivitiesData.GetDataByType((int)E_ActivityType.E_Type_Discount, discounts);
		foreach (ActivitiesData data in discounts)
		{
			// Only discount activities that are open add an item to the strip.
			if (data.GetOpenStatus() != ActivityStatusControl.E_Status.eOpen)
				continue;
			G_ActiveEventData eventData = data.GetEventData();
			G_MarketMallGoods goods = new G_MarketMallGoods();
			ScriptInfo.GetMarketMallGood(eventData.iProperty1, ref goods);
			// Passes the goods ID, its normal diamond price from the mall table, and the
			// discounted price from fProperty2 cut to an int.
			DiscountItem.Create(m_discountList, eventData.iProperty1, goods.iDiamod, (int)eventData.fProperty2);
		}

		m_btCompensation.SetActive(ActivitiesData.GetPresentsData().Count > 0);
	}

	static string GetStateText(ActivitiesData data)
	{
		// An activity that is not open shows the grey not-open text whatever its completion state.
		if (data.GetOpenStatus() != ActivityStatusControl.E_Status.eOpen)
			return UILabelEx.Get("[808080]未开启[-]");
		switch ((ENUM_ActiveStatus)data.GetCompeleteState())
		{
		case ENUM_ActiveStatus.ACTIVE_COMPLETED: return UILabelEx.Get("[00ff00]可领取[-]");
		case ENUM_ActiveStatus.ACTIVE_RECEVED: return UILabelEx.Get("已领取");
		default: return UILabelEx.Get("进行中");
		}
	}

	void ClickActivity(GameObject go)
	{
		ActivitiesData data = ActivitiesData.GetByID(int.Parse(go.name));
		// The activity may have been removed since the list was drawn; the click then does
		// nothing.
		if (data == null)
			return;

		switch ((E_ActivityType)data.GetActivityType())
		{
		case E_ActivityType.E_Type_FirstCharge:
			FirstChargePanel.Create();
			break;
		case E_ActivityType.E_Type_GiftBag:
			BuyGiftBagPanel.Create(data.GetActivityType());
			break;
		case E_ActivityType.E_Type_OnlineGift:
			// A ready online gift is claimed at once; otherwise a tip shows its progress.
			if (data.GetCompeleteState() == (int)ENUM_ActiveStatus.ACTIVE_COMPLETED)
				ActivitiesNetMsg.SendActiveRequest(data.GetID());
			else
				OnlineGiftBagTip.Show(data);
			break;
		case E_ActivityType.E_Type_MonthCard:
			MasterWnd.Create("Activities/MonthCardWnd");
			break;
		case E_ActivityType.E_Type_AccumulateCharge:
			AccumulateChargePanel.Create();
			break;
		case E_ActivityType.E_Type_SCPvPFinalEight:
			WndSCPvPFinalEight.Create();
			break;
		default:
			// For types without their own window, a claimable activity sends the claim, and any
			// other shows its description as a toast.
			if (data.GetCompeleteState() == (int)ENUM_ActiveStatus.ACTIVE_COMPLETED)
				ActivitiesNetMsg.SendActiveRequest(data.GetID());
			else
				Toast.Show(UILabelEx.Get(Converter.RealTrim(data.GetTypeInfo().cDescript)), null, "DynamicPrefabs/UIToast/Toast");
			break;
		}
	}

	void ClickCDKey()
	{
		CDKeyPanel.Create();
	}

	void ClickCompensation()
	{
		CompensationPanel.Check();
	}

	void ClickTurntable()
	{
		TurntablePanel.Create();
	}
}
