/*
 * Window for feeding items to the pet to raise its grade. It shows current and next grade stats,
 * an experience bar and a paged grid of usable items. InitDisplay fills the stats and builds the
 * grid. UpdateDisplay redraws everything, refreshes the stats after an upgrade reply, or updates
 * one slot after an item change. Selecting a slot stores its bag index and shows the experience
 * that item grants, and the upgrade button opens WndPetUpgradeNum for it. Every PetData and
 * ScriptInfo call here passes pet id 1041.
 */
using System;
using UnityEngine;

public class WndPetUpgrade : MasterWnd
{
	public UILabel lbCurGrade;

	public UILabel lbNextGrade;

	public UILabel lbCurGradeInfo;

	public UILabel lbNextGradeInfo;

	public GameObject goItems;

	public GameObject btUpgrade;

	public UISprite spProgress;

	public UILabel lbProgress;

	public UILabel lbAddExp;

	/// <summary>
	/// Set when the monster record for the next grade is missing; ItemClick then ignores clicks,
	/// and UpgradeInfo keeps the button disabled.
	/// </summary>
	private bool bGradeMax;

	private int slotNum;

	private UISwitchablePanel switchablPanel;

	/// <summary>
	/// The bag index parsed from the clicked slot's name (0 for an empty slot), used as the key
	/// into PetData.GetUpgradeItems.
	/// </summary>
	private int selectSlotID;

	private XMap<int, BagSlot> slotList = new XMap<int, BagSlot>();

	/// <summary>
	/// Matches the 4 columns by 3 rows (12 slots per page) written as literals in AsignSlot and
	/// UpgradeItemInit.
	/// </summary>
	private const int slotCols = 4;

	private const int slotRows = 3;

	private PetInfo petInfo
	{
		get
		{
			return PetData.myData.petInfo;
		}
	}

	private void Awake()
	{
		this.switchablPanel = this.goItems.GetComponent<UISwitchablePanel>();
		this.switchablPanel.onSwitchFinished = null;
		if (Unit.goTemp == null)
		{
			Unit.CreateSubPanel(base.gameObject);
		}
	}

	private void Start()
	{
		GlobalMethod.RegistObjectMessage(this.btUpgrade, base.gameObject, "ButtonUpgrade", UIButtonMessage.Trigger.OnClick, true);
	}

	private void Update()
	{
	}

	protected override System.Collections.IEnumerator InitDisplay()
	{
		this.UpgradeInfo(this.petInfo.iGrade, 1041);
		this.UpgradeItemInit();
		yield return 1;
		yield break;
	}

	public override void UpdateDisplay(object obj)
	{
		if (obj == null)
		{
			base.StartCoroutine(this.InitDisplay());
		}
		else if (obj is CMD_G_PetUpGradeReturn)
		{
			// An upgrade reply changes the grade and experience, so only the stats and bar are
			// redrawn, not the grid.
			this.UpgradeInfo(this.petInfo.iGrade, 1041);
		}
		else if (obj is CMD_G_ItemData)
		{
			CMD_G_ItemData cmd_G_ItemData = (CMD_G_ItemData)obj;
			Debug.Log(string.Concat(new object[]
			{
				"物品Id = ",
				cmd_G_ItemData.iID,
				", index = ",
				cmd_G_ItemData.iIndex,
				", num=",
				cmd_G_ItemData.iCount
			}));
			// Only items usable for upgrading appear in the grid; others are ignored.
			if (!PetData.IsUpgradeItem(cmd_G_ItemData.iID))
			{
				return;
			}
			BagSlot bagSlot = this.SearchItemSlot(cmd_G_ItemData.iIndex);
			if (bagSlot != null)
			{
				bagSlot.AddObj(cmd_G_ItemData, null);
				if (cmd_G_ItemData.iCount == 0)
				{
					bagSlot.gameObject.name = "0";
				}
			}
			// The button is checked again because the item count may have changed, which can drop
			// the selected index from the map.
			if (PetData.GetUpgradeItems(this.petInfo.iGrade, 1041).ContainsKey(this.selectSlotID))
			{
				GlobalMethod.SetColliderEnable(this.btUpgrade, true, true, uint.MaxValue);
			}
			else
			{
				GlobalMethod.SetColliderEnable(this.btUpgrade, false, true, uint.MaxValue);
			}
		}
	}

