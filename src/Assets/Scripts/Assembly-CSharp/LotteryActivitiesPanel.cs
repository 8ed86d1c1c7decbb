/*
 * Drives a prize wheel and a slot machine that both show the rewards of the selected turntable.
 * InitPanel picks the turntable kept from the last selection, or else the active one.
 * UpdateDisplay rebuilds both sets of reward slots and the text for remaining uses, cost and
 * broadcast, and resizes the broadcast collider. ClickRun checks activity, bag, level, uses and
 * cost, marks the panel busy and sends a draw request. TurntalbeRun then spins both displays on
 * the open window, or TurntableError clears the busy flag. OnRunEnd shows the rewards and puts the
 * master status back to town.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LotteryActivitiesPanel : MasterWnd
{

	/// <summary>
	/// Size of the prefab slot list, the icon list and both arrays of created slots.
	/// </summary>
	public const int SLOT_SIZE = 14;
	public UnityEngine.GameObject[] m_propList = new UnityEngine.GameObject[SLOT_SIZE];
	public UISprite[] m_icons = new UISprite[SLOT_SIZE];
	public PrizesTurntable m_turntable;
	public SlotMachine m_slotMachine;
	public UnityEngine.GameObject m_btNomal;
	public UnityEngine.GameObject m_btSilver;
	public UnityEngine.GameObject m_btGold;
	public UILabel m_lbTime;
	public UILabel m_lbCost;
	public UISprite m_spSelectName;
	public UILabel m_lbBroadcase;
	public UnityEngine.GameObject m_panelTip;
	public UnityEngine.GameObject m_openTip;
	public UnityEngine.GameObject m_objLights;
	public TweenPosition m_hand;
	public static bool m_bPressDrag;
	
	/// <summary>
	/// Static, so the turntable last chosen through SelectTurntable is shown again the next time
	/// the panel opens.
	/// </summary>
	private static TurntableData m_oldTurntable = null;

	private UnityEngine.GameObject m_objDrag;

	private MarkControl m_markControl;
	/// <summary>
	/// Holds the slot object created for each index; SetReward destroys and replaces the entry for
	/// its index each time it runs.
	/// </summary>
	private UnityEngine.GameObject[] m_turntableslots = new UnityEngine.GameObject[SLOT_SIZE];
	private UnityEngine.GameObject[] m_machineSlots = new UnityEngine.GameObject[SLOT_SIZE];

	private TurntableData m_selectTurntable;
	/// <summary>
	/// Set when a draw is requested and cleared by OnRunEnd or ErrorRun. While set, it blocks
	/// further draws and, after login, closing the panel.
	/// </summary>
	private bool m_bStartRun = false;
	
	/// <summary>
	/// Counts how many times the hand tween has finished.
	/// </summary>
	private int m_iHandMoveTime;

	
	
	public static void Create() {
		MasterWnd.Create("Activities/LotteryActivitiesPanel");
	}
	
	// Use this for initialization
	void Start () {

		
		GlobalMethod.RegistObjectMessage(m_btNomal, base.gameObject, "ClickNomal", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(m_btSilver, base.gameObject, "ClickSilver", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(m_btGold, base.gameObject, "ClickGold", UIButtonMessage.Trigger.OnClick, true);
		
		
		m_hand.onFinished = OnFinished;
		
	}

	/// <summary>
	/// After the hand tween finishes the first time it is reset; after the second time its object
	/// is destroyed.
	/// </summary>
	void OnFinished(UITweener tween) {
		m_iHandMoveTime++;
		
		if (m_iHandMoveTime >= 2) {
			
			GameObject.Destroy(tween.gameObject);
			return;
		}
		
		tween.Reset();
	}
	
	protected override IEnumerator InitDisplay()
	{
		yield return null;
		InitPanel();
	}
	
	void InitPanel() {

		
		// A turntable chosen earlier with SelectTurntable takes precedence over the one that is
		// currently active.
		TurntableData activity = m_oldTurntable;
		if (null == activity) {
			activity = TurntableData.FindActiveTurnTable();
		}
		
		if (null == activity) {
			OnClose();
			Toast.Show(UILabelEx.Get("没有转盘活动！"), null, "DynamicPrefabs/UIToast/Toast");
			
			return;
		}
		
		m_selectTurntable = activity;
	
		UpdateDisplay();
	}

	void OnRunEnd(object param) {
	
		m_bStartRun = false;
		MasterData.Status = MasterData.MasterStatus.STAT_TOWN;
		
		Toast.ClearQueue();
		
		// MakeVirsualData adds a resource reward into virsualInfo, and Toast.Rewarded receives
		// both records. An item reward comes back in iItemID and iCount instead and is shown
		// separately.
		CMD_G_MasterData finalInfo = TownMain.GetMasterInfo();
		CMD_G_MasterData virsualInfo = finalInfo;
		
		
		int iItemID = 0;
		int iCount = 0;
		MakeVirsualData(ref virsualInfo, ref iItemID, ref iCount);
		
		
		Toast.Rewarded(ref finalInfo, ref virsualInfo);
		
		
		if (0 != iItemID && iCount > 0) {
			Toast.Rewarded(iItemID, iCount);
		}
		
		// The newest whole-chat message, if there is one, is pushed to the town chat.
		if (ChatInput.wholeChat.Count > 0) {
			TownChat.UpdateTownChat(((WholeChat)ChatInput.wholeChat[ChatInput.wholeChat.Count-1]).chatTxt);
		}
		
		m_lbBroadcase.text = TurntableData.GetBroadcast();
	}
	

	public override void UpdateDisplay(object obj = null) {
		
		UpdateGoButton();

		// The wheel gets one reward per slot. The slot machine puts the first half on chain A and
		// the rest on chain B. For example, 14 rewards give 7 and 7, while 13 give 6 on A and 7 on
		// B.
		G_NomalValue[] arrRewards = m_selectTurntable.GetRewards();
		GameObject goChainA = m_slotMachine.TChainA.gameObject;
		GameObject goChainB = m_slotMachine.TChainB.gameObject;
		
		List<UnityEngine.Transform> childrenA = new List<Transform>();
		List<UnityEngine.Transform> childrenB = new List<Transform>();
		
		int iCircleLength = arrRewards.Length / 2;
		for (int s = 0; s < arrRewards.Length; s++) {

			// 圆盘
			SetReward(m_turntableslots, s, m_propList[s], arrRewards[s]);

			// 角子机
			if (s < iCircleLength) {
				SetReward(m_machineSlots, s, goChainA, arrRewards[s], childrenA, false);
				
			}
			else if (s >= arrRewards.Length-1) {
				
				// Only the last reward's slot carries the callback that gives both chain lists to
				// the slot machine.
				SetReward(m_machineSlots, s, goChainB, arrRewards[s], childrenB, false, delegate(object param){
					
					m_slotMachine.Init(childrenA, childrenB);
				});
			}
			else {
				
				SetReward(m_machineSlots, s, goChainB, arrRewards[s], childrenB, false);
			}
		}

		
		// While fewer uses than the base count have been spent, remaining equals base plus VIP
		// minus used; for example, base 3, VIP 2 and used 1 give 4.
		int iBaseTime = m_selectTurntable.GetBaseTime();
		int iVIPTime = m_selectTurntable.GetVIPTime();
		int iUseTime = m_selectTurntable.GetData().iCount;
		if (iUseTime < iBaseTime) {
			m_lbTime.text = UILabelEx.Get("今日剩余次数：") + (iBaseTime + iVIPTime - iUseTime);
		}
		else {
			// 基础次数已经用完
			if (0 == iVIPTime) {
				// 显示可获得额外次数的VIP等级
				G_VipPrivilege vipPri = new G_VipPrivilege();
				// Once the base uses are spent and there is no VIP extra, the label names the VIP
				// grade returned here and its extra count. A grade of -1 means there is none, and
				// 0 is shown instead.
				int iGrade  = VIPData.GetVipGradeByPrivilegeType(E_VIP_Define.VIP_PRIVILEGE_TURNTABLE, ref vipPri);
				if (-1 != iGrade) {
					G_VipType json = new G_VipType();
					// A zero return is treated as a failed lookup and is only logged, which leaves
					// the label unchanged.
					if (0 == ScriptInfo.GetVipTypeInfo(iGrade, ref json)) {
						Debug.LogError("error vip grade = " + iGrade);
					}
					else {
						m_lbTime.text = "[FFC104]" + UILabelEx.Get(json.cName.RealTrim()) + UILabelEx.Get("可获得额外次数：[-]") + (int)vipPri.fPriProperty + "";
					}
				}
				else {
					m_lbTime.text = UILabelEx.Get("今日剩余次数：") + 0;
				}
			}
			else {
				// VIP活动时间剩余次数
				m_lbTime.text = UILabelEx.Get("VIP剩余次数：") + (iVIPTime+iBaseTime-iUseTime);
			}
		}

		
		
		
		
		// Costs are negative numbers. A negative gold cost means the draw is paid in gold and
		// shows the negated value (-500 shows 500); otherwise the negated diamond cost is shown
		// with the item label.
		int iGold = m_selectTurntable.GetGoldCost();
		
		if (iGold < 0) {
			
			m_lbCost.text = "[FFC104]" + UILabelEx.Format("抽奖需要：\\n[-]{0}金币", -iGold);
		}
		else {
			
			m_lbCost.text = "[FFC104]" + UILabelEx.Format("抽奖需要：\\n[-]幸运石x{0}", -m_selectTurntable.GetDiamondCost());
		}
		
		
		m_lbBroadcase.text = TurntableData.GetBroadcast();
		
		
		// The broadcast label's parent gets a collider: one is added if missing, and otherwise an
		// existing one is resized to the current widget bounds.
		if (null == m_objDrag) {
			
			m_objDrag = m_lbBroadcase.transform.parent.gameObject;
		}
		
		UnityEngine.BoxCollider collider = m_objDrag.GetComponent<BoxCollider>();
		if (null == collider) {
			
			collider = NGUITools.AddWidgetCollider(m_objDrag);
		}
		else {
			
			
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(m_objDrag.transform);
			collider.size = b.size;
		}

		
		
		// The not-open tip is shown while the selected turntable is inactive.
		m_openTip.SetActive(!m_selectTurntable.GetActiveStatus());
		
		SetLightClose();
	}


	
	private void SetSelectName(string strName) {

		if (null != m_spSelectName) {
		
			m_spSelectName.spriteName = strName;
		}

	}
	
	private void UpdateGoButton() {
		
		// The MarkControl on the buttons' parent is looked up once and cached.
		if (null == m_markControl) {
			m_markControl = m_btNomal.transform.parent.GetComponent<MarkControl>();
		}
		
		// Highlights the button and title sprite for the selected turntable type; an unknown type
		// is only logged.
		switch((TurntableData.E_TurntableID)m_selectTurntable.GetTurntableType()) {
		case TurntableData.E_TurntableID.eNomal: 
			m_markControl.SelectedOne(m_btNomal.name); 
		
			SetSelectName("txt_youxiu");
			break;
		case TurntableData.E_TurntableID.eSilver: 
			
			m_markControl.SelectedOne(m_btSilver.name); 
			SetSelectName("txt_zuoyue");
			break; 
		case TurntableData.E_TurntableID.eGold: 
			m_markControl.SelectedOne(m_btGold.name); 
			SetSelectName("txt_shishi");
			break; 
		default : 
			Debug.LogError("error id"); 
			break; 
		} 
		
	}
	
	
	
	// 模拟派奖的数据
	void MakeVirsualData(ref CMD_G_MasterData mi, ref int iItemID, ref int iCount)  {
		
		// A resource reward is added into mi, and an item reward is returned through iItemID and
		// iCount. Any other type leaves all three unchanged.
		G_NomalValue reward = m_selectTurntable.GetReward();
		
		// 生成 模拟的数据
		if (RES_TYPE.RES_TYPE_RESOURCE == reward.iType) {
			int tmp = TownMain.GetDataByType(ref mi, reward.iID);
			TownMain.SetDataByType(reward.iID, (tmp + reward.iCount), ref mi);
		}
		else if (RES_TYPE.RES_TYPE_ITEM == reward.iType) {

			iItemID = reward.iID;
			iCount = reward.iCount;
		}
	}

	/// <summary>
	/// Destroys the slot object at iIndex and creates a new one for the reward under protlist.
	/// OnCreate stores the new slot back in slots and sets its background: the wheel style when
	/// bCircle is set, and otherwise a quality border for items plus a frame. Non-wheel slots are
	/// also named with a three-digit index such as 007. OnCreate then adds the slot to transList
	/// and runs callBack. Indexes past the array end are skipped, and unknown reward types are only
	/// logged.
	/// </summary>
	void SetReward(UnityEngine.GameObject[] slots, int iIndex, UnityEngine.GameObject protlist, G_NomalValue reward, List<UnityEngine.Transform> transList = null, bool bCircle = true, CallBackFun callBack=null) {
		
		if (iIndex >= slots.Length) {
			return;
		}
		
		UnityEngine.GameObject.Destroy(slots[iIndex]);
		
		MSlot.DelegateCreated OnCreate = delegate(MSlot u)
		{
			slots[iIndex] = u.gameObject;

			UISprite back = u.Back;
			if (bCircle) {

				AssetBundleLoader.LoadAtlas("Atlas/UI/UIActivityEx", back, delegate(UIAtlas atlas, UISprite sp) {
					sp.spriteName = "win_wupingdi1";
					sp.MakePixelPerfect();
				});

			}
			else {

				if (reward.iType == RES_TYPE.RES_TYPE_ITEM) {

					TurntableSlot soltItem = (TurntableSlot)u;
					G_ItemBase json = soltItem.Obj.Base;
					// The item's quality value indexes the table of border sprite names.
					soltItem.Obj.spBorder.spriteName = Item.ItemQualityBorder[json.iQuality];
					soltItem.Obj.spBorder.MakePixelPerfect();
				}

				AssetBundleLoader.LoadAtlas("Atlas/UI/UICommon", back, delegate(UIAtlas atlas, UISprite sp) {
					sp.spriteName = "win_dikuang";
					sp.MakePixelPerfect();
				});

				u.name = iIndex.ToString().PadLeft(3, '0');

			}
			
			
			if (null != transList) {
				
				transList.Add(u.transform);
			}
			
			if (null != callBack) {
				
				callBack.Invoke(null);
			}
		};
	
		if (reward.iType == RES_TYPE.RES_TYPE_RESOURCE) {

			ResSlot.Create(protlist, reward.iID, reward.iCount, OnCreate);
		}
		else if (reward.iType == RES_TYPE.RES_TYPE_ITEM) {
			// For item slots the border is resized to 69 by 69 before OnCreate runs.
			TurntableSlot.Create(protlist, 0, reward.iID, reward.iCount, delegate(MSlot slot) {
				GlobalMethod.AdjustIconSize((slot as TurntableSlot).Obj.spBorder, 69, 69, false);
				
				OnCreate.Invoke(slot);
			});
		}
		else {
			Debug.LogError("error type = " + reward.iType);
			return ;
		}
	}
	
	/// <summary>
	/// When no data exists for the type, a new TurntableData for that type is selected and
	/// remembered instead.
	/// </summary>
	public void SelectTurntable(TurntableData.E_TurntableID eType) {

		TurntableData activity = TurntableData.FindTurnTableByType((int)eType);
		if (null == activity) {
			
			TurntableData tmp = new TurntableData(eType);
			m_oldTurntable = tmp;
			m_selectTurntable = tmp;
		}
		else {
			m_oldTurntable = activity;
			m_selectTurntable = activity;
		}

		
		UpdateDisplay();
	}
	
	void ClickNomal() {
		
		// During a spin the selection does not change, and UpdateGoButton puts the highlight back
		// on the current turntable.
		if (m_slotMachine.IsRunning()) {
			UpdateGoButton();
			return;
		}
		
		SelectTurntable(TurntableData.E_TurntableID.eNomal);
	}

	void ClickSilver() {

		if (m_slotMachine.IsRunning()) {
			UpdateGoButton();
			return;
		}
		SelectTurntable(TurntableData.E_TurntableID.eSilver);
	}
	void ClickGold() {

		if (m_slotMachine.IsRunning()) {
			UpdateGoButton();
			return;
		}
		SelectTurntable(TurntableData.E_TurntableID.eGold);
	}
	
	public void ClickRun() {
		
		
		// Clicks are ignored while a draw request or spin is in progress.
		if (m_bStartRun)
			return;
		
		
		CMD_G_MasterData mi = TownMain.GetMasterInfo();
		if (!m_selectTurntable.GetActiveStatus()) {
			
			Toast.Show(UILabelEx.Get("敬请期待~~"), null, "DynamicPrefabs/UIToast/Toast");
			return ;
		}
		
		// If CheckBag returns false, the draw stops with no toast from this method.
		if (!TowerAreaData.CheckBag())
			return;
		
		G_TurntableBase turnSetData = m_selectTurntable.GetBase();
		if (mi.iGrade < turnSetData.iGrade) {
			Toast.Show(UILabelEx.Format("需要领主等级 [ff0000]{0} [-]级开启！", turnSetData.iGrade), null, "DynamicPrefabs/UIToast/Toast");
			return ;
		}

		if (m_selectTurntable.GetLeftTime() <= 0) {
			Toast.Show(UILabelEx.Get("您的次数已用完！"), null, "DynamicPrefabs/UIToast/Toast");
			return;
		}
		

		// Costs are negative, so a gold cost of -200 with 150 gold gives -50 and the draw is
		// refused.
		if (m_selectTurntable.GetGoldCost() + mi.iGold < 0) {
			
			Toast.Show(UILabelEx.Get("您的金币不足！"), null, "DynamicPrefabs/UIToast/Toast");
			return;
		}

		// The diamond cost is checked against the count of the item whose id is in the base data's
		// iDiamod field.
		if (m_selectTurntable.GetDiamondCost() + MasterItem.GetItemCount(m_selectTurntable.GetBase().iDiamod) < 0) {
			Toast.Show(UILabelEx.Get("幸运石不足"), null, "DynamicPrefabs/UIToast/Toast");
			return;
		}
		
		// The busy flag and the turntable status are set before the request goes out; OnRunEnd or
		// ErrorRun resets them.
		m_bStartRun = true;
		MasterData.Status = MasterData.MasterStatus.STAT_TURNTABLE;
		ActivitiesNetMsg.SendTurntableDraw(m_selectTurntable.GetTurntableType());
	}

	
	/// <summary>
	/// Starts the spin on the currently open window; nothing happens when no window is open.
	/// </summary>
	public static void TurntalbeRun() {
		if (MasterWnd.Wnd != null)
			(MasterWnd.Wnd as LotteryActivitiesPanel).StartRun();
	}

	public static void TurntableError() {
		
		LotteryActivitiesPanel tp = MasterWnd.Wnd as LotteryActivitiesPanel;
		
		if (null != tp) {
			tp.ErrorRun();
		}
	}
	
	void ErrorRun() {
		m_bStartRun = false;
		MasterData.Status = MasterData.MasterStatus.STAT_TOWN;
	}
	
	void StartRun() {
		this.UpdateDisplay();
		// The target is 3 to 6 full rounds (Random.Range with ints excludes 7) times 14 slots,
		// plus the reward index. For example, 4 rounds and reward 5 give 61. Both displays get the
		// same target and the value 15.
		int index = UnityEngine.Random.Range(3, 7) * m_turntableslots.Length + m_selectTurntable.GetRewardIndex();
		m_turntable.Lottery(index, 15, OnRunEnd);		
		m_slotMachine.Run(index, 15);
	}



	
	void SetLightClose() {
		m_turntable.SetLightClose();
		m_slotMachine.SetLightClose();
	}
	

	
	public override void OnButtonExit(GameObject go) {

		// While a spin or request is in progress, exit is blocked only when CityMain.HasLogined()
		// is true.
		if (m_slotMachine.IsRunning() || m_bStartRun) {

			if (CityMain.HasLogined()) {
				return ;
			}
		}
		
		base.OnButtonExit(go);

		MasterData.Status = MasterData.MasterStatus.STAT_TOWN;
		
		Toast.Dequeue();
	}

	void ClickStart() {

		m_turntable.Lottery(UnityEngine.Random.Range(20, 20), 10, null);
		m_slotMachine.Run(UnityEngine.Random.Range(20, 20), 10);
	}

	
}
