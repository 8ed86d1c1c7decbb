/*
 * Shows the pet skill in one skill bar beside a paged grid of skill items from the bag, and lets
 * the player swap a chosen item into that bar. Create stores the bar index in PetData before
 * opening the window. The skillBarID and skillID properties read it back, so every method works on
 * the same bar. InitDisplay fills the skill panel and builds the grid. Later UpdateDisplay calls
 * either refresh the skill after an equip reply or update one slot after an item change. Clicking
 * a slot shows a success rate, and the change button asks for confirmation before sending the item
 * and bar to the server.
 */
using System;
using System.Collections;
using UnityEngine;

public class WndPetSkill : MasterWnd
{
	public UISprite spSkill;
	public UILabel lbPassibe;
	public UILabel lbPassibeInfo;
	public UILabel lbSuccess;
	public GameObject btChange;

	/// <summary>
	/// Parent of every slot in the grid; it also carries the UISwitchablePanel that pages the grid.
	/// </summary>
	public GameObject goItems;

	/// <summary>
	/// Item id of the last clicked slot that held a skill item; only ItemClick sets it, and
	/// ButtonSendChange sends it.
	/// </summary>
	private int selectItemID;

	private int slotNum;

	private UISwitchablePanel switchablPanel;

	/// <summary>
	/// Parsed from the clicked slot's name, so it is the item's bag iIndex, or 0 for an empty slot;
	/// it is used as the key into PetData.GetSkillItems.
	/// </summary>
	private int selectSlotID;

	/// <summary>
	/// Maps grid position to slot, holding only the slots that received an item.
	/// </summary>
	private XMap<int, BagSlot> slotList = new XMap<int, BagSlot>();

	/// <summary>
	/// Matches the 5 columns by 4 rows (20 slots per page) written as literals in AsignSlot and
	/// UpgradeItemInit.
	/// </summary>
	private const int slotCols = 5;

	private const int slotRows = 4;

	private int skillBarID
	{
		get
		{
			return PetData.myData.selectSkillBarID;
		}
	}

	private int skillID
	{
		get
		{
			// The skill array is read at bar index plus 2, and ButtonSendChange sends bar index
			// plus 2, so the entry shown and the entry changed agree. A value of 0 means the bar
			// is empty.
			return PetData.myData.petInfo.iSkillID[this.skillBarID + 2];
		}
	}

	private void Awake()
	{
		this.switchablPanel = this.goItems.GetComponent<UISwitchablePanel>();
		this.switchablPanel.onSwitchFinished = null;
		// The shared sub panel is created only while Unit.goTemp is still null.
		if (Unit.goTemp == null)
		{
			Unit.CreateSubPanel(base.gameObject);
		}
	}

	private void Start()
	{
		GlobalMethod.RegistObjectMessage(this.btChange, base.gameObject, "ButtonChange", UIButtonMessage.Trigger.OnClick, true);
	}

	private void Update()
	{
	}

	protected override IEnumerator InitDisplay()
	{
		this.SkillInit();
		this.UpgradeItemInit();
		yield return 1;
		yield break;
	}

	public override void UpdateDisplay(object obj)
	{
		// A null argument means a full redraw: the skill panel plus a rebuilt grid.
		if (obj == null)
		{
			base.StartCoroutine(this.InitDisplay());
		}
		else if (obj is CMD_G_PetSkillEquipReturn)
		{
			// An equip reply changes only the skill, icon and rate, so the grid is left as it is.
			this.SkillInit();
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
			// The grid holds only skill items, so changes to other items are ignored.
			if (!PetData.IsSkillItem(cmd_G_ItemData.iID))
			{
				return;
			}
			// Slots are named after the item's bag index, so the slot is found by name.
			BagSlot bagSlot = this.SearchItemSlot(cmd_G_ItemData.iIndex);
			if (bagSlot != null)
			{
				bagSlot.AddObj(cmd_G_ItemData, null);
				// When the stack reaches zero, the slot is renamed "0". Later clicks then miss the
				// item map, and SearchItemSlot no longer finds it.
				if (cmd_G_ItemData.iCount == 0)
				{
					bagSlot.gameObject.name = "0";
				}
			}
		}
	}

