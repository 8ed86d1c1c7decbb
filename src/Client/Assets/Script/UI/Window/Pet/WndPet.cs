/*
 * Fills the main pet window from PetData.myData: base stats from the monster table, percentage
 * bonuses, name and level, an animated head sprite, two inborn skill slots, the passive skill
 * slots and the equipment slots. InitDisplay builds all of it through PetInfo, and the two buttons
 * open the change and upgrade windows. CreatePetHead and CreatePetSkillIcon are static so the
 * other pet windows reuse them. Both look up table data first and finish asynchronously in an
 * atlas-loading callback. UISpriteInfo wraps a UISprite to derive image offsets from its padding
 * and scales, which CreatePetHead uses to place the sprite or a name label.
 */
using UnityEngine;

public class WndPet : MasterWnd
{
    public enum PetFixPos
    {
        Null,
        Center,
        Bottom,
    }

    public UISprite spPet;
    public UILabel lbBaseInfo;
    public UILabel lbAddInfo;
    public UILabel lbName;
    public GameObject buttonChange;
    public GameObject buttonUpgrade;
    public InbornSkillSlot[] inbornSkillSlots;
    public PassiveSkillSlot[] passiveSkillSlots;
    public PetEquipmentSlot[] m_Equipment;

    /// <summary>
    /// Reads PetData.myData on every access instead of caching, so the window shows whatever pet
    /// record is current when it builds.
    /// </summary>
    private PetInfo petInfo { get { return PetData.myData.petInfo; } }

