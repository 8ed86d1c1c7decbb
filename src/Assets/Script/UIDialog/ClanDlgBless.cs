/*
 * Shows one clan blessing's current and next level and sends an upgrade request. Show sets the
 * blessing id on the spawned dialog, which Start, UpdateDisplay and OnBlessUpGrade all use to read
 * the player's level. Both the display and the upgrade look up the blessing definition and the
 * upgrade entry for level + 1 to get the cost, the required team level and the success rate.
 */
using System;
using UnityEngine;

public class ClanDlgBless : BaseDlg
{
    public UIImageButton btnUpGrade;
    public UIButton btnExit;
    public UISprite spIcon;
    public UILabel lbCap;
    public UILabel lbCurr;
    public UILabel lbNext;
    public UILabel lbContribution;
    public UISlider sldRate;

    private int thisiScienceID;

    void Start()
    {
        GlobalMethod.RegistObjectMessage(btnUpGrade.gameObject, gameObject, "OnBlessUpGrade", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnExit.gameObject, gameObject, "OnClose", UIButtonMessage.Trigger.OnClick, true);

        UpdateDisplay();
    }

    void Update()
    {
    }

    /// <summary>
    /// Returns 1 + 2 + … + n, for example 6 for n = 3; n of zero or below gives 0.
    /// </summary>
    private int modulus(int n)
    {
        int r = 0;
        for (int i = 1; i < n + 1;i++ )
        {
            r += i;
        }
        return r;
    }

    void OnBlessUpGrade()
    {
        G_FightTeamBless gFightTeamBless = new G_FightTeamBless();
        FightTeamStructs.G_GetFightTeamBless(thisiScienceID, ref gFightTeamBless);

        NumberScience data = PlayerData.MyData.GetData<NumberScience>(24, thisiScienceID);

        G_BlessUpgrade gBlessUpgrade = new G_BlessUpgrade();
        // The upgrade entry is looked up for the next level, so it describes the cost of moving
        // from the current level.
        FightTeamStructs.G_GetBlessUpgrade(gFightTeamBless.iUpGradeRule, data.iScienceGrade+1, ref gBlessUpgrade);

        LackRes[] res = new LackRes[2];
        res[0].iType = 0;
        res[0].iID = 43;
        // iExpend is negated here and in the display, so a negative iExpend becomes a positive
        // contribution cost.
        res[0].iCount = -gBlessUpgrade.iExpend;
        res[1].iType = 4;
        res[1].iID = 2;         // 暂时固定为2
        res[1].iCount = gBlessUpgrade.iTeamGrade;

        // The request is sent only when CalcLackResource returns true; the dialog stays open
        // either way.
        if (MasterData.CalcLackResource(ref res, true))
        {
            CMD_G_FightTeamScienceUpGrade SendData = new CMD_G_FightTeamScienceUpGrade();
            SendData.dwFTID = ClanData.MyData.ClanID;
            SendData.dwUserID = PlayerData.MyData.UserID;
            SendData.iScienceID = thisiScienceID;

            ClanEventSender.Sender.SendClanBlessUpGrade(SendData);
        }
    }

    public override void UpdateDisplay()
    {
        NumberScience data = PlayerData.MyData.GetData<NumberScience>(24, thisiScienceID);

        G_FightTeamBless gFightTeamBless = new G_FightTeamBless();
        FightTeamStructs.G_GetFightTeamBless(thisiScienceID, ref gFightTeamBless);

        G_BlessUpgrade gBlessUpgrade = new G_BlessUpgrade();
        FightTeamStructs.G_GetBlessUpgrade(gFightTeamBless.iUpGradeRule, data.iScienceGrade + 1, ref gBlessUpgrade);

        //贡献值
        CMD_G_FightTeamMember mMember = ClanData.MyData.GetData<CMD_G_FightTeamMember>(6, PlayerData.MyData.UserID);
        // Shows the player's contribution against the negated cost, for example "贡献值：120/300".
        lbContribution.text = string.Format("贡献值：{0}/{1}", mMember.iContribution, (-gBlessUpgrade.iExpend).ToString());

        sldRate.sliderValue = gBlessUpgrade.fSuccessPer;
        // The success rate is shown as a whole percent, truncated: 0.755 gives "75%".
        sldRate.GetComponentInChildren<UILabel>().text = ((int)(sldRate.sliderValue*(float)100.0)).ToString() + "%";

        string attrName = string.Empty;
        string valCurr = string.Empty;
        string valNext = string.Empty;

        if (gFightTeamBless.iAdditionType == 2)
        {
            // 属性
            GWord.dictAttrType.TryGetValue(gFightTeamBless.iAttrID, out attrName);
            // Attribute bonuses grow with the sum from 1 to the level. For fAttrVal 5 at level 3
            // the current value is 5 × 6 = 30 and the next is 5 × 10 = 50.
            valCurr = EquipmentTip.AttrFormat(gFightTeamBless.iAttrID, gFightTeamBless.fAttrVal * modulus(data.iScienceGrade), false);
            valNext = EquipmentTip.AttrFormat(gFightTeamBless.iAttrID, gFightTeamBless.fAttrVal * modulus(data.iScienceGrade + 1), false);

            AssetBundleLoader.LoadAtlas("DynamicPrefabs/Icon/ICOItem", spIcon, (atlas, sp) =>
            {
                sp.spriteName = Converter.Bytes2String(gFightTeamBless.cPicName);
            });
        }
        else if (gFightTeamBless.iAdditionType == 1)
        {
            // 资源
            attrName = ((E_BuildingType)gFightTeamBless.iAdditionObj).ToString() + "产量";
            // Resource bonuses grow linearly. With iAttrID 0, fAttrVal is a fraction shown as a
            // percent, so 0.02 at level 3 gives "6%" and then "8%". Otherwise iAttrID itself is
            // the per-level amount, with no suffix.
            float rat = gFightTeamBless.iAttrID == 0 ? gFightTeamBless.fAttrVal * 100 : gFightTeamBless.iAttrID;
            string sff = gFightTeamBless.iAttrID == 0 ? "%" : string.Empty;
            valCurr = rat * data.iScienceGrade + sff;
            valNext = rat * (data.iScienceGrade + 1)+sff;
            // icon
            BuildingDataInfo.GetBuildingAtalas(gFightTeamBless.iAdditionObj,
                                               atlas =>
                                               {
                                                   spIcon.atlas = (UIAtlas)atlas;
                                               }, -1);
        }

        lbCap.text = string.Format("等级：\n\n{0}：", attrName);
        lbCurr.text = string.Format("lv:{0}\n\n+{1}", data.iScienceGrade, valCurr);
        lbNext.text = string.Format("lv:{0}\n\n+{1}", data.iScienceGrade + 1, valNext);
    }

    public static void Show(GameObject parent, int iBlessID)
    {
        AssetBundleLoader.AddChild(parent, "DynamicPrefabs/UIDialog/ClanDlgBless", null, go =>
        {
            ClanDlgBless Bless = go.GetComponent<ClanDlgBless>();
            Bless.thisiScienceID = iBlessID;
        });
    }

    /// <summary>
    /// Removes the first blessing dialog found under parent; if there is none, it does nothing.
    /// </summary>
    public static void Hide(GameObject parent)
    {
        ClanDlgBless gBless = parent.GetComponentInChildren<ClanDlgBless>();

        if (gBless)
        {
            Destroy(gBless.gameObject);
        }
    }
}