	private void UpgradeInfo(int grade, int petID = 1041)
	{
		// Packs the pet id and grade into one monster id: grade 5 gives 1041 * 65536 + 5 =
		// 68222981. The next grade's record is at moId + 1 while the grade stays below 65536.
		int moId = petID * 65536 + grade;
		G_MonsterBaseInfo g_MonsterBaseInfo = new G_MonsterBaseInfo();
		// Without a record for the current grade, all labels and the button keep their old state.
		if (ScriptInfo.GetMonsterBaseInfoData(moId, ref g_MonsterBaseInfo) <= 0)
		{
			Debug.LogError("can not find this moid = " + moId);
			return;
		}
		this.lbCurGrade.text = "LV." + grade;
		// Current stats are built as four coloured lines (life, attack, defence, speed), each
		// appended to the label's text.
		this.lbCurGradeInfo.text = string.Concat(new object[]
		{
			"[6d5f2c]",
			UILabelEx.Get("生命"),
			":   ",
			g_MonsterBaseInfo.iBaseHP,
			"\n"
		});
		UILabel uILabel = this.lbCurGradeInfo;
		string text = uILabel.text;
		uILabel.text = text + "[6d5f2c]" + UILabelEx.Get("攻击") + ":   " + g_MonsterBaseInfo.iBaseAttack + "\n";
		UILabel uILabel2 = this.lbCurGradeInfo;
		text = uILabel2.text;
		uILabel2.text = text + "[6d5f2c]" + UILabelEx.Get("防御") + ":   " + g_MonsterBaseInfo.iBaseDefense + "\n";
		UILabel uILabel3 = this.lbCurGradeInfo;
		text = uILabel3.text;
		uILabel3.text = text + "[6d5f2c]" + UILabelEx.Get("速度") + ":   " + g_MonsterBaseInfo.fSpeed;
		int moId2 = moId + 1;
		if (ScriptInfo.GetMonsterBaseInfoData(moId2, ref g_MonsterBaseInfo) <= 0)
		{
			this.bGradeMax = true;
		}
		if (this.bGradeMax)
		{
			this.lbNextGrade.text = "LV.MAX";
			this.lbNextGradeInfo.text = string.Empty;
		}
		else
		{
			this.lbNextGrade.text = "LV." + (grade + 1);
			// The next-grade column lists only the four numbers, one per line, so they line up
			// with the current-grade lines.
			this.lbNextGradeInfo.text = g_MonsterBaseInfo.iBaseHP + "\n";
			UILabel uILabel4 = this.lbNextGradeInfo;
			uILabel4.text = uILabel4.text + g_MonsterBaseInfo.iBaseAttack + "\n";
			UILabel uILabel5 = this.lbNextGradeInfo;
			uILabel5.text = uILabel5.text + g_MonsterBaseInfo.iBaseDefense + "\n";
			this.lbNextGradeInfo.text += g_MonsterBaseInfo.fSpeed;
		}
		if (this.bGradeMax)
		{
			this.lbProgress.text = "-/-";
			// At max grade, the bar is drawn full at its 460 width.
			this.spProgress.transform.localScale = new Vector3(460f, 16f, 0f);
		}
		else
		{
			G_PetUpgrade g_PetUpgrade = new G_PetUpgrade();
			// The experience needed comes from the next grade's record. Its sign is dropped with
			// Math.Abs for both the text and the bar.
			ScriptInfo.GetPetUpgrade(this.petInfo.iGrade + 1, ref g_PetUpgrade);
			this.lbProgress.text = string.Concat(new object[]
			{
				this.petInfo.iExp,
				"/",
				Math.Abs(g_PetUpgrade.iExp)
			});
			// The bar width scales with progress: 30 of 120 experience gives "30/120" and a width
			// of 460 * 0.25 = 115.
			this.spProgress.transform.localScale = new Vector3(460f * ((float)this.petInfo.iExp / (float)Math.Abs(g_PetUpgrade.iExp)), 16f, 0f);
		}
		// The button is enabled only below max grade with a selected index still in the item map;
		// otherwise it falls through and is disabled.
		if (!this.bGradeMax)
		{
			if (PetData.GetUpgradeItems(this.petInfo.iGrade, 1041).ContainsKey(this.selectSlotID))
			{
				GlobalMethod.SetColliderEnable(this.btUpgrade, true, true, uint.MaxValue);
				return;
			}
		}
		GlobalMethod.SetColliderEnable(this.btUpgrade, false, true, uint.MaxValue);
	}

	/// <summary>
	/// Places a slot on a paged 4x3 grid. A page is 10 + 4*80 + 10 = 340 wide. For idx 13: page 1,
	/// column 1, row 0, so x = 10 + 340 + 80 = 430 and y = 0. For idx 6: x = 10 + 160 = 170 and y =
	/// -71.
	/// </summary>
	private void AsignSlot(BagSlot slot, int idx)
	{
		float num = 10f;
		float num2 = 10f;
		float num3 = 80f;
		float num4 = 71f;
		int num5 = idx / 12;
		float num6 = num + num3 * 4f + num2;
		float num7 = (float)num5 * num6;
		slot.transform.localPosition = new Vector3(num + num7 + (float)(idx % 4) * num3, (float)(-(float)(idx % 12 / 4)) * num4, slot.transform.localPosition.z);
	}

	private BagSlot AddSlotObject(int order)
	{
		GameObject gameObject = null;
		gameObject = AssetBundleLoader.AddChild("DynamicPrefabs/UIUnit/ItemSlot", this.goItems);
		BagSlot bagSlot = gameObject.AddComponent<BagSlot>();
		bagSlot.bActivate = true;
		this.AsignSlot(bagSlot, order);
		return bagSlot;
	}

