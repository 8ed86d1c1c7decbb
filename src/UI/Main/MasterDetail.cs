/*
 * Shows the master's battle statistics and fighting-power breakdown, filled once from Start
 * through InitStatus. InitStatus reads data store 2, adds VIP role bonuses in parentheses and asks
 * MasterData for four power figures. Three buttons lead to other windows or show a toast, and the
 * intro button shows its panel only while selected.
 */
using UnityEngine;

public class MasterDetail: MasterWnd
{
	public UISlider sldHP;
	public UISlider sldMP;

	public UILabel lbAttack;
	public UILabel lbDefence;
	public UILabel lbStrength;
	public UILabel lbPhysique;
	public UILabel lbSpirit;
	public UILabel lbWill;
	public UILabel lbCrit;
	public UILabel lbResilience;
	public UILabel lbHit;
	public UILabel lbDodge;
	public UILabel lbDmgInc;
	public UILabel lbDmgDec;
	public UILabel lbSpeed;

	public Number numCharPower;
	public Number numEquipPower;
	public Number numFlagPower;
	public Number numOtherPower;

	public UIImageButton btnRiseMaster;
	public UIImageButton btnRiseEquip;
	public UIImageButton btnRiseFlag;

	public UIImageButton btnIntro;
	public GameObject goIntro;

