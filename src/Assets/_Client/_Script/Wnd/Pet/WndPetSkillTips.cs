/*
 * Small popup for one pet skill with two modes chosen by the static m_IsTips flag. The tip mode
 * shows the skill's value and an OK button that only closes. The upgrade mode shows the current
 * grade, and its button opens WndPetSkillUpgrade for the same skill. Create sets the flag and
 * loads the prefab, and Init reads the flag in the load callback.
 */
using System;
using UnityEngine;

public class WndPetSkillTips : BaseWnd
{
	/// <summary>
	/// Static and shared by every popup, so Init uses the value from the latest Create call.
	/// </summary>
	public static bool m_IsTips = true;

	public UISprite spSkill;

	public UISprite spBgOne;

	public UISprite spBgTwo;

	public UISprite spLv;

	public UILabel lbName;

	public UILabel lbValue;

	public UILabel lbInfo;

	public UILabel lbButton;

	public Number nbCurrentLv;

	private int skillID;

	public GameObject buttonExit;

	public GameObject buttonOK;

	/// <summary>
	/// Colour tag put in front of the description in upgrade mode only.
	/// </summary>
	private string Color = "[965F14]";

	private void Start()
	{
		GlobalMethod.RegistObjectMessage(this.buttonExit, base.gameObject, "ButtonExit", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(this.buttonOK, base.gameObject, "ButtonOK", UIButtonMessage.Trigger.OnClick, true);
	}

	private void Update()
	{
	}

	private void Init(int ID)
	{
		this.skillID = ID;
		// Tip mode: the first background, the value label and a confirm caption; the grade sprite
		// is hidden.
		if (WndPetSkillTips.m_IsTips)
		{
			this.spBgOne.gameObject.SetActive(true);
			this.spBgTwo.gameObject.SetActive(false);
			this.spLv.gameObject.SetActive(false);
			this.lbButton.text = UILabelEx.Get("确定");
			G_PetSkill g_PetSkill = new G_PetSkill();
			ScriptInfo.GetPetSkill(this.skillID, ref g_PetSkill);
			G_SkillMain g_SkillMain = new G_SkillMain();
			ScriptInfo.GetSkillMain(this.skillID, ref g_SkillMain);
			WndPet.CreatePetSkillIcon(this.skillID, this.spSkill);
			this.lbName.text = ChatInput.BytesToString(g_SkillMain.szName);
			this.lbValue.text = UILabelEx.Get("价值") + ":" + g_PetSkill.fValue;
			this.lbInfo.text = ChatInput.BytesToString(g_SkillMain.szDesc);
		}
		else
		{
			// Upgrade mode: the second background and the grade sprite are shown, and the grade
			// comes from the skill id.
			this.spBgOne.gameObject.SetActive(false);
			this.spBgTwo.gameObject.SetActive(true);
			this.spLv.gameObject.SetActive(true);
			this.lbButton.text = UILabelEx.Get("升级");
			G_SkillMain g_SkillMain2 = new G_SkillMain();
			ScriptInfo.GetSkillMain(this.skillID, ref g_SkillMain2);
			WndPet.CreatePetSkillIcon(this.skillID, this.spSkill);
			this.lbName.text = ChatInput.BytesToString(g_SkillMain2.szName);
			this.nbCurrentLv.SetValue(PetStruct.GetPetSkillGrade(this.skillID).ToString());
			this.lbInfo.text = this.Color + ChatInput.BytesToString(g_SkillMain2.szDesc);
		}
	}

	private void ButtonExit(GameObject go)
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void ButtonOK(GameObject go)
	{
		// The skill id is still readable after Destroy, because Unity removes the object only at
		// the end of the frame.
		UnityEngine.Object.Destroy(base.gameObject);
		if (!WndPetSkillTips.m_IsTips)
		{
			WndPetSkillUpgrade.Create(null, this.skillID);
		}
	}

	public static void Create(GameObject parent, int ID, bool IsTips = true)
	{
		WndPetSkillTips.m_IsTips = IsTips;
		if (parent == null)
		{
			// Without a parent, the popup is attached to the object named "PanelUI 2 MessageBox".
			parent = GameObject.Find("PanelUI 2 MessageBox");
		}
		AssetBundleLoader.AddChild(parent, "DynamicPrefabs/Pet/WndPetSkillTips", null, delegate(GameObject go)
		{
			// Init runs only after the prefab has loaded, so the fields are filled then and not in
			// Start.
			go.GetComponent<WndPetSkillTips>().Init(ID);
		});
	}
}
