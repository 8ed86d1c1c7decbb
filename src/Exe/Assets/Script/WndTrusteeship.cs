/*
 * Drives the raid window for the selected stage. The player picks a raid count limited by stamina,
 * sends the raid request, then watches progress, rewards and remaining time. The static mState
 * mirrors the raid state (0 ready, 1 running, 2 stopped, -1 no window), and InterfaceInit switches
 * the visible panels to match. Other code can set mIsUpdate to force that refresh on the next
 * frame. Count changes all pass through NumChange, which keeps the input text, the estimated time
 * and the stamina labels in step. Button clicks arrive as messages registered in Start, and the
 * exit paths either close the raid or send a stop request to the server.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WndTrusteeship : MasterWnd
{
    private const string COLOR1 = "[FF9625]";
    private const string COLOR2 = "[DCAF81]";
    private const string COLOR3 = "[FFF6BB]";

    public UILabel mLabelName;

    public GameObject mButtonMax;
    public GameObject mButtonAdd;
    public GameObject mButtonMinus;
    public UIInput   mInputNum;
    public UILabel mLabelTime;
    public UILabel mLabelStamina;
    public UILabel mLabelNum;
    public UILabel mLabelDelayTime;
    public UILabel mLabelGold;
    public UILabel mLabelExp;
    public UILabel mLabelEnemyInfo;

    public GameObject mButtonTrusteeship;
    public GameObject mButtonDiamond;
    public GameObject mButtonTown;
    public GameObject mButtonGoBack;

    public UILabel mLabelTips;
    public GameObject mGoTipsInfo;

    public GameObject mGoReady;
    public GameObject mGoReward;

    /// <summary>
    /// Set by StateInit from the raid state and reset to -1 in OnDestroy; read by TimeUpdate,
    /// RewardUpdate and the exit handlers.
    /// </summary>
    public static int mState = -1;
    private string TIPS = "[FFFFFF]扫荡小提示[-]\\n1、请注意背包有足够的空间，拾取副本的奖励品。\\n2、扫荡不需要在线";

    public UILabel mLabelRewardTips;
    public RewardList mRewardList;

    public GameObject mGoTextInfo;
    /// <summary>
    /// Chosen raid count. It is static, so it keeps its value between window instances, though
    /// InterfaceInit resets it in the ready state.
    /// </summary>
    public static int mCount = 0;

    /// <summary>
    /// Whole raids the current stamina pays for, by integer division: 100 stamina at a cost of 6
    /// per raid gives 16. The cost is taken as an absolute value, so its sign does not matter.
    /// </summary>
    private int mMaxCount//根据体力最大值、副本体力消耗计算
    {
        get
        {
            CMD_G_MasterData cmd = TownMain.GetMasterInfo();
            int num = cmd.iStamina / Math.Abs(scene.iPphysical) ;
            return num;
        }
    }
    /// <summary>
    /// Builds a fresh lookup on every access, so each use of mMaxCount or NumChange re-reads the
    /// scene table with the world and scene indexes plus 1.
    /// </summary>
    private G_FightingScene scene{
        get {
            G_FightingScene scene = new G_FightingScene();
            ScriptInfo.GetFightingScene(DuplicateWorldMap.entryWorldSceneID + 1, DuplicateScenario.sceneSelectID + 1, DuplicateScenario.iDifficultyCur, ref scene);//获取场景数据
            return scene;
        }

    }

    /// <summary>
    /// True while MasterWnd.GetInstance returns a WndTrusteeship.
    /// </summary>
    public static bool mIsExit
    {
        get
        {
            if (MasterWnd.GetInstance<WndTrusteeship>() == null)
                return false;
            return true;
        }
    }

    public static string SpecialEnd = "[333333][-]";
    public static GameObject mGameObject;

    /// <summary>
    /// One-shot flag: Update clears it and rebuilds the panels, so outside code can request a
    /// refresh without holding a reference.
    /// </summary>
    public static bool mIsUpdate;
    
    private float mDeltaTime;

    void Awake()
    {
        // Keeps this window's object in a static so other code can reach it; OnDestroy clears it.
        mGameObject = gameObject;
    }
    
    void Start()
    {
        InterfaceInit();
        // Handlers are bound by method name, so renaming NumMax or the other button methods breaks
        // these bindings.
        GlobalMethod.RegistObjectMessage(mButtonMax, gameObject, "NumMax", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(mButtonAdd, gameObject, "NumAdd", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(mButtonMinus, gameObject, "NumMinus", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(mButtonTrusteeship, gameObject, "ButtonTrusteeship", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(mButtonDiamond, gameObject, "ButtonDiamondAsk", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(mButtonTown, gameObject, "ButtonTown", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(mButtonGoBack, gameObject, "ButtonGoBack", UIButtonMessage.Trigger.OnClick, true);
    }

    /// <summary>
    /// Remembers that the input had focus, so the typed value is applied once, on the frame focus
    /// is lost.
    /// </summary>
    private bool isCheck;
    void Update()
    {
        if(mIsUpdate)
        {
            mIsUpdate = false;
            InterfaceInit();
        }
        TimeUpdate();
        if (mInputNum.selected)
        {
            isCheck = true;
        }
        else
        {
            if (isCheck == true)
            {
                isCheck = false;
                OnSubmit(mInputNum.label.text);
            }
        }
    }

    private void TimeUpdate()
    {
        // Rewritten every frame while running, so it also replaces the uncoloured text that
        // RewardUpdate writes in the same state.
        if (mState == 1)
            mLabelDelayTime.text = COLOR1 + UILabelEx.Get("剩余时间：") + "[-]" + TimeToString((long)DuplicateData.mTrusteeship.mTotalTime) + COLOR2 + UILabelEx.Format("(每关耗时{0}分钟)", DuplicateData.mTrusteeDelayTime / 60) + "[-]";
    }

    private void NumChange(int num)
    {
        mCount = num;
        mInputNum.label.text = mCount.ToString();
        // Estimated total is the per-raid delay times the count, e.g. 180 seconds times 5 gives
        // 900, shown as 00:15:00.
        mDeltaTime = DuplicateData.mTrusteeDelayTime * mCount;
        mLabelTime.text = TimeToString((long)mDeltaTime);

        mLabelStamina.text = (mCount * Math.Abs(scene.iPphysical)).ToString();
    }

    private void NumMax()
    {
        NumChange(mMaxCount);
    }

    private void NumAdd()
    {
        // No upper bound here. Counts above mMaxCount are caught in ButtonTrusteeship, which
        // offers a stamina purchase instead.
        NumChange(mCount+1);
    }

    private void NumMinus()
    {
        if (mCount > 0)
            NumChange(mCount-1);
    }

    public void OnSubmit(string text)
    {
        int num = 0;
        // Unparsable text leaves num at 0, which falls into the fallback below.
        int.TryParse(text, out num);
        // Zero or negative input becomes 1, or 0 when stamina cannot pay for even one raid; values
        // above the maximum pass through unchanged.
        if(num <=0)
        {
            if (mMaxCount == 0)
                num = 0;
            else
                num = 1;
        }
        NumChange(num);
    }

    private void RewardUpdate()
    {
        int iGoldTotal = 0, iExpTotal = 0;
        // Sums gold and experience over every reward received so far.
        foreach (KeyValuePair<int, object> kvp in DuplicateData.mTrusteeship.mRaidsRewardMap)
        {
            iGoldTotal += ((CMD_G_RaidsReward)kvp.Value).iGold;
            iExpTotal += ((CMD_G_RaidsReward)kvp.Value).iExperience;
        }
        mLabelNum.text = COLOR1 + UILabelEx.Format("已扫荡 [-]{0}{1} 次[-]", DuplicateData.mTrusteeship.mCurrentNum, COLOR1);
        mLabelGold.text = COLOR1 + UILabelEx.Get("累计金钱：")+" " + iGoldTotal.ToString();
        mLabelExp.text = COLOR1 + UILabelEx.Get("累计经验：")+" " + iExpTotal.ToString();
        if (mState == 1)
            mLabelDelayTime.text = UILabelEx.Get("剩余时间：") +  TimeToString((long)DuplicateData.mTrusteeship.mTotalTime) + UILabelEx.Format("(每关耗时{0}分钟)", DuplicateData.mTrusteeDelayTime / 60);
        else if (mState == 2)
            mLabelDelayTime.text = COLOR1 + UILabelEx.Get("累计通关：") + " " + DuplicateData.mTrusteeship.mCurrentNum + "/" + DuplicateData.mTrusteeship.mTotalNum;
    }
    
    private void ButtonTrusteeship()
    {
        if(mCount <= 0)
        {
            Toast.Show(UILabelEx.Get("扫荡次数不能为0"), null, "DynamicPrefabs/UIToast/Toast");
            return;
        }
        // 体力不够 花钻石购买
        if (mCount > mMaxCount)
        {
            // 获得购买体力的消费钻石
            CMD_G_DailyQuestData buyStaminaData = PlayerData.MyData.GetData<CMD_G_DailyQuestData>(12, 100L);
            G_ValueRange stValueRange = new G_ValueRange();
            ScriptInfo.GetValueRange(802, ref stValueRange);
            // Cost is the range minimum times (current value + 1): a current value of 2 and a
            // minimum of 20 give 60.
            int iBuyStaminaDiamondNum = (int)((float)buyStaminaData.iCurrent * stValueRange.fMinVal + stValueRange.fMinVal);

            ScriptInfo.GetValueRange(804, ref stValueRange);
            string message = UILabelEx.Format("购买体力&体力不足，是否花费{0}个钻石\\n购买{1}点体力？", System.Math.Abs(iBuyStaminaDiamondNum), stValueRange.fMinVal);

            // The confirmation is routed to MasterMessage's SendBuyStamina with the cost as
            // argument; no raid is sent on this path.
            MessageBox.Show(MessageBox.MB.CONFIRM, message, MasterMessage.Instance.gameObject, "SendBuyStamina", iBuyStaminaDiamondNum);
        }
        else
        {
            {
                CMD_G_DuplicateRaids stRaids = new CMD_G_DuplicateRaids();
                stRaids.dwUserID = PlayerInfo.m_dwGameID;
                // The request carries the unadjusted world and scene indexes, while the local
                // table lookups add 1 to them.
                stRaids.iWorldID = DuplicateWorldMap.entryWorldSceneID;
                stRaids.iSceneID = DuplicateScenario.sceneSelectID;
                stRaids.iDifficulty = DuplicateScenario.iDifficultyCur;
                stRaids.iRaidsCount = mCount;
                byte[] vBuf = Converter.Struct2Bytes<CMD_G_DuplicateRaids>(stRaids);
                HandleGameNetMessage.SendNetData(vBuf, CMD_GAME.MAIN_G_DUPLICATE_EVENT, CMD_GAME.SUB_G_DUPLICATE_RAIDS);
            }
        }
    }

    private void ButtonDiamondAsk()
    {
        CMD_G_RaidsSpeedDiamod stSpeed = new CMD_G_RaidsSpeedDiamod();
        stSpeed.dwUserID = PlayerInfo.m_dwGameID;
        byte[] vBuf = Converter.Struct2Bytes<CMD_G_RaidsSpeedDiamod>(stSpeed);
        HandleGameNetMessage.SendNetData(vBuf, CMD_GAME.MAIN_G_DUPLICATE_EVENT, CMD_GAME.SUB_G_RAIDS_SPEED_DIAMOD);
    }

    private void ButtonTown()
    {
        if (!DuplicateData.mTownOpen) return;
        DuplicateMessage.m_ReOpen = false;
         
        // Outside a battle, the window and the current WndBase are torn down in place and town
        // music resumes; otherwise the Town level is loaded.
        if(Loading.NextLevelName != "Battle")
        {
            Destroy(WndBase.wnd.gameObject);
            WndBase.wnd = null;
            base.OnButtonExit();
            AudioMain.PlayMusicAudio(Loading.PreloadSceneMusic("Town"));
        }
        else
            Loading.LoadLevel("Town");
    }

    private void ButtonGoBack()
    {
        base.OnButtonExit();
        DuplicateData.mTrusteeship.RaidClose();
    }

    public void StateInit()
    {
        // NULL maps to 0 (ready), STOP maps to 2, and every other state maps to 1 (running).
        switch (DuplicateData.mTrusteeship.mState)
        {
            case TrusteeshipState.NULL: mState = 0; break;
            case TrusteeshipState.STOP: mState = 2; break;
            default: mState = 1; break;
        }
    }

    public void InterfaceInit()
    {
        StateInit();
        if(mState == 0)
        {
            mGoReady.SetActive(true);
            mGoReward.SetActive(false);

            mButtonTrusteeship.SetActive(true);
            mButtonTown.SetActive(false);
            mButtonGoBack.SetActive(false);
            mButtonDiamond.SetActive(false);
            mLabelTips.gameObject.SetActive(true);
            mGoTipsInfo.SetActive(false);
            // Starting count is the affordable maximum capped at 5: a maximum of 12 gives 5, and a
            // maximum of 3 gives 3.
            mCount = (mMaxCount > 5 ? 5 : mMaxCount);
            NumChange(mCount);
            mLabelNum.text = string.Empty;
        }
        else
        {
            mGoReady.SetActive(false);
            mGoReward.SetActive(true);

            mButtonTrusteeship.SetActive(false);
            if (mState == 1)
            {
                mButtonTown.SetActive(true);
                mButtonDiamond.SetActive(true);
                mButtonGoBack.SetActive(false);
            }
            else
            {
                mButtonGoBack.SetActive(true);
                mButtonTown.SetActive(false);
                mButtonDiamond.SetActive(false);
                // In the stopped state the time label shows cleared over total instead of a
                // duration.
                mLabelTime.text = COLOR1 + UILabelEx.Get("累计通关：") + " " + DuplicateData.mTrusteeship.mCurrentNum + "/" + DuplicateData.mTrusteeship.mTotalNum;
            }
            mLabelTips.gameObject.SetActive(false);
            mGoTipsInfo.SetActive(true);
            mRewardList.SetText(RewardText());
            RewardUpdate();
        }
        EnemyInfoUpdate();
    }

    public override void OnButtonExit(GameObject go)
    {
        // A running raid exits silently only when called with no object. A button click asks for
        // confirmation, which then calls ButtonTrusteeshipStop.
        if(mState == 1)
        {
            if (go == null)
            {
                base.OnButtonExit();
            }
            else
                MessageBox.Show(MessageBox.MB.F_CONFIRM, UILabelEx.Get("是否中断副本扫荡？"), gameObject, "ButtonTrusteeshipStop");
        }
        else
        {
            base.OnButtonExit();
            DuplicateData.mTrusteeship.RaidClose();
        }
    }

    /// <summary>
    /// Closes the window, cancels the local raid record, and tells the server with a failure
    /// message whose reason and time are zero.
    /// </summary>
    private void ButtonTrusteeshipStop()
    {
        base.OnButtonExit();
        DuplicateData.mTrusteeship.RaidCancle();
        CMD_G_RaidsFail stFail = new CMD_G_RaidsFail();
        stFail.dwUserID = PlayerInfo.m_dwGameID;
        stFail.iFailReason = 0;
        stFail.lTime = 0;
        byte[] vBuf = Converter.Struct2Bytes<CMD_G_RaidsFail>(stFail);
        HandleGameNetMessage.SendNetData(vBuf, CMD_GAME.MAIN_G_DUPLICATE_EVENT, CMD_GAME.SUG_G_RAIDS_FAIL);
    }

    public static string RaidPlayingText(int num)
    {
        return UILabelEx.Format("正在进行第{0}次扫荡......\\n", num) + SpecialEnd ;
    }

    public static string RaidEndText(int num)
    {
        return UILabelEx.Format("第{0}次扫荡完成\\n", num) + SpecialEnd;
    }

    public static string RewardTextSingle(CMD_G_RaidsReward data)
    {
        string text = string.Empty;
        if (data.iGold > 0)
            text += COLOR3+UILabelEx.Get("金钱") + "  " + data.iGold + "[-]\n";
        if (data.iExperience > 0)
            text += COLOR3 + UILabelEx.Get("经验") + "  " + data.iExperience + "[-]\n";
        // Walks the 16 item slots and lists only those whose ID resolves in the item table; a
        // quantity suffix appears only above 1.
        for (int i = 0; i < 16; i++)
        {
            G_ItemBase itemBase = new G_ItemBase();
            if (ScriptInfo.GetItemBase(data.iGoods[i], ref itemBase))
            {
                text += "[FFF6BB]物品  [-]【" + Item.ColorName(ref itemBase) + "】";
                if (data.iGoodsCount[i] > 1)
                    text += "X" + data.iGoodsCount[i];
                text += "\n";
            }
        }
        text += "\n";
        return text;
    }

    public static string RewardText()
    {
        string text = string.Empty;
        int iLastCount = 0;
        // Each map key is printed as the raid number. While a raid is still playing, a progress
        // line is added for the last key plus 1, so keys 1 and 2 give a line for raid 3, and an
        // empty map gives raid 1.
        foreach (KeyValuePair<int, object> kv in DuplicateData.mTrusteeship.mRaidsRewardMap)
        {
            iLastCount = kv.Key;
            text += RaidEndText(kv.Key);
            text += RewardTextSingle((CMD_G_RaidsReward)kv.Value);
        }
        if (DuplicateData.mTrusteeship.mIsPlaying)
            text += RaidPlayingText(iLastCount + 1);

        return text;
    }

    private void EnemyInfoUpdate()
    {
        G_FightingScene scene = new G_FightingScene();
        ScriptInfo.GetFightingScene(DuplicateWorldMap.entryWorldSceneID + 1, DuplicateScenario.sceneSelectID + 1, DuplicateScenario.iDifficultyCur, ref scene);//获取场景数据
        mLabelName.text = UILabelEx.Format("扫荡{0}关卡", UILabelEx.Get(ChatInput.BytesToString(scene.cSceneName)));

        G_MonsterGroup monsterGroup = new G_MonsterGroup();
        if(ScriptInfo.GetMonsterGroup(DuplicateWorldMap.entryWorldSceneID + 1, scene.iMosterGroupID, ref monsterGroup) <= 0)
        {
            Debug.LogError("怪物信息查找失败");
            return;
        }

        List<int> monsterList = new List<int>()
        {
            monsterGroup.iBeforeMoster1,
            monsterGroup.iBeforeMoster2,
            monsterGroup.iMediumMoster,
            monsterGroup.iAfterMoster1,
            monsterGroup.iAfterMoster2
        };

        // Counts repeats among the five slots: slots 101, 101, 205, 0, 0 give 101 twice and 205
        // once, and the zero entries are skipped below.
        XMap<int,int> countMap = new XMap<int,int>();
        foreach(var monster in monsterList)
        {
            if (countMap.ContainsKey(monster))
                countMap[monster] ++;
            else
                countMap.Add(monster, 1);
        }

        string str = string.Empty;
        foreach(var kvp in countMap)
        {
            G_MonsterBaseInfo info = new G_MonsterBaseInfo();
            // Empty slots (ID 0 or below) and IDs missing from the monster table produce no line.
            if (kvp.Key <= 0) continue;
            if (ScriptInfo.GetMonsterBaseInfoData(kvp.Key, ref info) <= 0) continue;
            str += UILabelEx.Get(ChatInput.BytesToString(info.cName)) + "X" + kvp.Value + "\n";
        }
        // Drops the trailing newline of the last entry.
        mLabelEnemyInfo.text = str.Remove(str.Length - 1) + "[-]";
    }

    protected override void OnDestroy() 
    {
        // Clears the statics so outside code sees the window as gone.
        mState = -1;
        mGameObject = null;

        base.OnDestroy();
    }

    private  string TimeToString( long time )
    {
        // Converts seconds to hours, minutes and seconds without wrapping the hours: 3725 gives
        // 01:02:05 and 90000 gives 25:00:00.
        string ts = string.Format("{0:00}:{1:00}:{2:00}", time / 3600, time % 3600 / 60, time % 3600 % 60);
        return ts;
    }
}
