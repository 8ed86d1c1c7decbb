/*
 * Window that shows a pet skill's current and next grade and the cost to upgrade it, then sends
 * the upgrade request. Create loads the prefab and calls UpdateInfo, which treats skill id + 1 as
 * the next grade and marks the window maxed when no such skill exists. CalcLackResource turns the
 * cost group into negative amounts, asks MasterData whether they can be paid, and tints the
 * matching cost icons. OnBtUpgrade checks the pet's grade first, then the cost, and sends only
 * when both pass.
 */
using System;
using UnityEngine;

public class WndPetSkillUpgrade : BaseWnd
{
	private const string Color = "[965F14]";

	private const string PATH = "DynamicPrefabs/Pet/WndPetSkillUpgrade";

	public GameObject btExit;

	public GameObject btUpgrade;

	public UISprite spSkill;

	public UILabel lbSkillName;

	public Number nbCurrentLv;

	public UILabel lbCurrentLvInfo;

	public Number nbNextLv;

	public UILabel lbNextLv;

	public UILabel lbNextLvInfo;

	public IconValue[] iconValues;

	public UILabel lbConst;

	private int iSkillID;

	/// <summary>
	/// Set when no skill exists at id + 1; the cost display is then hidden and the upgrade button
	/// disabled and greyed.
	/// </summary>
	private bool bGradeMax;

	/// <summary>
	/// Assigned in Start, so GetInstance returns null until a window has started, and then the most
	/// recently started one.
	/// </summary>
	public static WndPetSkillUpgrade mInstance;