    void Start()
    {
        CheckMasterFunc();
        GlobalMethod.RegistObjectMessage(buttonChange, gameObject, "ButtonChange", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(buttonUpgrade, gameObject, "ButtonUpgrade", UIButtonMessage.Trigger.OnClick, true);
    }
    void Update()
    {
    }

    protected override System.Collections.IEnumerator InitDisplay()
    {
        // Builds the window synchronously from the current pet's grade and change ID; the
        // coroutine then yields once.
        PetInfo(petInfo.iGrade, petInfo.iChangeID);
        yield return 1;
    }

    public override void UpdateDisplay(object obj)
    {
    }

    void PetInfo(int grade, int changeID, int petID = 1041)
    {
        // Packs the pet ID into the high 16 bits and the grade into the low 16 bits of the monster
        // table key: with the default petID 1041 and grade 3 the key is 68222976 + 3 = 68222979. A
        // grade of 65536 or more would spill into the pet ID part.
        int moid = petID * 65536 + grade;
        var monsterBaseInfo = new G_MonsterBaseInfo();
        // A result of zero or less means no row, so nothing in the window is changed.
        if (ScriptInfo.GetMonsterBaseInfoData(moid, ref monsterBaseInfo) <= 0)
        {
            Debug.LogError("can not find this pet moid = " + moid);
            return;
        }

        lbBaseInfo.text = "[6d5f2c]" + UILabelEx.Get("生命") + ":" + monsterBaseInfo.iBaseHP + "\n";
        lbBaseInfo.text += "[6d5f2c]" + UILabelEx.Get("攻击") + ":" + monsterBaseInfo.iBaseAttack + "\n";
        lbBaseInfo.text += "[6d5f2c]" + UILabelEx.Get("防御") + ":" + monsterBaseInfo.iBaseDefense + "\n";
        lbBaseInfo.text += "[6d5f2c]" + UILabelEx.Get("速度") + ":" + monsterBaseInfo.fSpeed;
        
        var petAddition = new G_PetAddition();
        // If this lookup fails, the base stats are already written but bonuses, name, head, skills
        // and equipment are left as they were.
        if (ScriptInfo.GetPetAddition(changeID, ref petAddition) <= 0)
        {
            Debug.LogError("change ID not found: " + changeID);
            return;
        }

        lbAddInfo.text = string.Empty;
        // Coefficients are fractions shown as percentages, so 0.25 is shown as 25%.
        lbAddInfo.text += petAddition.fHPCoefficient * 100 + "%\n";
        lbAddInfo.text += petAddition.fAckCoefficient * 100 + "%\n";
        lbAddInfo.text += petAddition.fDefCoefficient * 100 + "%\n";
        lbAddInfo.text += petAddition.fSepCoefficient * 100 + "%";

        // The level shown comes from petInfo.iGrade, not the grade argument; the two match when
        // called from InitDisplay.
        lbName.text = ChatInput.BytesToString(petAddition.cName ) + "\nLV." + petInfo.iGrade;
        // No name label is passed, so the Bottom case only sets up the animation and moves
        // nothing.
        CreatePetHead(changeID, spPet, PetFixPos.Bottom);

        var changeInfo = new CMD_G_PetChangeId();

        // Looks up the pet's current change ID from PetData rather than the changeID argument; on
        // a miss it only logs, and changeInfo keeps the default value TryGetValue assigns.
        if (!PetData.myData.changeInfo.TryGetValue(PetData.myData.petInfo.iChangeID, out changeInfo))
        {
            Debug.LogError("pet not found : id = " + PetData.myData.petInfo.iChangeID);
        }

        inbornSkillSlots[0].Init(changeInfo.iSkillID);
        inbornSkillSlots[1].Init(petAddition.iPassiveSkill);

        // Passive slot i shows iSkillID[i + 2], so iSkillID needs at least
        // passiveSkillSlots.Length + 2 entries; its first two entries are not shown here.
        for (int i = 0; i < passiveSkillSlots.Length; i++)
        {
            passiveSkillSlots[i].Init(petInfo.iSkillID[i + 2], petInfo.iGrade);
        }

        foreach (var equipment in m_Equipment)
        {
            var itemData = new CMD_G_ItemData();
            // Equipment slots with no stored item are skipped and keep whatever they showed
            // before.
            if (MasterItem.SearchItemData(equipment.m_SlotID, ref itemData) <= 0)
                continue;
            equipment.AddObj(itemData);
        }
    }

    void ButtonChange(GameObject go)
    {
        MasterWnd.Create("Pet/WndPetChange");
    }

    void ButtonUpgrade(GameObject go)
    {
        MasterWnd.Create("Pet/WndPetUpgrade");
    }

    /// <summary>
    /// Resolves the form's template ID, loads that monster's atlas and turns spPet into a looping
    /// idle animation. Returns with no change when the change ID has no addition row. fixPos
    /// chooses the extra placement done after loading, and lbName is only used by the Bottom case.
    /// </summary>
    public static void CreatePetHead(int changID, UISprite spPet, PetFixPos fixPos = PetFixPos.Null, UILabel lbName = null)
    {
        var petAdd = new G_PetAddition();
        if (ScriptInfo.GetPetAddition(changID, ref petAdd) <= 0)
        {
            return;
        }

        // The atlas path uses iTID as both the folder and part of the file name; the callback body
        // runs later, once the loader finishes.
        AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnit/Monsters/" + petAdd.iTID + "/mo" + petAdd.iTID, spPet, (UIAtlas atlas, UISprite sp) =>
            {
                // A null sprite from the loader means no frame is set and no animation is added.
                if (null != sp)
                {
                    sp.spriteName = "daiji_1";
                    spPet.MakePixelPerfect();

                    // Reuses an existing animation component so repeated calls on the same sprite
                    // do not stack components.
                    var effect = sp.gameObject.GetComponent<UISpriteAnimationEx>(); ;
                    if(effect == null)
                    {
                        effect = sp.gameObject.AddComponent<UISpriteAnimationEx>();
                    }
                    // Loops the frames whose names start with the prefix at 6 frames per second,
                    // starting from the frame set above.
                    effect.mFPS = 6;
                    effect.m_bIsLoop = true;
                    effect.namePrefix = "daiji_";

                    switch (fixPos)
                        {
                            case PetFixPos.Center:
                                var uiSpriteCenter = new UISpriteInfo();
                                uiSpriteCenter.Init(sp);
                                // Moves the sprite down by the image center offset so the drawn
                                // image, not the padded sprite rectangle, sits on the old
                                // position; with the UISpriteInfo example below the center y is
                                // 10, so a sprite at y 0 moves to y -10.
                                sp.transform.localPosition = new Vector3(sp.transform.localPosition.x, sp.transform.localPosition.y - uiSpriteCenter.imageCenter.y, sp.transform.localPosition.z);
                                break;

                            case PetFixPos.Bottom:
                                var uiSpriteBottom = new UISpriteInfo();
                                uiSpriteBottom.Init(sp);

                                if (null != lbName)
                                {
                                    lbName.text = ChatInput.BytesToString(petAdd.cName);
                                    // Puts the label 10 units above the image top, measured from
                                    // the sprite parent's y; with the example below and a parent
                                    // at y 0 the label lands at y 11 + 10 = 21.
                                    lbName.transform.localPosition = new Vector3(0, sp.transform.parent.localPosition.y + uiSpriteBottom.imageTop.y + 10, 0);
                                }        

                                break;
                        }

                }
            }
        );
    }

    /// <summary>
    /// Sets spSkill to the icon of skillID once the shared skill atlas is loaded; an ID of zero or
    /// less, or a failed lookup, leaves the sprite untouched.
    /// </summary>
    public static void CreatePetSkillIcon(int skillID, UISprite spSkill)
    {
        if (skillID <= 0)
            return;
        
        var skMain = new G_SkillMain();
        if (ScriptInfo.GetSkillMain(skillID, ref skMain) <= 0)
        {
            Debug.LogError("skill no found : id = " + skillID);
            return;
        }

        AssetBundleLoader.LoadAtlas("DynamicPrefabs/Icon/ICOSkill", null, (atlas, sp) =>
            {
                spSkill.atlas = atlas;
                spSkill.spriteName = "sk_" + skMain.iIcon;
                spSkill.MakePixelPerfect();
            });
    }

