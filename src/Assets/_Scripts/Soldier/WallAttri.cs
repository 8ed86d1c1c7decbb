/*
 * Runs the wall skill window. It shows up to two wall skills from the shared seek data, the
 * selected skill's icon, description and level, and the cost of its next level, and it sends an
 * upgrade request. InitDisplay sorts the stored wall entries by id, packs the valid ones into
 * mSkillInfo and selects the first. The skill buttons set mCurSkillId and mCurSkillLevel and then
 * call ChangeDisplay, which reads both through ScriptInfo lookups. SetSkillIdGrade sets the
 * selection without redrawing, and the upgrade path checks next-level data, resources and lord
 * grade before sending.
 */
using UnityEngine;
using System.Collections;
using System;

public class WallAttri : MasterWnd
{
    #region MonoBehaviour function
    private int mCurSkillId;
    private int mCurSkillLevel;
    private GameObject mObj;
    /// <summary>
    /// Static, so the last selected button type is readable from other code and persists beyond
    /// this window instance.
    /// </summary>
    public static ButtonType mCurType;
    private const float height = 42;
    public UIButton[] mBtnSkill;//0是第一项//1是第二项
    public UIButton mBtnArmyDefese;
    public UIButton mBtnUpgrade;
    public UISprite mSpSkillIcon;
    public UILabel mLbSkillDesc;
    public GameObject mCostList;
    public GameObject mObjDragRect;//拖动面板
    public UILabel mLbLevel;

    /// <summary>
    /// Packed copy of the valid wall entries: slot 0 holds the first entry with a positive id after
    /// sorting, and slot 1 holds the second.
    /// </summary>
    private WallAddition[] mSkillInfo = new WallAddition[2];
    void Start()
    {
        // Buttons are bound by name to OnClickSkill1, OnClickSkill2 and so on in array order, so
        // mBtnSkill must list skill 1 first.
        int nx = 0;
        foreach (UIButton btn in mBtnSkill)
        {
            GlobalMethod.RegistObjectMessage(btn.gameObject, gameObject, "OnClickSkill" + (++nx), UIButtonMessage.Trigger.OnClick);
        }
        GlobalMethod.RegistObjectMessage(mBtnArmyDefese.gameObject, gameObject, "OnClickArmyDefese", UIButtonMessage.Trigger.OnClick);
        GlobalMethod.RegistObjectMessage(mBtnUpgrade.gameObject, gameObject, "OnClickUpgrade", UIButtonMessage.Trigger.OnClick);

        // Zeroes both slots, so a missing second skill selects id 0 and grade 0.
        for (int i = 0; i < 2; i++)
        {
            mSkillInfo[i].iID = 0;
            mSkillInfo[i].iGrade = 0;
        }
    }

    void Update()
    {
    }
    protected override IEnumerator InitDisplay()
    {
        // Sorting first puts entries with id 0 or less ahead of real ones. With aWallInfo ids {7,
        // 0}, the sort gives {0, 7}; slot 0 is then skipped and mSkillInfo[0] becomes id 7.
        SortWallInfo();
        C_SeekData SeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];

        int nx = 0;
        for (int i = 0; i < 2; i++)
        {
            if (0 >= SeekData.aWallInfo[i].iID)
                continue;
            mSkillInfo[nx] = SeekData.aWallInfo[i];

            G_SeekWallAddition Info = new G_SeekWallAddition();
            ScriptInfo.G_GetSeekWallAddition(SeekData.aWallInfo[i].iID, SeekData.aWallInfo[i].iGrade, ref Info);

            // Only buttons for filled slots get a name; the label of an unused button keeps what
            // it had.
            mBtnSkill[nx].gameObject.GetComponentInChildren<UILabel>().text = Converter.Bytes2String(Info.szName);
            nx++;
        }