	private void Start()
	{
		base.transform.localPosition = new Vector3(0f, 0f, -10f);
		GlobalMethod.RegistObjectMessage(this.btExit, base.gameObject, "OnBtExit", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(this.btUpgrade, base.gameObject, "OnBtUpgrade", UIButtonMessage.Trigger.OnClick, true);
		WndPetSkillUpgrade.mInstance = this;
	}

	private void Update()
	{
	}

	public static WndPetSkillUpgrade GetInstance()
	{
		return WndPetSkillUpgrade.mInstance;
	}

	public void UpdateInfo(int ID)
	{
		this.iSkillID = ID;
		G_SkillMain g_SkillMain = new G_SkillMain();
		ScriptInfo.GetSkillMain(this.iSkillID, ref g_SkillMain);
		WndPet.CreatePetSkillIcon(this.iSkillID, this.spSkill);
		this.lbSkillName.text = ChatInput.BytesToString(g_SkillMain.szName);
		this.nbCurrentLv.SetValue(PetStruct.GetPetSkillGrade(this.iSkillID).ToString());
		this.lbCurrentLvInfo.text = "[965F14]" + ChatInput.BytesToString(g_SkillMain.szDesc);
		// g_SkillMain is reused. The current name and description are written first, then this
		// lookup overwrites it with the next grade's data, which is used for the next-level text.
		if (ScriptInfo.GetSkillMain(this.iSkillID + 1, ref g_SkillMain) <= 0)
		{
			this.bGradeMax = true;
		}
		if (this.bGradeMax)
		{
			this.lbNextLv.gameObject.SetActive(true);
			this.lbConst.gameObject.SetActive(false);
			this.iconValues[0].gameObject.SetActive(false);
			this.iconValues[1].gameObject.SetActive(false);
			this.lbNextLvInfo.text = "[965F14]已经到达最高级";
			this.btUpgrade.GetComponent<Collider>().enabled = false;
			GlobalMethod.SetImageButtonSkin(this.btUpgrade.GetComponent<UIImageButton>(), "bt_hui", "bt_hui", "bt_hui");
		}
		else
		{
			this.nbNextLv.SetValue((PetStruct.GetPetSkillGrade(this.iSkillID) + 1).ToString());
			this.lbNextLvInfo.text = "[965F14]" + ChatInput.BytesToString(g_SkillMain.szDesc);
			G_PetSkillUpGrade g_PetSkillUpGrade = new G_PetSkillUpGrade();
			// The upgrade record supplies the cost group shown on the icons; the same record gives
			// OnBtUpgrade its required pet grade.
			ScriptInfo.G_GetPetSkillUpGradeEx(this.iSkillID, ref g_PetSkillUpGrade);
			GlobalMethod.CostRewardToIconValue(g_PetSkillUpGrade.iCostID, this.iconValues, string.Empty);
			// The tip is off on display, so a shortfall only tints the icons red.
			this.CalcLackResource(g_PetSkillUpGrade.iCostID, false);
		}
	}

	public bool CalcLackResource(int iID, bool showTip = true)
	{
		// Cost id 0 means nothing to pay, so the upgrade counts as affordable.
		if (iID == 0)
		{
			return true;
		}
		G_CostRewardGroup g_CostRewardGroup = new G_CostRewardGroup();
		if (FightTeamStructs.G_GetCostRewardGroup(iID, ref g_CostRewardGroup) == 0)
		{
			Debug.LogError("error id = " + iID);
			return false;
		}
		// One entry per cost: resources first with type 0, then items with type 3.
		LackRes[] array = new LackRes[g_CostRewardGroup.item.Length + g_CostRewardGroup.res.Length];
		int num = 0;
		for (int i = 0; i < g_CostRewardGroup.res.Length; i++)
		{
			array[num].iType = 0;
			array[num].iID = g_CostRewardGroup.res[i].iID;
			// Costs are stored as negative changes, so a price of 50 becomes -50.
			array[num].iCount = -g_CostRewardGroup.res[i].iNum;
			num++;
		}
		for (int j = 0; j < g_CostRewardGroup.item.Length; j++)
		{
			array[num].iType = 3;
			array[num].iID = g_CostRewardGroup.item[j].iID;
			array[num].iCount = -g_CostRewardGroup.item[j].iNum;
			num++;
		}
		// When the player cannot pay, each returned entry is matched to a cost icon by id, and
		// that icon's label is tinted.
		if (!MasterData.CalcLackResource(ref array, showTip))
		{
			LackRes[] array2 = array;
			for (int k = 0; k < array2.Length; k++)
			{
				LackRes lackRes = array2[k];
				int num2 = lackRes.iID;
				for (int l = 0; l < this.iconValues.Length; l++)
				{
					if (num2 == this.iconValues[l].ID)
					{
						Color color = new Color(255f, 0f, 0f, 255f);
						this.iconValues[l].gameObject.transform.FindChild("Label").GetComponent<UILabel>().color = color;
					}
				}
			}
			return false;
		}
		return true;
	}

	public static void Create(GameObject parent, int ID)
	{
		if (parent == null)
		{
			parent = GameObject.Find("PanelUI 1 Window");
		}
		AssetBundleLoader.AddChild(parent, "DynamicPrefabs/Pet/WndPetSkillUpgrade", null, delegate(GameObject go)
		{
			go.GetComponent<WndPetSkillUpgrade>().UpdateInfo(ID);
		});
	}

	private void OnBtUpgrade(GameObject go)
	{
		G_PetSkillUpGrade g_PetSkillUpGrade = new G_PetSkillUpGrade();
		ScriptInfo.G_GetPetSkillUpGradeEx(this.iSkillID, ref g_PetSkillUpGrade);
		// The pet grade requirement is checked before resources, so the cost tip appears only once
		// the grade is high enough.
		if (PetData.myData.petInfo.iGrade < g_PetSkillUpGrade.iGrade)
		{
			Toast.Show(UILabelEx.Format("需要宠物等级 [ff0000]{0} [-]级才能继续升级！", new object[]
			{
				g_PetSkillUpGrade.iGrade
			}), null, "DynamicPrefabs/UIToast/Toast");
		}
		else if (this.CalcLackResource(g_PetSkillUpGrade.iCostID, true))
		{
			PetMessage.SendSkillUpgrade();
		}
	}

	private void OnBtExit(GameObject go)
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