	private void SkillInit()
	{
		// For an empty bar (skill id 0), the icon, name and description keep whatever they showed
		// before.
		if (this.skillID != 0)
		{
			WndPet.CreatePetSkillIcon(this.skillID, this.spSkill);
			G_SkillMain g_SkillMain = new G_SkillMain();
			// If the skill is not in the script data, this returns before the rate and button are
			// updated.
			if (ScriptInfo.GetSkillMain(this.skillID, ref g_SkillMain) <= 0)
			{
				Debug.LogError("skill no found : id = " + this.skillID);
				return;
			}
			this.lbPassibe.text = ChatInput.BytesToString(g_SkillMain.szName);
			this.lbPassibeInfo.text = ChatInput.BytesToString(g_SkillMain.szDesc);
		}
		XMap<int, CMD_G_ItemData> skillItems = PetData.GetSkillItems();
		// The stored selection is checked again, because the selected item may have been used up
		// by the equip.
		if (skillItems.ContainsKey(this.selectSlotID))
		{
			GlobalMethod.SetColliderEnable(this.btChange, true, true, uint.MaxValue);
			this.SkillSuccessTxt(skillItems[this.selectSlotID].iID, this.skillBarID);
		}
		else
		{
			this.lbSuccess.text = string.Empty;
			GlobalMethod.SetColliderEnable(this.btChange, false, true, uint.MaxValue);
		}
	}

	/// <summary>
	/// Computes the change success rate from the chosen item's pet skill and the bar's current
	/// skill. An empty bar uses the learn formula with the bar's coefficient. A different type of
	/// equal or lower grade gets the fixed minimum of range 702. The same type of equal or lower
	/// grade is refused. A higher grade uses the upgrade formula.
	/// </summary>
	private void SkillSuccessTxt(int itemID, int barID)
	{
		G_ItemBase g_ItemBase = new G_ItemBase();
		if (!ScriptInfo.GetItemBase(itemID, ref g_ItemBase))
		{
			return;
		}
		G_PetSkill g_PetSkill = new G_PetSkill();
		if (ScriptInfo.GetPetSkill(g_ItemBase.iEquipSkill, ref g_PetSkill) <= 0)
		{
			return;
		}
		G_PetSkill g_PetSkill2 = new G_PetSkill();
		if (this.skillID != 0 && ScriptInfo.GetPetSkill(this.skillID, ref g_PetSkill2) <= 0)
		{
			return;
		}
		G_ValueRange g_ValueRange = new G_ValueRange();
		G_ValueRange g_ValueRange2 = new G_ValueRange();
		// Both value ranges must load. If any lookup in this method fails, it returns early and
		// the label keeps its previous text.
		if (!ScriptInfo.GetValueRange(701, ref g_ValueRange))
		{
			return;
		}
		if (!ScriptInfo.GetValueRange(702, ref g_ValueRange2))
		{
			return;
		}
		float num = 0f;
		if (this.skillID == 0)
		{
			// The skill coefficient array is indexed by the bar index itself, without the +2
			// offset used for the skill array.
			num = ScriptMethod.G_GetPetLearnSkill(g_PetSkill.fSkillCoefficient[this.skillBarID], g_PetSkill.fValue, g_ValueRange.fMinVal);
		}
		else if (PetStruct.GetPetSkillType(g_PetSkill.iID) != PetStruct.GetPetSkillType(this.skillID) && PetStruct.GetPetSkillGrade(g_PetSkill.iID) <= PetStruct.GetPetSkillGrade(this.skillID))
		{
			// A different skill type at the same or a lower grade gets the flat minimum of the
			// second range.
			num = g_ValueRange2.fMinVal;
		}
		else
		{
			// A same-type skill that is not of a higher grade is rejected: the error text is shown
			// and the change button is disabled.
			if (PetStruct.GetPetSkillType(g_PetSkill.iID) == PetStruct.GetPetSkillType(this.skillID) && PetStruct.GetPetSkillGrade(g_PetSkill.iID) <= PetStruct.GetPetSkillGrade(this.skillID))
			{
				this.lbSuccess.text = GSTR.dictPetSkillErrorTxt[ENUM_PET_SKILL.SKILL_GRADE];
				GlobalMethod.SetColliderEnable(this.btChange, false, true, uint.MaxValue);
				return;
			}
			// The remaining cases (a higher grade, of either type) use the upgrade formula.
			num = ScriptMethod.G_GetPetSkillUpGrade(g_ValueRange2.fMinVal, g_PetSkill2.fValue, g_PetSkill.fValue, g_ValueRange.fMinVal);
		}
		// The rate is clamped to 0..1, so a formula result of 1.3 shows as 100% and -0.2 shows as
		// 0%.
		if (num > 1f)
		{
			num = 1f;
		}
		else if (num < 0f)
		{
			num = 0f;
		}
		// The cast truncates, so 0.456 shows as 45%.
		this.lbSuccess.text = UILabelEx.Get("更换成功率：") + (int)(num * 100f) + "%";
	}