	void Start ()
	{
		CheckMasterFunc();

		GlobalMethod.RegistObjectMessage(btnRiseMaster.gameObject, gameObject, 
		                                 "OnButtonRiseMaster", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(btnRiseEquip.gameObject, gameObject, 
		                                 "OnButtonRiseEquip", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(btnRiseFlag.gameObject, gameObject, 
		                                 "OnButtonRiseFlag", UIButtonMessage.Trigger.OnClick, true);

		UIEventListener listener = UIEventListener.Get(btnIntro.gameObject);
		listener.onSelect = OnIntroSelect;
		InitStatus();
	}
	
	void Update ()
	{

	}

	void OnIntroSelect(GameObject go, bool bSelect)
	{
		goIntro.SetActive(bSelect);
	}

	void OnButtonRiseMaster()
	{
		Toast.Show(UILabelEx.Get("完成任务和征战副本可获得经验值。"),  null,  "DynamicPrefabs/UIToast/Toast");
		return;
	}

	void OnButtonRiseEquip()
	{
		// The smithing window opens only when building 12 has a grade above zero.
		if(BuildingManager.GetBuildingData(12).iBuildingGrade > 0)
		{
			CreateNew("WndSmithing");
		}
		else
		{
			Toast.Show(UILabelEx.Get("需要铁匠铺"),  null,  "DynamicPrefabs/UIToast/Toast");
		}
		return;
	}

	void OnButtonRiseFlag()
	{
		if(MainUI.GetFunc(MainUI.FUNC.ElmPower))
		{
			CreateNew("WndElmPower");
		}
		else
		{
			Toast.Show(UILabelEx.Get("该功能尚未开启"),  null,  "DynamicPrefabs/UIToast/Toast");
		}
	}

	void InitStatus()
	{
		CMD_G_BattleStatusData battleStatus = PlayerData.MyData.GetData<CMD_G_BattleStatusData>(2);
		// The HP bar is always full; only the maximum HP is printed.
		sldHP.sliderValue = 1.0f;
		sldHP.GetComponentInChildren<UILabel>().text = battleStatus.iMaxHP.ToString();


		// MP capacity is the sum of the negated MpCost of every equipped skill; for costs -20 and
		// -30 it is 50, so a max MP of 40 gives a bar at 0.8 and the label "40/50", and a sum of 0
		// or less gives a full bar.
		int[] arSkillID = MasterData.getEquipedSkill();
		int iMaxMagic = 0;
		foreach (int id in arSkillID)
		{
			G_SkillMain skillMain = new G_SkillMain();
			ScriptInfo.GetSkillMain(id, ref skillMain);

			iMaxMagic += -skillMain.iMpCost;
		}
		sldMP.sliderValue = iMaxMagic > 0 ? (float)battleStatus.iMaxMP / (float)iMaxMagic : 1.0f;
		sldMP.GetComponentInChildren<UILabel>().text = battleStatus.iMaxMP.ToString() + "/" + iMaxMagic;
		lbAttack.text = UILabelEx.Get("攻击：") + "[A75301]" + battleStatus.iAttack.ToString() + "[-]";
		lbDefence.text = UILabelEx.Get("防御：") + "[A75301]" + battleStatus.iDefence.ToString() + "[-]";
		lbStrength.text = UILabelEx.Get("力量：") + "[A75301]" + battleStatus.iStrenth.ToString() + "[-]";
		lbPhysique.text = UILabelEx.Get("体质：") + "[A75301]" + battleStatus.iAgility.ToString() + "[-]";
		lbSpirit.text = UILabelEx.Get("精神：") + "[A75301]" + battleStatus.iIntellent.ToString() + "[-]";
		lbWill.text = UILabelEx.Get("意志：") + "[A75301]" + battleStatus.iSpirit.ToString() + "[-]";
		// Rates are shown per thousand, rounded to a whole number: 0.025 becomes "25".
		lbCrit.text = UILabelEx.Get("暴击：") + "[A75301]" + (battleStatus.fCritRate * 1000f).ToString("0") + "[-]";
		lbResilience.text = UILabelEx.Get("免爆：") + "[A75301]" + (battleStatus.fResilient * 1000f).ToString("0") + "[-]";
		lbHit.text = UILabelEx.Get("命中：") + "[A75301]" + (battleStatus.fHitRate * 1000f).ToString("0") + "[-]";
		lbDodge.text = UILabelEx.Get("闪避：") + "[A75301]" + (battleStatus.fDodgeRate * 1000f).ToString("0") + "[-]";

		lbSpeed.text = UILabelEx.Get("速度：") + "[A75301]" + battleStatus.fSpeed.ToString("0.0") + "[-]";
		// Damage modifiers are shown as whole percentages: 0.15 becomes "+15%".
		lbDmgInc.text = "[0E7300]" + UILabelEx.Get("伤害：") + "[-][692A00]+" + (battleStatus.fDmgIncPercent * 100).ToString("0") + "%[-]";
		lbDmgDec.text = "[0E7300]" + UILabelEx.Get("免伤：") + "[-][692A00]+" + (battleStatus.fDmgDecPercent * 100).ToString("0") + "%[-]";

		G_VipPrivilege privilegeInfo = VIPData.GetPrivilegeByType(E_VIP_Define.VIP_PRIVILEGE_ROLE);
		G_VipRoleAdd roleAdd = new G_VipRoleAdd();
		// Bonuses are appended only when the VIP lookup returns nonzero, and each one only when it
		// is positive.
		if(ScriptInfo.GetVipRoleAdd(privilegeInfo.iPriID, ref roleAdd) != 0)
		{
			string strFlag = "[FFEEAC]";

			if(roleAdd.iStrength > 0)
			{
				lbStrength.text += strFlag + "(" + roleAdd.iStrength + ")[-]";
			}

			if(roleAdd.iAgility > 0)
			{
				lbPhysique.text += strFlag + "(" + roleAdd.iAgility + ")[-]";
			}

			if(roleAdd.iIntellect > 0)
			{
				lbSpirit.text += strFlag + "(" + roleAdd.iIntellect + ")[-]";
			}

			if(roleAdd.iSpirit > 0)
			{
				lbWill.text += strFlag + "(" + roleAdd.iSpirit + ")[-]";
			}

			if(roleAdd.fDamage > 0.0f)
			{
				lbDmgInc.text += strFlag + "(" + (roleAdd.fDamage * 100.0f).ToString("0")+ "%)[-]";
			}

			if(roleAdd.fDamageReduce > 0.0f)
			{
				lbDmgDec.text += strFlag + "(" + (roleAdd.fDamageReduce * 100.0f).ToString("0") + "%)[-]";
			}
		}

		// The four Number widgets show the role, equipment, flag (by the master's occupation) and
		// other parts of the master's power.
		numCharPower.SetValue(MasterData.CalcRoleFightingPower().ToString());
		numEquipPower.SetValue(MasterData.CalcAllEquipmentFightingPower().ToString());
		numFlagPower.SetValue(MasterData.CalcAllElmMarrowFightingPower ((TownMain.GetMasterInfo()).iOccupation).ToString());
		numOtherPower.SetValue(MasterData.CalcOtherFightingPower().ToString());
	}
}