        mCurSkillId = mSkillInfo[0].iID;
        mCurSkillLevel = mSkillInfo[0].iGrade;
        ChangeDisplay(ButtonType.ButtonType_Skill1);
        yield return 1;
    }

    void OnClickSkill1()
    {
        mCurSkillId = mSkillInfo[0].iID;
        mCurSkillLevel = mSkillInfo[0].iGrade;
        ChangeDisplay(ButtonType.ButtonType_Skill1);
    }

    void OnClickSkill2()
    {
        mCurSkillId = mSkillInfo[1].iID;
        mCurSkillLevel = mSkillInfo[1].iGrade;
        ChangeDisplay(ButtonType.ButtonType_Skill2);
    }

    void OnClickArmyDefese()
    {
        mSpSkillIcon.gameObject.SetActive(false);
        mLbSkillDesc.text = string.Empty;
        // The static flag is set before WndArray is created, and the skill icon and text are
        // cleared first.
        MasterArray.mIsWallArmy = true;
        MasterWnd.CreateNew(@"WndArray", null, null);
    }

    void OnClickUpgrade()
    {
        G_SeekWallAddition Info = new G_SeekWallAddition();
        // This result is overwritten by the next call, so Info ends up holding the next level,
        // whose cost group and minimum grade are checked.
        ScriptInfo.G_GetSeekWallAddition(mCurSkillId, mCurSkillLevel, ref Info);

        if (ScriptInfo.G_GetSeekWallAddition(mCurSkillId, mCurSkillLevel + 1, ref Info) <= 0)
        {
            Toast.Show("技能等级已达最高！", null, @"DynamicPrefabs/UIToast/Toast");
            return;
        }
        // Stops without sending when resources for the next level's cost group are short.
        if (!GlobalMethod.CalcLackResource(Info.iCostGroup, true))
            return;
        if (TownMain.GetMasterInfo().iGrade < Info.iMinGrade)
        {
            Toast.Show(string.Format("领主需达到{0}级！", Info.iMinGrade), null, @"DynamicPrefabs/UIToast/Toast");
            return;
        }
        // Only the user id and skill id are sent; the level is not part of the request.
        CMD_G_SeekWallAdditionUpGradeApply CmdGMsg;
        CmdGMsg.dwUserID = TownMain.GetMasterInfo().dwUserID;
        CmdGMsg.iID = mCurSkillId;

        byte[] by = Converter.Struct2Bytes(CmdGMsg);
        HandleGameNetMessage.SendNetData(by, CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_WALLADDITION_UPGRADE_APPLY);

    }

    /// <summary>
    /// 攻城提示升级
    /// </summary>
    public void SetSkillIdGrade(int SkillId, int SkillLevel)
    {
        C_SeekData SeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];

        int nx = 0;
        for (int i = 0; i < 2; i++)
        {
            if (0 >= SeekData.aWallInfo[i].iID)
                continue;
            // Packs valid entries the same way as InitDisplay but without sorting, so slot order
            // follows aWallInfo as stored.
            mSkillInfo[nx] = SeekData.aWallInfo[i];
            nx++;
        }
        // Nothing is redrawn here; ChangeDisplay uses these values the next time it runs.
        mCurSkillId = SkillId;
        mCurSkillLevel = SkillLevel;
    }


    public void ChangeDisplay(ButtonType type)
    {
        // Each call clears the cost rows, resets both skill buttons to bt_2 and marks the chosen
        // one bt_1, so a type other than the two skill buttons leaves neither marked.
        mCurType = type;
        GlobalMethod.DestroyChildren(mCostList.transform);
        mBtnSkill[0].GetComponentInChildren<UISprite>().spriteName = @"bt_2";
        mBtnSkill[1].GetComponentInChildren<UISprite>().spriteName = @"bt_2";
        if (type == ButtonType.ButtonType_Skill1)
        {
            mBtnSkill[0].GetComponentInChildren<UISprite>().spriteName = @"bt_1";
        }
        else if (type == ButtonType.ButtonType_Skill2)
        {
            mBtnSkill[1].GetComponentInChildren<UISprite>().spriteName = @"bt_1";
        }
        mObjDragRect.GetComponent<UIDraggablePanel>().ResetPosition();
        
        G_SeekWallAddition WallInfo = new G_SeekWallAddition();
        // A failed lookup for the current level logs and returns, leaving the icon and text as
        // they were.
        if (ScriptInfo.G_GetSeekWallAddition(mCurSkillId, mCurSkillLevel, ref WallInfo) <= 0)
        {
            Debug.Log("城墙技能脚本配置错误！");
            return;
        }
        mSpSkillIcon.spriteName = Converter.Bytes2String(WallInfo.szIcon);
        mLbSkillDesc.text = Converter.Bytes2String(WallInfo.szDesc);
        mSpSkillIcon.gameObject.SetActive(true);

        mLbLevel.text = mCurSkillLevel.ToString() + UILabelEx.Get("级");

        G_SeekWallAddition CostInfo = new G_SeekWallAddition();
        // At the top level there is no next-level data, so the cost list stays empty after being
        // cleared above.
        if (ScriptInfo.G_GetSeekWallAddition(mCurSkillId, mCurSkillLevel + 1, ref CostInfo) <= 0)
        {
            ScriptInfo.G_GetSeekWallAddition(mCurSkillId, mCurSkillLevel, ref CostInfo);
            return;
        }
        G_CostRewardGroup tempCrg = new G_CostRewardGroup();
        // A missing cost group is logged, but the rows are still built from tempCrg as it stands.
        if (FightTeamStructs.G_GetCostRewardGroup(CostInfo.iCostGroup, ref tempCrg) == 0)
        {
            Debug.LogError("error id = " + CostInfo.iCostGroup);
        }
        // nx is shared by both loops and advanced inside the callbacks, so rows stack 42 units
        // apart in load order. Two resources and one item give y 0, -42 and -84.
        int nx = 0;
        for (int j = 0; j < 4; ++j)
        {
            if (tempCrg.res[j].iID <= 0)
                continue;
            int resIdx = j;
            AssetBundleLoader.AddChild(mCostList, "AllModule/PropItem", null, delegate(GameObject go)
            {
                PropItemEx propItem = go.GetComponent<PropItemEx>();

                G_NomalValue valueTemp = new G_NomalValue();
                // Type 1 is used for entries from res and type 2 for entries from item; item rows
                // sit at z -1.
                valueTemp.iType = 1;
                valueTemp.iID = tempCrg.res[resIdx].iID;
                valueTemp.iCount = tempCrg.res[resIdx].iNum;

                propItem.SetInfo(valueTemp, 0, 0, "X ", false);
                go.transform.localPosition = new Vector3(0f, -(nx++) * height, 0f);
            });
        }

        for (int j = 0; j < 2; j++)
        {
            if (tempCrg.item[j].iID <= 0)
                continue;
            int itemIdx = j;
            AssetBundleLoader.AddChild(mCostList, "AllModule/PropItem", null, delegate(GameObject go)
            {
                PropItemEx propItem = go.GetComponent<PropItemEx>();

                G_NomalValue valueTemp = new G_NomalValue();
                valueTemp.iType = 2;
                valueTemp.iID = tempCrg.item[itemIdx].iID;
                valueTemp.iCount = tempCrg.item[itemIdx].iNum;

                propItem.SetInfo(valueTemp, 0, 0, "X ", false);
                go.transform.localPosition = new Vector3(0f, -(nx++) * height, -1f);
            });
        }
    }

    private void SortWallInfo()
    {
        C_SeekData SeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
        // With two entries the nested loops make a single comparison, swapping the pair when the
        // first id is larger.
        WallAddition TempInfo = SeekData.aWallInfo[0];
        for (int i = 0; i < 2; i++)
        {
            for (int j = i + 1; j < 2; j++)
            {
                if (SeekData.aWallInfo[i].iID > SeekData.aWallInfo[j].iID)
                {
                    TempInfo = SeekData.aWallInfo[i];
                    SeekData.aWallInfo[i] = SeekData.aWallInfo[j];
                    SeekData.aWallInfo[j] = TempInfo;
                }
            }

            
        }
        // The sorted data is written back into GlobalData, so later readers see the sorted order.
        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = SeekData;
    }

    #endregion
}
