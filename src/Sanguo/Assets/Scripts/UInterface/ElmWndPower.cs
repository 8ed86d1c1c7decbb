/*
 * Shows one army's battle flag with seven flag slots, a paged bag of element slots and a row of
 * lock slots, and starts element merges ("eat"). InitDisplay builds every slot from player data
 * and then calls UpdateDisplay to fill them, while ShowItemTip reacts to the chosen army by
 * refreshing the flag and its seven slots. All slots live in dictSlots under a decoded index: 1 to
 * 7 for flag slots and 1001 upward for bag slots. An item index keeps a flag type in its high 16
 * bits and a slot number in its low 16. Merges go through EnterEatMode and OnButtonConfirm, or
 * through DoEatAll, and both end in DlgElmEatPreview.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public class ElmWndPower : MasterWnd
{
	/// <summary>
	/// Columns per bag page. The same value sets the number of lock slots, the length of the lock
	/// array in DoEatAll, and how many placeholder slots follow the real bag slots.
	/// </summary>
	private const int SLOT_COLS = 4;

	/// <summary>
	/// With four columns each page holds 12 bag slots, and page numbers are worked out by dividing
	/// by this product.
	/// </summary>
	private const int SLOT_ROWS = 3;

	/// <summary>
	/// Together with RIGHT_GAP and four 68-pixel columns this gives a page width of 10 + 10 + 272 =
	/// 292, used both as the panel's switch size and in AlignSlot.
	/// </summary>
	private const float LEFT_GAP = 10f;

	private const float RIGHT_GAP = 10f;

	public const int SortInterval = 10;

	/// <summary>
	/// Local positions of the flag slots. Its count (seven) decides how many flag slots InitDisplay
	/// creates (keys 1 to 7) and how many UpdateFlag and ShowItemTip walk.
	/// </summary>
	private static readonly List<Vector3> listSlotV3;

	public GameObject goSlots;

	public GameObject goLock;

	public GameObject goDetail;

	public GameObject goMark;

	public Number numLockLv;

	public UIPanel pnAvatar;

	public UIPanel pnElms;

	public UIImageButton btnUpgrade;

	public UIImageButton btnEatAll;

	public UIImageButton btnSort;

	public UIImageButton btnConfirm;

	public UIImageButton btnCancel;

	public UIImageButton btnDetail;

	public UISprite spFlag;

	public UILabel lbName;

	public UILabel lbPower;

	public UILabel lbFlag;

	public UILabel lbLevel;

	public UILabel lbFlagGrade;

	public UILabel lbFlagAttr;

	/// <summary>
	/// Panel created in Start at z = -10 that parents the flag upgrade dialog.
	/// </summary>
	private UIPanel pnDlg;

	private UISwitchablePanel switchablePanel;

	/// <summary>
	/// Number of real bag slots built so far. UpdateDisplay compares it with the master's iElmSlot
	/// to append the missing ones.
	/// </summary>
	private int nSlotNum;

	/// <summary>
	/// Position of the first lock slot. Each later lock slot sits 68 pixels further right.
	/// </summary>
	private readonly Vector3 lockV3 = new Vector3(-102f, 0f, 0f);

	private List<ArmySlot> listArmy = new List<ArmySlot>();

	/// <summary>
	/// Flag slots under keys 1 to 7 and active bag slots under 1001 upward. Placeholder slots with
	/// index 0 are kept out of it.
	/// </summary>
	private XMap<int, ElmSlot> dictSlots = new XMap<int, ElmSlot>();

	/// <summary>
	/// Placeholder bag slots (index 0, disabled) shown after the real ones. They are realigned or
	/// hidden when the slot count grows.
	/// </summary>
	private List<ElmSlot> listUnactive = new List<ElmSlot>();

	/// <summary>
	/// Seconds left before sorting is allowed again; below 1 means ready.
	/// </summary>
	private int sortDura;

	/// <summary>
	/// Pending page jump: -1 for none, 0 for the first slot after the last built one, otherwise a
	/// bag slot index.
	/// </summary>
	private int LocateIndex = -1;

	static ElmWndPower()
	{
		List<Vector3> list = new List<Vector3>();
		list.Add(new Vector3(-115f, 40f, 0f));
		list.Add(new Vector3(-115f, -40f, 0f));
		list.Add(new Vector3(-85f, -115f, 0f));
		list.Add(new Vector3(0f, -135f, 0f));
		list.Add(new Vector3(85f, -115f, 0f));
		list.Add(new Vector3(115f, -40f, 0f));
		list.Add(new Vector3(115f, 40f, 0f));
		listSlotV3 = list;
	}

	/// <summary>
	/// Returns 0 when no ArmySlot is pressed. Otherwise it maps the pressed army's id through
	/// UnitID2FlagID.
	/// </summary>
	public int getFlagType()
	{
		if (ArmySlot.goPressed is ArmySlot)
		{
			return UnitID2FlagID(((Component)ArmySlot.goPressed).GetComponentInChildren<Army>().Data.iArmyID);
		}
		return 0;
	}

	private void Awake()
	{
		// Pauses the guide arrow while the window builds; InitDisplay resumes it at its end.
		GuideArrow.Pause();
	}

	private void Start()
	{
		switchablePanel = ((Component)pnElms).GetComponent<UISwitchablePanel>();
		switchablePanel.switchSize = LEFT_GAP + RIGHT_GAP + SLOT_COLS * 68;
		GlobalMethod.RegistObjectMessage(((Component)btnUpgrade).gameObject, base.gameObject, "OnButtonFlagUpgrade", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(((Component)btnEatAll).gameObject, base.gameObject, "OnButtonEatAll", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(((Component)btnSort).gameObject, base.gameObject, "OnButtonSort", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(((Component)btnConfirm).gameObject, base.gameObject, "OnButtonConfirm", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(((Component)btnCancel).gameObject, base.gameObject, "OnButtonCancel", UIButtonMessage.Trigger.OnClick, true);
		// The detail panel follows the button's selected state instead of a click message.
		UIEventListener uIEventListener = UIEventListener.Get(((Component)btnDetail).gameObject);
		uIEventListener.onSelect = OnButtonDetail;
		lbName.text = string.Empty;
		lbPower.text = string.Empty;
		lbFlag.text = string.Empty;
		lbFlagAttr.text = string.Empty;
		spFlag.color = Color.grey;
		lbLevel.text = string.Empty;
		pnDlg = NGUITools.AddChild<UIPanel>(base.gameObject);
		((Object)pnDlg).name = "pnDialog";
		pnDlg.cachedTransform.localPosition = new Vector3(0f, 0f, -10f);
		// The lock mark stays hidden until InitDisplay checks the master grade.
		goMark.SetActive(false);
	}

	private void Update()
	{
		// Consumes a request stored by LocateSlot on the next frame. For example, 1013 gives (1013
		// - 1000) / 12 = page 1. With 24 slots built, 0 becomes 1025 and gives page 2.
		if (LocateIndex >= 0)
		{
			Debug.Log((object)("LocateIndex " + LocateIndex));
			int num = ((LocateIndex == 0) ? (1000 + nSlotNum + 1) : LocateIndex);
			switchablePanel.SwitchToPage((num - 1000) / (SLOT_COLS * SLOT_ROWS));
			LocateIndex = -1;
		}
	}

	private void DoEatAll()
	{
		// The locked keys collected here serve only to filter source and target candidates below.
		CMD_G_EatAllElm _G_EatAllElm = default(CMD_G_EatAllElm);
		_G_EatAllElm.dwUserID = PlayerData.MyData.UserID;
		_G_EatAllElm.arrayLock = new int[SLOT_COLS];
		int idx = 0;
		// Records each locked slot's key. The delegate returns false once more than four have been
		// recorded.
		dictSlots.Travalsal(delegate(int key, ElmSlot val)
		{
			bool result = true;
			if ((bool)(Object)val.isLock)
			{
				int[] obj = _G_EatAllElm.arrayLock;
				int num2 = idx;
				idx = num2 + 1;
				obj[num2] = key;
				if (idx > 4)
				{
					Debug.LogError((object)"Too many locked elements!!");
					result = false;
				}
			}
			return result;
		});
		CMD_G_EatSomeElm _G_EatSomeElm = new CMD_G_EatSomeElm();
		_G_EatSomeElm.arrayDst = new int[60];
		XMap<long, ValueType> dict = PlayerData.MyData.GetDict(22);
		XMap<long, ValueType> dict2 = PlayerData.MyData.GetDict(23);
		CMD_G_ItemData item_ = default(CMD_G_ItemData);
		// Chooses the source element. It skips items whose base iTID is 10, items placed on a flag
		// (index above 65536), locked items, and items already at their top level, where
		// G_GetElmUpgrade returns 0 for the next level. Among the rest it prefers higher quality,
		// then higher level, then higher exp, then the lower index. For example, two quality-3
		// items at levels 2 and 5 leave the level-5 one chosen.
		foreach (CMD_G_ItemData itemData in dict.Values)
		{
			G_ItemBase @base = Item.GetBase(itemData.iID);
			if (@base.iTID == 10)
			{
				continue;
			}
			if (itemData.iIndex > 65536)
			{
				continue;
			}
			bool locked = false;
			foreach (int lockIndex in _G_EatAllElm.arrayLock)
			{
				if (lockIndex == itemData.iIndex)
				{
					locked = true;
					break;
				}
			}
			if (locked)
			{
				continue;
			}
			CMD_G_ElmAttr cMD_G_ElmAttr = (CMD_G_ElmAttr)dict2[itemData.key];
			G_ElmMarrow elmMarrow = ElmPowerStructs.GetElmMarrow(itemData.iID);
			G_ElmUpgrade upgrade = default(G_ElmUpgrade);
			if (ElmPowerStructs.G_GetElmUpgrade(elmMarrow.iRule, cMD_G_ElmAttr.iLevel + 1, ref upgrade) == 0)
			{
				continue;
			}
			// item_ starts with iID 0, so the first candidate is taken as-is and then compared
			// with itself, which changes nothing.
			if (item_.iID == 0)
			{
				item_ = itemData;
			}
			G_ItemBase base2 = Item.GetBase(item_.iID);
			if (base2.iQuality == @base.iQuality)
			{
				CMD_G_ElmAttr cMD_G_ElmAttr2 = (CMD_G_ElmAttr)dict2[item_.key];
				if (cMD_G_ElmAttr2.iLevel == cMD_G_ElmAttr.iLevel)
				{
					if (cMD_G_ElmAttr2.iExp == cMD_G_ElmAttr.iExp)
					{
						if (item_.iIndex > itemData.iIndex)
						{
							item_ = itemData;
						}
					}
					else if (cMD_G_ElmAttr2.iExp < cMD_G_ElmAttr.iExp)
					{
						item_ = itemData;
					}
				}
				else if (cMD_G_ElmAttr2.iLevel < cMD_G_ElmAttr.iLevel)
				{
					item_ = itemData;
				}
			}
			else if (base2.iQuality < @base.iQuality)
			{
				item_ = itemData;
			}
		}
		if (item_.iID != 0)
		{
			G_ItemBase base3 = Item.GetBase(item_.iID);
			CMD_G_MasterData data = PlayerData.MyData.GetData<CMD_G_MasterData>();
			// The chosen source's base level must not exceed the master grade, or the merge stops
			// with a toast.
			if (base3.iLevel > data.iGrade)
			{
				Toast.Show("需要领主等级达到" + base3.iLevel, null, "DynamicPrefabs/UIToast/Toast");
				return;
			}
			_G_EatSomeElm.iIdxSrc = item_.iIndex;
			int dstCount = 0;
			// Collects targets: every bag item except the source, flag-placed items and locked
			// items. Items of iTID 9 are also dropped when their iBaseExp is negative or they are
			// at top level. At most 60 are taken.
			foreach (CMD_G_ItemData value in dict.Values)
			{
				if (value.iIndex == _G_EatSomeElm.iIdxSrc)
				{
					continue;
				}
				if (value.iIndex > 65536)
				{
					continue;
				}
				bool lockedDst = false;
				foreach (int lockIndex in _G_EatAllElm.arrayLock)
				{
					if (lockIndex == value.iIndex)
					{
						lockedDst = true;
						break;
					}
				}
				if (lockedDst)
				{
					continue;
				}
				G_ItemBase base4 = Item.GetBase(value.iID);
				if (base4.iTID == 9)
				{
					CMD_G_ElmAttr cMD_G_ElmAttr4 = (CMD_G_ElmAttr)dict2[value.key];
					G_ElmMarrow elmMarrow2 = ElmPowerStructs.GetElmMarrow(value.iID);
					if (elmMarrow2.iBaseExp < 0)
					{
						continue;
					}
					G_ElmUpgrade upgrade2 = default(G_ElmUpgrade);
					if (ElmPowerStructs.G_GetElmUpgrade(elmMarrow2.iRule, cMD_G_ElmAttr4.iLevel + 1, ref upgrade2) == 0)
					{
						continue;
					}
				}
				if (dstCount > 59)
				{
					break;
				}
				_G_EatSomeElm.arrayDst[dstCount++] = value.iIndex;
			}
			if (dstCount > 0)
			{
				// Requests a jump to the source's page, opens the preview and focuses the source
				// slot if it is on screen.
				LocateSlot(_G_EatSomeElm.iIdxSrc);
				DlgElmEatPreview.Create(Unit.goTemp, ref _G_EatSomeElm, _G_EatAllElm);
				ElmSlot value2;
				if (dictSlots.TryGetValue(_G_EatSomeElm.iIdxSrc, out value2))
				{
					value2.Focus();
				}
			}
			else
			{
				Toast.Show(UILabelEx.Get("没有可以吞噬的纹章或者微粒"), null, "DynamicPrefabs/UIToast/Toast");
			}
		}
		else
		{
			// Reached when no item qualified as a source.
			Toast.Error(GSTR.dictErrorInfo, 27);
		}
	}

	private void OnButtonFlagUpgrade()
	{
		// Building 106 supplies the master grade needed before a flag can be opened or upgraded.
		G_Building data_ = default(G_Building);
		ScriptInfo.GetBuildingData(106, ref data_);
		CMD_G_MasterData data = PlayerData.MyData.GetData<CMD_G_MasterData>();
		if (data.iGrade >= data_.iMasterGrade)
		{
			int flagType = getFlagType();
			CMD_G_BattleFlag data2 = PlayerData.MyData.GetData<CMD_G_BattleFlag>(21, flagType);
			G_BattleFlag battleFlag = ElmPowerStructs.GetBattleFlag(data2.iLevel + 1);
			// A next-level record with iLevel above 0 means another level exists; otherwise the
			// flag is at its maximum.
			if (battleFlag.iLevel > 0)
			{
				DlgBattleFlagUpgrade.Show(((Component)pnDlg).gameObject, flagType, data2.iLevel + 1);
			}
			else
			{
				Toast.Show(UILabelEx.Get("战旗已达到最高等级！"), null, "DynamicPrefabs/UIToast/Toast");
			}
		}
		else
		{
			Toast.Show(UILabelEx.Format("需要领主等级达到{0}", data_.iMasterGrade), null, "DynamicPrefabs/UIToast/Toast");
		}
	}

	private void OnButtonEatAll()
	{
		DoEatAll();
	}

	/// <summary>
	/// Runs once per second through InvokeRepeating. When the count drops below 1 it cancels every
	/// invoke on this component and restores the button's skin and label.
	/// </summary>
	private void CountSortDuration()
	{
		UILabel componentInChildren = ((Component)btnSort).GetComponentInChildren<UILabel>();
		sortDura--;
		if (sortDura < 1)
		{
			CancelInvoke();
			GlobalMethod.SetImageButtonSkin(btnSort, "bt_lan", "bt_lan", "bt_cheng");
			componentInChildren.text = "整 理";
			return;
		}
		componentInChildren.text = UILabelEx.Get("整理") + "(" + sortDura + ")";
	}

	private void OnButtonSort()
	{
		if (sortDura < 1)
		{
			// Unlocks every locked slot before sorting.
			using (Dictionary<int, ElmSlot>.ValueCollection.Enumerator enumerator = dictSlots.Values.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ElmSlot current = enumerator.Current;
					if ((bool)(Object)current.isLock)
					{
						current.UnLockElm();
					}
				}
			}
			// Starts a ten-second cooldown. InvokeRepeating with zero delay calls
			// CountSortDuration at once, so the label shows 9 straight away.
			sortDura = 10;
			GlobalMethod.SetImageButtonSkin(btnSort, "bt_hui", "bt_hui", "bt_hui");
			CMD_G_SortBag cMD_G_SortBag = default(CMD_G_SortBag);
			cMD_G_SortBag.dwUserID = PlayerData.MyData.UserID;
			ElmPowerEventSender.Sender.SendMessage(cMD_G_SortBag, CMD_GAME.SUB_G_SORT_BAG);
			InvokeRepeating("CountSortDuration", 0f, 1f);
		}
		else
		{
			Toast.Show(UILabelEx.Get("请稍后再进行此操作"), null, "DynamicPrefabs/UIToast/Toast");
		}
	}

	/// <summary>
	/// The focused slot is the source and every checkable, checked slot is a target. ToastException
	/// carries each refusal to the catch block, which shows it.
	/// </summary>
	private void OnButtonConfirm()
	{
		try
		{
			if (!ElmSlot.FocusSlot)
			{
				throw new ToastException("请至少选择一个纹章或者微粒进行吞噬！");
			}
			CMD_G_EatSomeElm _G_EatSomeElm = new CMD_G_EatSomeElm();
			_G_EatSomeElm.dwUserID = PlayerData.MyData.UserID;
			_G_EatSomeElm.iIdxSrc = ElmSlot.FocusSlot.Obj.Data.iIndex;
			_G_EatSomeElm.arrayDst = new int[60];
			int num = 0;
			using (Dictionary<int, ElmSlot>.ValueCollection.Enumerator enumerator = dictSlots.Values.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ElmSlot current = enumerator.Current;
					if (current.isCheckable && current.isChecked)
					{
						_G_EatSomeElm.arrayDst[num++] = current.Obj.Data.iIndex;
					}
				}
			}
			if (num == 0)
			{
				throw new ToastException(UILabelEx.Get(UILabelEx.Get("请至少选择一个纹章或者微粒进行吞噬！")));
			}
			CMD_G_EatSomeElm eating = _G_EatSomeElm;
			DlgElmEatPreview.Create(Unit.goTemp, ref eating, _G_EatSomeElm);
		}
		catch (ToastException ex)
		{
			ex.Handle();
		}
	}

	private void OnButtonCancel()
	{
		// Passing null leaves eat mode and restores the normal buttons.
		EnterEatMode(null);
	}

	private void OnButtonDetail(GameObject go, bool selected)
	{
		goDetail.SetActive(selected);
	}

	/// <summary>
	/// The new slot is set up and added to dictSlots inside the callback handed to Create.
	/// </summary>
	private void InsertSlot(int index, int pos, bool bActivate)
	{
		Slot<Item, CMD_G_ItemData>.Create<ElmSlot>(((Component)pnElms).gameObject, "DynamicPrefabs/UIUnit/ElmSlot", delegate(MSlot s)
		{
			ElmSlot elmSlot = s as ElmSlot;
			elmSlot.elmIndex = index;
			((Object)elmSlot).name = "ElmSlot" + index;
			elmSlot.bActivate = bActivate;
			AlignSlot(elmSlot, pos);
			dictSlots.Add(index, elmSlot);
		});
	}

	/// <summary>
	/// Pages run left to right, four columns by three rows, 68 pixels apart. For idx 17: page 1, x
	/// = 10 + 292 + (17 % 4) * 68 = 370, y = -((17 % 12) / 4 * 68) = -68.
	/// </summary>
	private void AlignSlot(ElmSlot slot, int idx)
	{
		int num = idx / (SLOT_COLS * SLOT_ROWS);
		float num2 = LEFT_GAP + RIGHT_GAP + (float)(SLOT_COLS * 68);
		float num3 = (float)num * num2;
		((Component)slot).transform.localPosition = new Vector3(10f + num3 + (float)(idx % SLOT_COLS * 68), -(idx % (SLOT_COLS * SLOT_ROWS) / SLOT_COLS * 68), 0f);
	}

	/// <summary>
	/// Does nothing when no army is pressed. An opened flag (level above 0) shows its sprite,
	/// level, slot bonus percent, an upgrade or max-level button, its power, and attributes scaled
	/// by fSlotFator. An unopened flag shows blank values, and the button label depends on whether
	/// flagType is below 99. Last, the first nSlot flag slots are enabled; for example nSlot 3
	/// enables slots 1 to 3 and disables 4 to 7.
	/// </summary>
	private void UpdateFlag()
	{
		int flagType = getFlagType();
		if (flagType == 0)
		{
			return;
		}
		CMD_G_BattleFlag data = PlayerData.MyData.GetData<CMD_G_BattleFlag>(21, flagType);
		G_BattleFlag battleFlag = ElmPowerStructs.GetBattleFlag(data.iLevel);
		if (data.iLevel > 0)
		{
			spFlag.color = Color.white;
			spFlag.spriteName = "win_qizhi" + data.iLevel;
			spFlag.MakePixelPerfect();
			lbLevel.text = "LV." + data.iLevel;
			lbFlagGrade.text = UILabelEx.Format("战旗等级 Lv{0}\\n[FFC001](纹章加成增加{1}%)[-]", data.iLevel, battleFlag.fSlotFator * 100f);
			G_BattleFlag battleFlag2 = ElmPowerStructs.GetBattleFlag(data.iLevel + 1);
			if (battleFlag2.iLevel > 0)
			{
				((Component)btnUpgrade).GetComponentInChildren<UILabel>().text = "升 级";
				GlobalMethod.SetImageButtonSkin(btnUpgrade, "bt_lv", "bt_lv", "bt_cheng");
			}
			else
			{
				((Component)btnUpgrade).GetComponentInChildren<UILabel>().text = "最高级";
				GlobalMethod.SetImageButtonSkin(btnUpgrade, "bt_lan", "bt_lan", "bt_cheng");
			}
			lbPower.text = UILabelEx.Get("战斗力：") + MasterData.CalcAllElmMarrowFightingPower(flagType);
			XMap<int, float> xMap = MasterData.ResetFightingPower();
			MasterData.CalcAllElmMarrowBattleStatus(xMap, flagType, false);
			StringBuilder stringBuilder = new StringBuilder();
			foreach (KeyValuePair<int, float> item in xMap)
			{
				// Attributes with key 0 or a zero value are left out of the list.
				if (item.Key != 0 && item.Value != 0f)
				{
					string text3 = GWord.dictAttrType[item.Key];
					string text5 = EquipmentTip.AttrFormat(item.Key, item.Value * battleFlag.fSlotFator, true);
					stringBuilder.Append(UILabelEx.Format("{0}      [00FF00]+{1}[-]\\n", UILabelEx.Get(text3), text5));
				}
			}
			lbFlagAttr.text = stringBuilder.ToString();
		}
		else
		{
			spFlag.color = Color.grey;
			lbLevel.text = string.Empty;
			lbFlagGrade.text = "战旗未开启";
			lbPower.text = "战斗力：0";
			lbFlagAttr.text = string.Empty;
			if (flagType < 99)
			{
				((Component)btnUpgrade).GetComponentInChildren<UILabel>().text = "免费开启";
			}
			else
			{
				((Component)btnUpgrade).GetComponentInChildren<UILabel>().text = "开 启";
			}
			GlobalMethod.SetImageButtonSkin(btnUpgrade, "bt_hong", "bt_hong", "bt_cheng");
		}
		G_BattleFlag battleFlag3 = ElmPowerStructs.GetBattleFlag(data.iLevel);
		for (int i = 0; i < listSlotV3.Count; i++)
		{
			dictSlots[i + 1].Enable(battleFlag3.nSlot > i);
		}
	}

	/// <summary>
	/// Reads the slot count and yields once before building the army slots, flag slots, bag slots
	/// and lock slots, in that order.
	/// </summary>
	protected override IEnumerator InitDisplay()
	{
		CMD_G_MasterData md = PlayerData.MyData.GetData<CMD_G_MasterData>();
		nSlotNum = md.iElmSlot;
		yield return 1;
		G_Building stBuilding = default(G_Building);
		ScriptInfo.GetBuildingData(106, ref stBuilding);
		goMark.SetActive(md.iGrade < stBuilding.iMasterGrade);
		if (goMark.activeSelf)
		{
			numLockLv.SetValue(stBuilding.iMasterGrade.ToString());
		}
		int activeArmySlots = 0;
		XMap<long, ValueType> dictArmy = PlayerData.MyData.GetDict(8);
		ArmySlot[] armySlots = AssetBundleLoader.AddChildren<ArmySlot>(((Component)pnAvatar).gameObject, "DynamicPrefabs/UIUnit/ArmySlot", dictArmy.Count);
		using (Dictionary<long, ValueType>.ValueCollection.Enumerator Eator = dictArmy.Values.GetEnumerator())
		{
			while (Eator.MoveNext())
			{
				CMD_G_ArmyInfo armyInfo = (CMD_G_ArmyInfo)Eator.Current;
				ArmySlot slot = armySlots[activeArmySlots];
				slot.AddObj(armyInfo);
				((Object)slot).name = armyInfo.iArmyID.ToString();
				// Army slots stack downward 100 pixels apart in dictionary order, each named after
				// its army id.
				slot.cachedTransform.localPosition = new Vector3(((Component)slot).transform.localPosition.x, (float)(-activeArmySlots) * 100f, ((Component)slot).transform.localPosition.z);
				activeArmySlots++;
				listArmy.Add(slot);
			}
		}
		FlagSlot[] flagSlots = AssetBundleLoader.AddChildren<FlagSlot>(goSlots, "DynamicPrefabs/UIUnit/ElmSlot", listSlotV3.Count);
		for (int num = 0; num < listSlotV3.Count; num++)
		{
			FlagSlot flagSlot = flagSlots[num];
			flagSlot.cachedTransform.localPosition = listSlotV3[num];
			flagSlot.elmIndex = num + 1;
			flagSlot.Enable(false);
			((Object)flagSlot).name = "FlagSlot" + flagSlot.elmIndex;
			dictSlots.Add(flagSlot.elmIndex, flagSlot);
		}
		G_ValueRange vrElm = default(G_ValueRange);
		ScriptInfo.GetValueRange(101, ref vrElm);
		// While the count is below the maximum from value range 101, four placeholder slots follow
		// the real ones. For example, 20 slots with a maximum of 40 give 24 objects: keys 1001 to
		// 1020, plus four placeholders at positions 20 to 23.
		int nTotalSlot = md.iElmSlot;
		int slotNum = SLOT_COLS;
		if (md.iElmSlot < (int)vrElm.fMaxVal)
		{
			nTotalSlot = md.iElmSlot + slotNum;
		}
		ElmSlot[] elmSlots = AssetBundleLoader.AddChildren<ElmSlot>(((Component)pnElms).gameObject, "DynamicPrefabs/UIUnit/ElmSlot", nTotalSlot);
		for (int num2 = 0; num2 < nTotalSlot; num2++)
		{
			int num3 = 0;
			if (num2 < md.iElmSlot)
			{
				num3 = 1000 + num2 + 1;
			}
			ElmSlot slot = elmSlots[num2];
			slot.elmIndex = num3;
			((Object)slot).name = "ElmSlot" + num3;
			slot.bActivate = num3 != 0;
			AlignSlot(slot, num2);
			if (slot.bActivate)
			{
				if (!dictSlots.ContainsKey(num3))
				{
					dictSlots.Add(num3, slot);
				}
			}
			else
			{
				slot.Enable(false);
				listUnactive.Add(slot);
			}
		}
		switchablePanel.ResetPosition();
		ItemSlot[] lockSlots = AssetBundleLoader.AddChildren<ItemSlot>(goLock, "DynamicPrefabs/UIUnit/ElmSlot", slotNum);
		for (int num4 = 0; num4 < slotNum; num4++)
		{
			ItemSlot slot2 = lockSlots[num4];
			((Object)slot2).name = "ItemSlot" + (num4 + 1);
			// Lock slots are lined up from lockV3 with their check marks hidden.
			slot2.cachedTransform.localPosition = lockV3 + new Vector3((float)(68 * num4), 0f, 0f);
			((Component)slot2.cachedTransform.Find("check")).gameObject.SetActive(false);
		}
		// Passing the whole item dictionary takes UpdateDisplay's full-refill branch.
		UpdateDisplay(PlayerData.MyData.GetDict(22));
		((Component)pnAvatar.cachedTransform.Find(string.Empty + md.iOccupation)).gameObject.SendMessage("OnClick");
		if (LocateIndex >= 0)
		{
			Debug.Log((object)("LocateIndex " + LocateIndex));
			int num5 = ((LocateIndex == 0) ? (1000 + nSlotNum + 1) : LocateIndex);
			switchablePanel.SwitchToPage((num5 - 1000) / (SLOT_COLS * SLOT_ROWS));
			LocateIndex = -1;
		}
		GuideArrow.Continue();
	}

	public override void ShowItemTip(object obj)
	{
		// For an army, it clears the previous pressed unit. If the army slot is active, it shows
		// the army name (the master's name for the master's own army), refreshes the flag and
		// loads the seven flag slots by encoded index. An inactive army slot means eat mode is
		// holding a flag element, so a toast is shown instead.
		Army army = obj as Army;
		if ((bool)(Object)army)
		{
			ArmySlot component = ((Component)army.cachedTransform.parent).GetComponent<ArmySlot>();
			if ((bool)(Object)Unit.goPressed)
			{
				Unit.goPressed.Toggle(false);
			}
			if ((bool)(Object)component && component.bActivate)
			{
				if (army.Data.iArmyID == TownMain.GetMasterInfo().iOccupation)
				{
					lbName.text = TownMain.MasterName;
				}
				else
				{
					G_Army _G__G_Army = default(G_Army);
					ScriptInfo.GetArmyBase(army.Data.iArmyID, ref _G__G_Army);
					lbName.text = Converter.Bytes2String(_G__G_Army.cArmyName);
				}
				UpdateFlag();
				XMap<long, ValueType> dict = PlayerData.MyData.GetDict(22);
				for (int i = 0; i < listSlotV3.Count; i++)
				{
					ValueType value;
					if (dict.TryGetValue(EncodeElmIndex(army.Data.iArmyID, i + 1), out value))
					{
						dictSlots[i + 1].AddObj((CMD_G_ItemData)value);
					}
					else
					{
						dictSlots[i + 1].RemoveObj();
					}
				}
			}
			else
			{
				Toast.Show(UILabelEx.Get("战旗上的纹章进入了吞噬模式，禁止切换战旗"), null, "DynamicPrefabs/UIToast/Toast");
			}
		}
		// In eat mode, clicking a slot that cannot be eaten and is not the focused source shows a
		// warning.
		if (obj is Item && ((Component)btnConfirm).gameObject.activeSelf)
		{
			ElmSlot component2 = ((Component)(obj as Item).cachedTransform.parent).GetComponent<ElmSlot>();
			if (!component2.isCheckable && (Object)component2 != (Object)ElmSlot.FocusSlot)
			{
				Toast.Show(UILabelEx.Get("不能吞噬品质更高的纹章"), null, "DynamicPrefabs/UIToast/Toast");
			}
		}
	}

	/// <summary>
	/// Handles four payloads. A single item updates one slot, an attribute refreshes the matching
	/// item with an effect, an array updates every known slot, and a whole map clears and refills
	/// all slots. After that, missing bag slots are appended.
	/// </summary>
	public override void UpdateDisplay(object obj)
	{
		UpdateFlag();
		if (obj is CMD_G_ItemData)
		{
			CMD_G_ItemData cMD_G_ItemData = (CMD_G_ItemData)obj;
			// Any index above 1000 passes, including flag-encoded ones, since a nonzero flag type
			// pushes the value past 65535. Decoding then selects slot 1 to 7 or 1001 upward.
			if (cMD_G_ItemData.iIndex > 1000)
			{
				if (cMD_G_ItemData.iID == 0 || cMD_G_ItemData.iCount == 0)
				{
					dictSlots[DecodeElmIndex(cMD_G_ItemData.iIndex)].RemoveObj();
				}
				else
				{
					dictSlots[DecodeElmIndex(cMD_G_ItemData.iIndex)].AddObj(cMD_G_ItemData);
				}
			}
		}
		if (obj is CMD_G_ElmAttr)
		{
			CMD_G_ElmAttr cMD_G_ElmAttr = (CMD_G_ElmAttr)obj;
			XMap<long, ValueType> dict = PlayerData.MyData.GetDict(22);
			foreach (CMD_G_ItemData value in dict.Values)
			{
				if (value.key == cMD_G_ElmAttr.key)
				{
					int num = DecodeElmIndex(value.iIndex);
					if ((bool)(Object)dictSlots[num].Obj)
					{
						dictSlots[num].Obj.Refresh();
					}
					GlobalMethod.CreateEffectAnimation(((Component)dictSlots[num]).gameObject, "DynamicPrefabs/UIEffects/ui_4018", "4018_", true, 1.25f, "_UniqueAnimation");
					break;
				}
			}
		}
		if (obj is CMD_G_ItemData[])
		{
			CMD_G_ItemData[] array = obj as CMD_G_ItemData[];
			foreach (CMD_G_ItemData cMD_G_ItemData2 in array)
			{
				ElmSlot value2;
				if (dictSlots.TryGetValue(DecodeElmIndex(cMD_G_ItemData2.iIndex), out value2))
				{
					if (cMD_G_ItemData2.iID == 0 || cMD_G_ItemData2.iCount == 0)
					{
						value2.RemoveObj();
					}
					else
					{
						value2.AddObj(cMD_G_ItemData2);
					}
				}
			}
		}
		XMap<long, ValueType> xMap = obj as XMap<long, ValueType>;
		if (xMap != null)
		{
			using (Dictionary<int, ElmSlot>.ValueCollection.Enumerator enumerator = dictSlots.Values.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					enumerator.Current.RemoveObj();
				}
			}
			int flagType = getFlagType();
			using (Dictionary<long, ValueType>.ValueCollection.Enumerator enumerator2 = xMap.Values.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					CMD_G_ItemData current2 = (CMD_G_ItemData)enumerator2.Current;
					int flagTypeByIndex = GetFlagTypeByIndex(current2.iIndex);
					// Only bag items (flag type 0) and items on the currently shown flag are
					// placed.
					if (flagTypeByIndex == 0 || flagTypeByIndex == flagType)
					{
						ElmSlot value3;
						if (dictSlots.TryGetValue(DecodeElmIndex(current2.iIndex), out value3))
						{
							value3.AddObj(current2);
							value3.isLock = value3.isLock;
						}
					}
				}
			}
		}
		CMD_G_MasterData data = PlayerData.MyData.GetData<CMD_G_MasterData>(1L);
		if (nSlotNum >= data.iElmSlot)
		{
			return;
		}
		// Appends the slots the master gained. For example, nSlotNum 20 and iElmSlot 24 add keys
		// 1021 to 1024 at positions 20 to 23. The placeholders then move to 24 to 27, or are
		// hidden once the value-range maximum is reached.
		for (int num2 = nSlotNum; num2 < data.iElmSlot; num2++)
		{
			int pos = 1000 + num2 + 1;
			InsertSlot(pos, num2, bActivate: true);
		}
		G_ValueRange vrElm = default(G_ValueRange);
		ScriptInfo.GetValueRange(101, ref vrElm);
		if (data.iElmSlot < (int)vrElm.fMaxVal)
		{
			for (int i = 0; i < listUnactive.Count; i++)
			{
				AlignSlot(listUnactive[i], data.iElmSlot + i);
			}
		}
		else
		{
			for (int j = 0; j < listUnactive.Count; j++)
			{
				((Component)listUnactive[j]).gameObject.SetActive(false);
			}
		}
		nSlotNum = data.iElmSlot;
		switchablePanel.Refresh();
	}

	/// <summary>
	/// A non-null element enters eat mode with it as the source; null leaves eat mode. An element
	/// already at its top level is refused.
	/// </summary>
	public void EnterEatMode(Item elm)
	{
		if ((bool)(Object)elm)
		{
			CMD_G_ElmAttr data = PlayerData.MyData.GetData<CMD_G_ElmAttr>(23, elm.Data.key);
			G_ElmMarrow elmMarrow = ElmPowerStructs.GetElmMarrow(elm.Data.iID);
			G_ElmUpgrade upgrade = default(G_ElmUpgrade);
			if (ElmPowerStructs.G_GetElmUpgrade(elmMarrow.iRule, data.iLevel + 1, ref upgrade) == 0)
			{
				Toast.Show(UILabelEx.Get("纹章等级到达上限"), null, "DynamicPrefabs/UIToast/Toast");
				return;
			}
		}
		((Component)btnEatAll).gameObject.SetActive(!elm);
		((Component)btnSort).gameObject.SetActive(!elm);
		((Component)btnCancel).gameObject.SetActive(elm);
		((Component)btnConfirm).gameObject.SetActive(elm);
		int nEatable = 0;
		dictSlots.Travalsal(delegate(int key, ElmSlot val)
		{
			// Only bag slots (key above 100) that are unlocked, occupied and not the source are
			// considered. Entering marks them checkable when the source can eat them; leaving
			// clears both flags.
			if (key > 100 && !(Object)val.isLock && (bool)(Object)val.Obj && (Object)val.Obj != (Object)elm)
			{
				if ((bool)(Object)elm)
				{
					Debug.Log((object)val.Obj);
					val.isCheckable = elm.TryEat(val.Obj);
					if (val.isCheckable)
					{
						nEatable++;
					}
				}
				else
				{
					val.isChecked = false;
					val.isCheckable = false;
				}
			}
			return true;
		});
		if ((bool)(Object)elm)
		{
			if (nEatable > 0)
			{
				((Component)elm.cachedTransform.parent).GetComponent<ElmSlot>().Focus();
			}
			else
			{
				Toast.Show(UILabelEx.Get("没有可以吞噬的纹章或者微粒"), null, "DynamicPrefabs/UIToast/Toast");
			}
		}
		else
		{
			ElmSlot.UnFocus();
		}
		using (List<ArmySlot>.Enumerator enumerator = listArmy.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				// Army switching is blocked while the source sits on a flag (index 65536 or more).
				enumerator.Current.bActivate = ((Object)elm == (Object)null || elm.Data.iIndex < 65536);
			}
		}
	}

	/// <summary>
	/// Returns null when no slot matches the decoded index.
	/// </summary>
	public ElmSlot GetSlotByIndex(int index)
	{
		ElmSlot value = null;
		dictSlots.TryGetValue(DecodeElmIndex(index), out value);
		return value;
	}

	/// <summary>
	/// From a bag slot it returns the first active flag slot that is empty or holds an element of
	/// the same marrow type. From a flag slot it returns the first active, empty bag slot.
	/// Otherwise it returns null, and the choice follows dictSlots' enumeration order.
	/// </summary>
	public ElmSlot FindSlotToSwap(ElmSlot slot)
	{
		if (slot.IsEmpty)
		{
			return null;
		}
		CMD_G_ItemData data = slot.Obj.Data;
		G_ElmMarrow elmMarrow = ElmPowerStructs.GetElmMarrow(data.iID);
		if (slot.elmIndex > 1000)
		{
			using (Dictionary<int, ElmSlot>.ValueCollection.Enumerator enumerator = dictSlots.Values.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ElmSlot current = enumerator.Current;
					if (current.elmIndex < 1000 && current.bActivate && (current.IsEmpty || ElmPowerStructs.GetElmMarrow(current.Obj.Data.iID).iType == elmMarrow.iType))
					{
						return current;
					}
				}
				return null;
			}
		}
		using (Dictionary<int, ElmSlot>.ValueCollection.Enumerator enumerator2 = dictSlots.Values.GetEnumerator())
		{
			while (enumerator2.MoveNext())
			{
				ElmSlot current2 = enumerator2.Current;
				if (current2.elmIndex > 1000 && current2.bActivate && current2.IsEmpty)
				{
					return current2;
				}
			}
		}
		return null;
	}

	public bool LocateSlot(int slotIndex)
	{
		// Only records the index; Update performs the page switch on the next frame.
		LocateIndex = slotIndex;
		return LocateIndex >= 0;
	}

	/// <summary>
	/// Ids above 999 lose their last digit: 1234 becomes 123, while 45 stays 45.
	/// </summary>
	public static int UnitID2FlagID(int iType)
	{
		if (iType > 999)
		{
			iType /= 10;
		}
		return iType;
	}

	public static int DecodeElmIndex(int iIndex)
	{
		// Keeps the low 16 bits: (3 << 16) + 2 = 196610 decodes to 2.
		return iIndex & 0xFFFF;
	}

	public static int EncodeElmIndex(int iType, int n)
	{
		// Flag slot numbers (below 100) get the flag id in the high bits: army 1234 and slot 2
		// give 123 * 65536 + 2 = 8060930. Bag indices such as 1005 come back unchanged.
		if (n < 100)
		{
			iType = UnitID2FlagID(iType);
			int num = (iType << 16) + n;
			return num;
		}
		return n;
	}

	public static int GetFlagTypeByIndex(int iIndex)
	{
		// Bag indices give 0, since they fit in the low 16 bits.
		return iIndex >> 16;
	}

	/// <summary>
	/// Returns the index of the first iTID 9 item that matches every nonzero filter, where 0 means
	/// any value. Returns 0 when nothing matches.
	/// </summary>
	public static int GetElmIndex(int iType, int iQuality, int iGrade)
	{
		XMap<long, ValueType> dict = PlayerData.MyData.GetDict(22);
		XMap<long, ValueType> dict2 = PlayerData.MyData.GetDict(23);
		using (Dictionary<long, ValueType>.ValueCollection.Enumerator enumerator = dict.Values.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				CMD_G_ItemData cMD_G_ItemData = (CMD_G_ItemData)enumerator.Current;
				G_ItemBase @base = Item.GetBase(cMD_G_ItemData.iID);
				if (@base.iTID == 9)
				{
					G_ElmMarrow elmMarrow = ElmPowerStructs.GetElmMarrow(cMD_G_ItemData.iID);
					CMD_G_ElmAttr cMD_G_ElmAttr = (CMD_G_ElmAttr)dict2[cMD_G_ItemData.key];
					if ((iType == 0 || iType == elmMarrow.iType) && (iQuality == 0 || iQuality == @base.iQuality) && (iGrade == 0 || iGrade == cMD_G_ElmAttr.iLevel))
					{
						return cMD_G_ItemData.iIndex;
					}
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Adds up iCount over every entry with this id, whether in the bag or on a flag.
	/// </summary>
	public static int GetElmCount(int iID)
	{
		XMap<long, ValueType> dict = PlayerData.MyData.GetDict(22);
		int num = 0;
		using (Dictionary<long, ValueType>.ValueCollection.Enumerator enumerator = dict.Values.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				CMD_G_ItemData cMD_G_ItemData = (CMD_G_ItemData)enumerator.Current;
				if (cMD_G_ItemData.iID == iID)
				{
					num += cMD_G_ItemData.iCount;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Treats the item dictionary's keys as bag indices and counts unused ones from 1001 to 1000 +
	/// iElmSlot. For example, 20 slots with 15 keys present give 5.
	/// </summary>
	public static int CalcEmptySlot()
	{
		XMap<long, ValueType> dict = PlayerData.MyData.GetDict(22);
		CMD_G_MasterData data = PlayerData.MyData.GetData<CMD_G_MasterData>();
		int num = 0;
		for (int i = 1001; i < 1000 + data.iElmSlot + 1; i++)
		{
			if (!dict.ContainsKey(i))
			{
				num++;
			}
		}
		return num;
	}
}
