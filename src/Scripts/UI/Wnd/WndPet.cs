/*
 * Shows one passive skill bar and opens the skill window for it when it is usable. Init shows the
 * equipped skill icon and, for non-VIP bars, a level lock or tap hint. OnClick applies the VIP or
 * level lock before WndPetSkill.Create.
 */
using UnityEngine;

public class PassiveSkillSlot : MonoBehaviour{

    public int barID;

    // lv open
    public UISprite spSkill = null;
    public UILabel lbTxt = null;
    public bool bVipBar = false;

    int mSkillID = 0;
    int petGrade = 0;
    int openGrade = 0;
    // Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(int skillID, int grade)
    {

        // passive skill 
        petGrade = grade;
        // openGrade is the first pet level whose upgrade data unlocks barID + 1 skills; a negative
        // result is below any non-negative grade, so the bar then counts as open.
        openGrade = GetBarOpenGrade(barID);
        if (!bVipBar)
        {
            if (openGrade > petGrade)
            {

                lbTxt.text = "LV." + openGrade + "\n"+ UILabelEx.Get("开启");
            }
            else
            {
                
                lbTxt.text = "点击";
            }
        }
        WndPet.CreatePetSkillIcon( skillID, spSkill );
    }

    void OnClick()
    {
        if (bVipBar)
        {
            if (!VIPData.GetPetSkill())
            {
                Toast.Show("VIP2及以上开启该技能槽", null, "DynamicPrefabs/UIToast/Toast");
                return;
            }
        }
        else 
        if (openGrade > petGrade)
        {
            Toast.Show("LV." + openGrade + "开启", null, "DynamicPrefabs/UIToast/Toast");
            return;
        }

        WndPetSkill.Create(barID);
    }

    int GetBarOpenGrade(int bar)
    {
        // Scans levels 1 to 99, e.g. bar 2 returns the first level whose iSkillNum is 3; -1 means
        // the table ended before a match, and -2 means no match in that range.
        for (int i = 1;i < 100;i++)
        {
            G_PetUpgrade upgrade = new G_PetUpgrade();
            if (ScriptInfo.GetPetUpgrade(i, ref upgrade) <= 0)
                return -1;

            if (upgrade.iSkillNum == bar + 1)
            {
                 return i;
            }
        }
        return -2;
    }
}