	/// <summary>
	/// Places a slot on a paged 5x4 grid. A page is 10 + 5*71 + 10 = 375 wide. For idx 23: page 1,
	/// column 3, row 0, so x = 10 + 375 + 213 = 598 and y = 0. For idx 7: x = 10 + 2*71 = 152 and y
	/// = -73.
	/// </summary>
	private void AsignSlot(BagSlot slot, int idx)
	{
		float num = 10f;
		float num2 = 10f;
		float num3 = 71f;
		float num4 = 73f;
		int num5 = idx / 20;
		float num6 = num + num3 * 5f + num2;
		float num7 = (float)num5 * num6;
		slot.transform.localPosition = new Vector3(num + num7 + (float)(idx % 5) * num3, (float)(-(float)(idx % 20 / 5)) * num4, slot.transform.localPosition.z);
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
		// Unity defers Destroy, so old children are removed only after this frame, while the new
		// slots are added right away.
		this.slotList.Clear();
		foreach (Transform transform in this.goItems.transform)
		{
			UnityEngine.Object.Destroy(transform.gameObject);
		}
		int num = 0;
		XMap<int, CMD_G_ItemData> skillItems = PetData.GetSkillItems();
		CMD_G_ItemData[] array = null;
		// The map values are copied into an array so that slot i can take the i-th item.
		if (skillItems.Count > 0)
		{
			array = new CMD_G_ItemData[skillItems.Count];
			int num2 = 0;
			foreach (CMD_G_ItemData cmd_G_ItemData in skillItems.Values)
			{
				array[num2] = cmd_G_ItemData;
				num2++;
			}
		}
		if (array != null)
		{
			num = array.Length;
		}
		// Rounds up to whole pages of 20, with at least one page. Integer division truncates
		// toward zero, so 0 items give (1 + 0) * 20 = 20 slots, 20 items give 20, and 21 items
		// give (1 + 1) * 20 = 40.
		this.slotNum = (1 + (num - 1) / 20) * 20;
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
				// The slot's name is the item's bag index. SearchItemSlot and ItemClick both rely
				// on this.
				bagSlot.gameObject.name = array[i].iIndex.ToString();
				if (!this.slotList.ContainsKey(num3))
				{
					this.slotList.Add(num3, bagSlot);
				}
			}
			else
			{
				// Padding slots lose any Item child from the prefab and are named "0", which no
				// click or search matches.
				Item componentInChildren = bagSlot.GetComponentInChildren<Item>();
				if (componentInChildren != null)
				{
					UnityEngine.Object.Destroy(componentInChildren.gameObject);
				}
				bagSlot.gameObject.name = "0";
			}
			// Every slot, filled or empty, sends its click to ItemClick and is tied to the same
			// switchable panel.
			GlobalMethod.RegistObjectMessage(bagSlot.gameObject, base.gameObject, "ItemClick", UIButtonMessage.Trigger.OnClick, true);
			UISwitchPanelContants component = bagSlot.gameObject.GetComponent<UISwitchPanelContants>();
			if (component != null)
			{
				component.switchablePanel = this.switchablPanel;
			}
		}
		// Once the grid is built, the pager's position is reset.
		this.switchablPanel.ResetPosition();
	}

	public BagSlot SearchItemSlot(int index)
	{
		// Only names from 101 to 999 are searched, so empty slots named "0" are never returned.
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

	private void ItemClick(GameObject go)
	{
		// An empty slot parses as 0, which misses the map, so the rate is cleared and the button
		// disabled.
		this.selectSlotID = Convert.ToInt32(go.name);
		XMap<int, CMD_G_ItemData> skillItems = PetData.GetSkillItems();
		if (skillItems.ContainsKey(this.selectSlotID))
		{
			this.selectItemID = skillItems[this.selectSlotID].iID;
			GlobalMethod.SetColliderEnable(this.btChange, true, true, uint.MaxValue);
			this.SkillSuccessTxt(skillItems[this.selectSlotID].iID, this.skillBarID);
		}
		else
		{
			this.lbSuccess.text = string.Empty;
			GlobalMethod.SetColliderEnable(this.btChange, false, true, uint.MaxValue);
		}
	}

	private void ButtonChange(GameObject go)
	{
		// The confirm box calls ButtonSendChange on this object only when the player confirms.
		MessageBox.Show(MessageBox.MB.F_CONFIRM, "是否确定更换技能", base.gameObject, "ButtonSendChange", null, null, null, null);
	}

	private void ButtonSendChange()
	{
		PetMessage.SendSkill(this.selectItemID, this.skillBarID + 2);
	}

	private void Ready(object param)
	{
	}

	public static void Create(int barID)
	{
		// The bar index must be stored before the window opens, because InitDisplay reads it
		// through skillBarID.
		PetData.myData.selectSkillBarID = barID;
		MasterWnd.Create("Pet/WndPetSkill", barID, delegate(GameObject go)
		{
		});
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