	private void UpgradeItemInit()
	{
		// Old slots are destroyed at the end of the frame, while the new ones are added at once.
		this.slotList.Clear();
		foreach (Transform transform in this.goItems.transform)
		{
			UnityEngine.Object.Destroy(transform.gameObject);
		}
		int num = 0;
		XMap<int, CMD_G_ItemData> upgradeItems = PetData.GetUpgradeItems(this.petInfo.iGrade, 1041);
		CMD_G_ItemData[] array = null;
		if (upgradeItems.Count > 0)
		{
			array = new CMD_G_ItemData[upgradeItems.Count];
			int num2 = 0;
			foreach (CMD_G_ItemData cmd_G_ItemData in upgradeItems.Values)
			{
				array[num2++] = cmd_G_ItemData;
			}
		}
		if (array != null)
		{
			num = array.Length;
		}
		// Rounds up to whole pages of 12, with at least one page: 0 or 12 items give 12 slots, and
		// 13 items give 24.
		this.slotNum = (1 + (num - 1) / 12) * 12;
		for (int i = 0; i < this.slotNum; i++)
		{
			int num3 = i;
			BagSlot bagSlot = this.AddSlotObject(i);
			if (i < num)
			{
				G_ItemBase g_ItemBase = new G_ItemBase();
				ScriptInfo.GetItemBase(array[i].iID, ref g_ItemBase);
				bagSlot.AddObj(array[i], null);
				bagSlot.itemIndex = num3;
				// Slot names are bag indexes, which SearchItemSlot and ItemClick depend on;
				// padding slots below are named "0".
				bagSlot.gameObject.name = array[i].iIndex.ToString();
				if (!this.slotList.ContainsKey(num3))
				{
					this.slotList.Add(num3, bagSlot);
				}
			}
			else
			{
				Item componentInChildren = bagSlot.GetComponentInChildren<Item>();
				if (componentInChildren != null)
				{
					UnityEngine.Object.Destroy(componentInChildren.gameObject);
				}
				bagSlot.gameObject.name = "0";
			}
			GlobalMethod.RegistObjectMessage(bagSlot.gameObject, base.gameObject, "ItemClick", UIButtonMessage.Trigger.OnClick, true);
			UISwitchPanelContants component = bagSlot.gameObject.GetComponent<UISwitchPanelContants>();
			if (component != null)
			{
				component.switchablePanel = this.switchablPanel;
			}
		}
		this.switchablPanel.ResetPosition();
	}

	private void ItemClick(GameObject go)
	{
		// At max grade the selection is not changed.
		if (this.bGradeMax)
		{
			return;
		}
		this.selectSlotID = Convert.ToInt32(go.name);
		XMap<int, CMD_G_ItemData> upgradeItems = PetData.GetUpgradeItems(this.petInfo.iGrade, 1041);
		if (upgradeItems.ContainsKey(this.selectSlotID))
		{
			G_PetDevour g_PetDevour = new G_PetDevour();
			// The experience gained depends on pet id, current grade and item id. If there is no
			// record, the text and button stay as they were.
			if (ScriptInfo.GetPetDevour(1041, this.petInfo.iGrade, upgradeItems[this.selectSlotID].iID, ref g_PetDevour) > 0)
			{
				this.lbAddExp.text = "+" + g_PetDevour.iExp;
				GlobalMethod.SetColliderEnable(this.btUpgrade, true, true, uint.MaxValue);
			}
		}
		else
		{
			this.lbAddExp.text = string.Empty;
			GlobalMethod.SetColliderEnable(this.btUpgrade, false, true, uint.MaxValue);
		}
	}

	public BagSlot SearchItemSlot(int index)
	{
		// Only names from 101 to 999 are searched, so padding slots named "0" never match.
		if (index > 100 && index < 1000)
		{
			Transform transform = this.goItems.transform.FindChild(index.ToString());
			if (transform != null)
			{
				return transform.GetComponent<BagSlot>();
			}
		}
		return null;
	}

	private void ButtonUpgrade(GameObject go)
	{
		XMap<int, CMD_G_ItemData> upgradeItems = PetData.GetUpgradeItems(this.petInfo.iGrade, 1041);
		// The indexer needs the selected index to be in the map. The button is enabled only after
		// that check, though the map is read again here.
		CMD_G_ItemData cmd_G_ItemData = upgradeItems[this.selectSlotID];
		WndPetUpgradeNum.Show(cmd_G_ItemData);
		// Any open item tip named "ItemTip" is removed when the quantity window opens.
		GameObject gameObject = GameObject.Find("ItemTip");
		if (gameObject != null)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public override void OnButtonExit(GameObject go)
	{
		// A real button press (non-null go) closes this window and reopens the main pet window; a
		// null go only closes.
		if (go != null)
		{
			base.OnButtonExit(go);
			WndPet.Create();
		}
		else
		{
			base.OnButtonExit(go);
		}
	}
}