    public static void Create()
    {
        MasterWnd.Create("Pet/WndPet");
    }
}

/// <summary>
/// ui sprite 信息包装类
/// </summary>
public class UISpriteInfo
{
    /// <summary>
    /// Must be set through Init before any property is read, since every property dereferences it.
    /// </summary>
    private UISprite uiSprite;
    public UISpriteInfo() { }

    /// <summary>
    /// ui sprite 初始化
    /// </summary>
    public void Init(UISprite sp)
    {
        uiSprite = sp;
    }

    /// <summary>
    /// 真实高度
    /// </summary>
    public float imageHeight
    {
        get
        {
            // Sums top and bottom padding plus one and scales by the absolute y scale, so
            // mirroring never makes it negative: paddings 20 and 30 with scale 2 give (20 + 30 +
            // 1) * 2 = 102.
            return (uiSprite.sprite.paddingBottom + uiSprite.sprite.paddingTop + 1) * Mathf.Abs(uiSprite.transform.localScale.y);
        }
    }

    /// <summary>
    /// 真实宽度
    /// </summary>
    public float imageWidth
    {
        get
        {
            // Same rule across the width: left and right padding 10 each with scale 2 give (10 +
            // 10 + 1) * 2 = 42.
            return (uiSprite.sprite.paddingLeft + uiSprite.sprite.paddingRight + 1) * Mathf.Abs(uiSprite.transform.localScale.x);
        }
    }

    /// <summary>
    /// 左边距
    /// </summary>
    public float imagePaddingLeft
    {
        get
        {
            // A negative x scale mirrors the sprite, so the right padding then lies on the left.
            return uiSprite.transform.localScale.x > 0 ? uiSprite.sprite.paddingLeft : uiSprite.sprite.paddingRight;
        }
    }

    /// <summary>
    /// 上边距
    /// </summary>
    public float imagePaddingTop
    {
        get
        {
            // Chooses between top and bottom padding by the sign of the x scale, not the y scale.
            return uiSprite.transform.localScale.x > 0 ? uiSprite.sprite.paddingTop : uiSprite.sprite.paddingBottom;
        }
    }

    /// <summary>
    /// ui 图中心点，依赖于ui布局时传入的transform信息
    /// </summary>
    public Vector2 imageCenter
    {
        get
        {
            // x = 绝对坐标x + （-真实宽度 / 2 + （缩放因子大小 / 2 ） + 左边距 * 缩放因子） * 缩放方向
            // y = 绝对坐标y + （真实高度 / 2 -  (缩放因子大小 / 2 ) - 上边距 * 缩放因子）*  缩放方向
            Vector2 center = Vector2.zero;
            Vector2 sacle = new Vector2(Mathf.Abs(uiSprite.transform.localScale.x), Mathf.Abs(uiSprite.transform.localScale.y));
            // Worked with localPosition (0, 0), scale (2, 2), parent scale 1, left padding 10 and
            // top padding 20: x = 0 + (-21 + 1 + 20) * 1 = 0 and y = 0 + (51 - 1 - 40) * 1 = 10.
            center.x = uiSprite.transform.localPosition.x + (-imageWidth / 2 + sacle.x / 2 + imagePaddingLeft * sacle.x) * uiSprite.transform.parent.localScale.x;
            center.y = uiSprite.transform.localPosition.y + (imageHeight / 2 - sacle.y / 2 - imagePaddingTop * sacle.y) * uiSprite.transform.parent.localScale.y;
            return center;
        }
    }

    /// <summary>
    /// ui图 顶端位置，依赖于ui布局时传入的transform信息
    /// </summary>
    public Vector3 imageTop
    {
        get
        {
            // Only x comes from the center; y starts at 0, so imageTop.y is an offset callers add
            // to a position of their own, which in the example is (51 - 20 * 2) * 1 = 11.
            Vector3 center = new Vector3(imageCenter.x, 0, 0);
            center.y += (imageHeight / 2 - uiSprite.sprite.paddingTop * uiSprite.transform.localScale.y) * uiSprite.transform.parent.localScale.y;
            return center;
        }
    }

    /// <summary>
    /// ui图 底部位置，依赖于ui布局时传入的transform信息
    /// </summary>
    public Vector3 imageBottom
    {
        get
        {
            Vector3 center = new Vector3(imageCenter.x, 0, 0);
            // Unlike imageTop this offset ignores the parent scale; in the example it is -51 + 30
            // * 2 = 9.
            center.y += (-imageHeight / 2 + uiSprite.sprite.paddingBottom * uiSprite.transform.localScale.y);
            return center;
        }
    }

}
