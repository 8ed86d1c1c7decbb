/*
 * Opens a purchase window for one activity type and keeps it in step with that activity's data.
 * Create stores the type in a static field before the prefab is created, and InitDisplay waits one
 * frame before UpdateDisplay looks up the current data for that type. If no data exists the window
 * closes itself; otherwise it fills the description, diamond price, remaining count and reward
 * list. Start wires the buy button to ClickBuy, which sends the activity request only after it
 * checks uses, completion state and diamonds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuyGiftBagPanel : MasterWnd
{
	/// <summary>
	/// Static so that Create can set it before the window object exists; each new window reads
	/// whichever type was stored last.
	/// </summary>
	private static int m_iActivityType = 0;
	

	private void Start()
	{
		GlobalMethod.RegistObjectMessage(m_btBuy, base.gameObject, "ClickBuy", UIButtonMessage.Trigger.OnClick, true);
	}
	
	// 创建急速购买窗口
	public static void Create(int iActivityType) {
		m_iActivityType = iActivityType;
		MasterWnd.CreateNew("Activities/BuyGiftBagPanel");
	}
	
	protected override IEnumerator InitDisplay()
	{
		yield return null;
		UpdateDisplay();
	}
	
	private void InitPanel() {

		ActivitiesData activityData = ActivitiesData.GetCurDataByType(m_iActivityType);
		if (activityData == null) {
			OnClose();
			return;
		}
		m_data = activityData;
		UpdateDisplay();
	}
	
	private void Update()
	{

	}

	private void ClickBuy() {
		// The checks run in a fixed order: remaining uses, then completion state, then price. The
		// request is sent only when all three pass.
		if (m_data.GetLeftTimes() <= 0) {
			Toast.Show(UILabelEx.Get("您的次数已用完！"), null, "DynamicPrefabs/UIToast/Toast");
			return;
		}
		
		if (m_data.GetCompeleteState() != (int)ENUM_ActiveStatus.ACTIVE_COMPLETED) {
			Toast.Show(UILabelEx.Get("您的次数已用完！"), null, "DynamicPrefabs/UIToast/Toast");
			return;
		}

		CMD_G_MasterData mi = TownMain.GetMasterInfo();
		// The diamond cost is held as a negative number (UpdateDisplay negates it for display), so
		// cost plus balance is what would be left. For example, a cost of -50 with 30 diamonds
		// gives -20 and stops here.
		if (m_data.GetDiamondCost() + mi.iDiamond < 0) {
			MessageBox.ShosLackDiamond("钻石不足");
			return;
		}
		
		ActivitiesNetMsg.SendActiveRequest(m_data.GetID());
	}
	
	
	public override void UpdateDisplay(object obj = null) {


		ActivitiesData activityData = ActivitiesData.GetCurDataByType(m_iActivityType);
		if (activityData == null) {
			OnClose();
			return;
		}
		m_data = activityData;

		G_ActiveEventType typeInfo = m_data.GetTypeInfo();
		m_lbDesc.text = UILabelEx.Get(typeInfo.cDescript.RealTrim()) + "\n" + UILabelEx.Get(typeInfo.cDescript2.RealTrim());
		G_NomalValue v = new G_NomalValue();
		v.iType = RES_TYPE.RES_TYPE_RESOURCE;
		v.iID = (int)ENUM_ResourceType.RESOURCE_TYPE_DIAMOND;
		v.iCount = -m_data.GetDiamondCost();
		m_propDiamond.SetInfoNew(v, 0, 0, string.Empty);

		// The remaining count reads 0 unless the activity is in the completed state.
		m_lbTime.text = m_data.GetCompeleteState() != (int)ENUM_ActiveStatus.ACTIVE_COMPLETED ? "0" : m_data.GetLeftTimes().ToString();

	
		// Old reward icons are removed before SetReward adds the new ones, and SortChildren then
		// lays the children out again.
		GlobalMethod.DestroyChildren(m_objReward.transform);
		m_data.SetReward(m_objReward);
		SortChildren sc = m_objReward.GetComponent<SortChildren>();
		sc.Resort(0.02f);

		
		m_spMan.gameObject.SetActive(true);
		m_spText.gameObject.SetActive(true);
		// Only type id 34 swaps the text and figure sprites and turns the lantern on. For any
		// other type, the prefab's sprites are left as they are.
		if (typeInfo.iType == 34) {
			m_spText.spriteName = "txt_wuyilibao";
			m_spText.MakePixelPerfect();
			
			m_spMan.spriteName = "om_nianshou";
			m_spMan.MakePixelPerfect();
			
			m_objLantern.SetActive(true);;
		}


	}
	
	public UnityEngine.GameObject m_btBuy;
	public UILabel m_lbDesc;
	public PropItem m_propDiamond;
	public UILabel m_lbTime;
	public UnityEngine.GameObject m_objReward;

	
	public UISprite m_spText;
	public UISprite m_spMan;
	public UnityEngine.GameObject m_objLantern;
	

	
	ActivitiesData m_data;
}
