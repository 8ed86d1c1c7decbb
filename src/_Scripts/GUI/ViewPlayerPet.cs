/*
 * Shows another player's pet: name, grade, head sprite, one equipment slot, six skill slots, and a
 * panel comparing base HP, attack, defence and speed with the pet form's percentage modifiers.
 * Init first looks up the monster base row and the form's addition row. If either is missing it
 * logs an error and returns, leaving the view as it was. The add button's selection state shows or
 * hides the modifier panel.
 */
using UnityEngine;

public class ViewPlayerPetInfo : MonoBehaviour
{
    public EquipSlot[] m_PetEquipmentSlot;
    public SkillSlot[] m_SkillSlot; //六个最下面的格子，保存技能信息

    public UILabel m_lbName;
    public Number m_NumberGrade;
    public UISprite m_spPet;

    public GameObject m_btAdd;
    public GameObject m_goAddInfo;
    public UILabel m_lbAddInfo;
    public UILabel m_lbAddGrade;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(m_btAdd.gameObject).onSelect = OnButtonAdd;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Init(PVPUserInfo userInfo)
    {
        PetInfo info = userInfo.pi;
        // The monster ID packs the pet ID above the low 16 bits and the grade below them; for
        // example, pet 5 at grade 3 gives 5*65536+3 = 327683.
        int nMoid = info.iPetID * (1<<16) + info.iGrade;
        G_MonsterBaseInfo petBase = new G_MonsterBaseInfo();
        if (ScriptInfo.GetMonsterBaseInfoData(nMoid, ref petBase) <= 0)
        {
            Debug.LogError("can not find this pet moid = " + nMoid);
            return;
        }

        G_PetAddition petAdd = new G_PetAddition();
        if (ScriptInfo.GetPetAddition(info.iChangeID, ref petAdd) <= 0)
        {
            Debug.LogError("change ID not found: " + info.iChangeID);
            return;
        }

        m_lbAddInfo.text = PetAttr("生命", petBase.iBaseHP, petAdd.fHPCoefficient) + "\n";
        m_lbAddInfo.text += PetAttr("攻击", petBase.iBaseAttack, petAdd.fAckCoefficient) + "\n";
        m_lbAddInfo.text += PetAttr("防御", petBase.iBaseDefense, petAdd.fDefCoefficient) + "\n";
        m_lbAddInfo.text += PetAttr("速度", petBase.fSpeed, petAdd.fSepCoefficient);

        m_lbAddGrade.text = "宠物等级：" + info.iGrade;
        m_lbName.text = ChatInput.BytesToString(petAdd.cName);
        m_NumberGrade.SetValue(info.iGrade.ToString());
        if (info.iChangeID != 0)
        {
            // A change ID of 0 creates no head, so m_spPet keeps whatever it showed before.
            WndPet.CreatePetHead(info.iChangeID, m_spPet, WndPet.PetFixPos.Bottom);
        }
        
        // Only the single pet equipment slot is handled. It is cleared every time and filled only
        // when the item ID is non-zero.
        for (int i = 0; i < 1; i++)
        {
            //设置宠物设备物品
            m_PetEquipmentSlot[i].RemoveObj();
            m_PetEquipmentSlot[i].itemIndex = 0;
            if (userInfo.PetEquipedItemData.iID != 0)
            {
                m_PetEquipmentSlot[i].AddObj(userInfo.PetEquipedItemData, null);
                m_PetEquipmentSlot[i].Obj.ExtraData = userInfo.PetEquipmentInfo;
            }
        }

        // All six skill slots get a skill entry, including entries with ID 0, so info.iSkillID
        // needs at least six values.
        for (int i = 0; i < 6; i++)
        {
            CMD_G_SkillData skillData = new CMD_G_SkillData();
            skillData.iID = info.iSkillID[i];
            m_SkillSlot[i].AddObj(skillData, null);
        }
    }

    string PetAttr(string txt, float iValue, float fAdd)
    {
        // Non-negative modifiers are green and negative ones red. The modifier is shown as a
        // percentage after the base value; for example, fAdd 0.25 prints (25%).
        string sign = fAdd >= 0 ? "[00FF00]" : "[FF0000]";
        return UILabelEx.Get(txt) + ":    "  + iValue + sign + "(" + (fAdd * 100) + "%)[-]";
    }

    void OnButtonAdd(GameObject go, bool bSelect)
    {
        m_goAddInfo.SetActive(bSelect);
    }
}
