/*
 * Drives the clan time-boss window. InitDisplay fills in the boss name, animated portrait, bonus
 * attributes and reward text, then waits one frame and calls UpdateDisplay, which refreshes the HP
 * bar and builds the damage ranking. Update spins the background ring every frame and recomputes
 * the escape countdown and the revive cooldown label. A click on the battle button goes to
 * OnCheckBattle, which asks for a stamina payment while the revive cooldown runs; ButtonBattle
 * then sends the fight request, at most once every two seconds. Boss data is read from
 * ClanData.MyData through properties each time it is used.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;

public class ClanWndTimeBoss : MasterWnd
{
    public UILabel m_lbName;
    public UISprite m_spHead;
    public Transform m_tfBGCricle;
    public BossHPBar m_hpBar;
    public UILabel m_lbTips;
    public ArtDigits m_ArtRanking;
    public UILabel m_lbMyRanking;
    public UILabel m_lbMyHurtValue;
    public UILabel m_lbMyHurtPercent;
    public UILabel m_lbAttrAdd;
    public UILabel m_lbRewardInfo;
    public GameObject m_goRankList;
    public GameObject m_btBattle;
    public UILabel m_lbTimeLeft;
    public UILabel m_lbBattleCD;

    /// <summary>
    /// Number of user and damage slots read from the fight info arrays; RankList indexes dwUserID
    /// and iHurt up to this count.
    /// </summary>
    const int MaxHurtSlots = 6;

    /// <summary>
    /// Time.time of the last fight request that was sent; ButtonBattle compares against it to drop
    /// repeated clicks.
    /// </summary>
    float mClickDeltaTime = 0;

    CMD_G_FightTeamHelpSummonInfo m_SummonInfo
    {
        get
        {
            return ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>((int)ClanData.Category.HelpSummonInfo);
        }
    }

    /// <summary>
    /// Looks the data up again on every access instead of caching it, so each read reflects the
    /// latest stored server data.
    /// </summary>
    CMD_G_FTTimeBossFightInfo m_FTTimeBossInfo
    {
        get
        {
            return ClanData.MyData.GetData<CMD_G_FTTimeBossFightInfo>((int)ClanData.Category.TimeBossFightInfo);
        }
    }

    XMap<long, System.ValueType> m_FTMemberMap
    {
        get { return ClanData.MyData[(int)ClanData.Category.FTMember] as XMap<long, System.ValueType>; }
    }

    protected override IEnumerator InitDisplay()
    {
        // The boss id plus the TimeBoss upgrade type select the upgrade row, and the monster base
        // info for name and sprite type is resolved from that row.
        G_FightTeamUpgrade ftUpgrade = FightTeamStructs.GetFightTeamUpgrade((int)m_FTTimeBossInfo.iBossID, (int)FightTeamUpgrade.TimeBoss);
        G_MonsterBaseInfo mo = ClanRelicView.GetBossData(ref ftUpgrade);
        m_lbName.text = ChatInput.BytesToString(mo.cName);

        // The atlas path comes from the monster type: type 12 gives ".../Monsters/12/mo12". The
        // callback shows the first idle frame and loops the idle frames at 4 fps, adding the
        // animation component only when the sprite has none.
        AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnit/Monsters/" + mo.iType + "/mo" + mo.iType, m_spHead,
                (atlas, sp) =>
                    {
                        sp.spriteName = "daiji_1";
                        sp.MakePixelPerfect();
                        UISpriteAnimationEx an = sp.GetComponent<UISpriteAnimationEx>();
                        if (an == null)
                        {
                            an = sp.gameObject.AddComponent<UISpriteAnimationEx>();
                        }
                        an.mFPS = 4;
                        an.m_bIsLoop = true;
                        an.namePrefix = "daiji_";
                    });

        m_lbAttrAdd.text = AddAttr();
        m_lbRewardInfo.text = UILabelEx.Format("你已获得{0}战队粮食,{1}战队贡献度", m_FTTimeBossInfo.iFTFood, m_FTTimeBossInfo.iFTContribute);

        // Yields one frame before the first UpdateDisplay.
        yield return 1;
        UpdateDisplay(null);
    }

    void Start()
    {
        ClanData.m_bTimeBoss = true;
        // Routes clicks on the battle button to OnCheckBattle.
        GlobalMethod.RegistObjectMessage(m_btBattle, gameObject, "OnCheckBattle", UIButtonMessage.Trigger.OnClick, true);
    }

    void Update()
    {
        // Turns the ring -18 degrees per second, one full turn every 20 seconds.
        m_tfBGCricle.Rotate(new Vector3(0, 0, -Time.deltaTime * 18));
        // iFTBossTime and m_TimeBossSystem are added and compared against Time.time, so their sum
        // is read on the same clock as Time.time; the difference is the number of seconds left.
        float update = (m_FTTimeBossInfo.iFTBossTime + ClanData.m_TimeBossSystem) - Time.time;
        m_lbTimeLeft.text = UILabelEx.Format("魔神在{0}后逃离", GlobalMethod.TimeToString((long)update));

        CMD_G_CooldownData cdData = PlayerData.MyData.GetData<CMD_G_CooldownData>((int)PlayerData.Category.Cooldown, (long)CMD_SO.CD_TimeBossUser);
        // The cooldown stores an absolute end time in seconds, so subtracting the current total
        // seconds gives the time remaining.
        float leftTime = cdData.leftTime - GlobalMethod.CalcTotalSeconds(System.DateTime.Now);
        if (leftTime > 0)
        {
            // Hours are dropped: 3725 seconds gives 3725 % 3600 = 125, so m = 2 and s = 5, shown
            // as "02:05".
            int m = (int)leftTime % 3600 / 60;
            int s = (int)leftTime % 3600 % 60;
            m_lbBattleCD.text = UILabelEx.Get("复活剩余时间：") + string.Format("{0:00}:{1:00}", m, s);
            m_lbBattleCD.gameObject.SetActive(true);
        }
        else
        {
            m_lbBattleCD.gameObject.SetActive(false);
        }
    }

    public override void UpdateDisplay(object obj)
    {
        m_hpBar.UpdateHP(m_FTTimeBossInfo.iCurrentHP, m_FTTimeBossInfo.iCurrentHP, m_FTTimeBossInfo.iBossMaxHP);

        this.RankList();
    }

    int GetBossCurHp()
    {
        int hurts = 0;
        for (int i = 0; i < MaxHurtSlots; i++)
        {
            hurts += m_FTTimeBossInfo.iHurt[i];
        }

        int curHp = m_FTTimeBossInfo.iBossMaxHP - hurts;
        if (curHp < 0)
        {
            curHp = 0;
        }

        return curHp;
    }

    // 显示自己的排名信息
    void MyRanking(CMD_G_WorldBossUserInfo myRanking)
    {
        m_ArtRanking.gameObject.SetActive(true);
        m_ArtRanking.SetValue(myRanking.iRanking, ArtDigits.EAlign.Middle);
        m_lbMyHurtValue.text = BossRankingInfo.HurtTxt(myRanking.iHurtValue);
        m_lbMyHurtPercent.text = (myRanking.fHurtPercent * 100).ToString("0.00") + "%";
        m_lbTips.text = UILabelEx.Get("我的排名：");
    }

    // 按照伤害排序排名
    struct UserHurt
    {
        public uint dwUser;
        public int iHurt;
    }

    void RankList()
    {
        // Copies user and damage into pairs so that sorting keeps each user with their own damage.
        UserHurt[] hurts = new UserHurt[MaxHurtSlots];
        for (int i = 0; i < hurts.Length; i++)
        {
            hurts[i].dwUser = m_FTTimeBossInfo.dwUserID[i];
            hurts[i].iHurt = m_FTTimeBossInfo.iHurt[i];
        }

        // Swap sort into descending damage order; for example damages 5, 9, 0 become 9, 5, 0.
        for (int i = 0; i < MaxHurtSlots; i++)
        {
            for (int j = i+1; j < MaxHurtSlots; j++)
            {
                if (hurts[i].iHurt < hurts[j].iHurt)
                {
                    UserHurt temp = hurts[i];
                    hurts[i] = hurts[j];
                    hurts[j] = temp;
                }
            }
        }

        for (int i = 0; i < MaxHurtSlots; i++)
        {
            // Empty slots have user 0 and are skipped, but they still take a position in the
            // sorted array, and each rank is that position plus one.
            if (hurts[i].dwUser == 0)
                continue;

            CMD_G_WorldBossUserInfo rr = RandData(hurts[i].dwUser, hurts[i].iHurt, i + 1);
            // When the local player is in the list, their row also fills the personal ranking
            // panel.
            if (hurts[i].dwUser == PlayerInfo.m_dwGameID)
            {
                MyRanking(rr);
            }
            // A per-iteration copy, because the callback would otherwise capture the shared loop
            // variable.
            int rank = i;
            WorldBossRankingList.Create(m_goRankList, rr, (go) =>
            {
                go.name = rr.iRanking.ToString();
                // Each row's y offset is -45 * (rank - 1); rank 2 is placed at -45.
                go.transform.localPosition = new Vector3(0, -45 * (rank-1), 0);
            }, false);
        }
    }

    CMD_G_WorldBossUserInfo RandData(uint userID, int iHurt, int iRank)
    {
        CMD_G_WorldBossUserInfo rr;
        rr = new CMD_G_WorldBossUserInfo();
        // Looks up the clan member by user id to get the nickname, which is stored as UTF-8 bytes.
        CMD_G_FightTeamMember member = ClanData.MyData.GetData<CMD_G_FightTeamMember>((int)ClanData.Category.FTMember, (long)userID);
        rr.cNickName = System.Text.Encoding.UTF8.GetBytes(member.cNickName);
        rr.dwUserID = userID;
        // Damage divided by the boss's max HP: 2500 out of 10000 gives 0.25, which MyRanking shows
        // as "25.00%".
        rr.fHurtPercent = ((float)iHurt / (float)m_FTTimeBossInfo.iBossMaxHP);
        rr.iHurtValue = iHurt;
        rr.iRanking = iRank;

        return rr;
    }

    // 加成属性
    string AddAttr()
    {
        string addAttr = string.Empty;
        G_SummonAttr ssumon1 = new G_SummonAttr();
        CMD_G_FTTimeBossFightInfo info = m_FTTimeBossInfo;
        // Selects the summon attribute row by member count. Both lookups signal success with a
        // result above zero, and on failure the text falls back to the default.
        if (FightTeamStructs.G_GetSummonAttr(info.iMemberCount, (int)FightTeamUpgrade.TimeBoss, ref ssumon1) > 0)
        {
            G_AttributesReward attr = new G_AttributesReward();
            if (ScriptInfo.G_GetAttributesReward(ssumon1.iAttrID, ref attr) > 0)
            {
                // Checks four attribute slots and skips any with type 0 or a type missing from the
                // name table. The first and third entries end with spaces and the second with a
                // newline, so the text shows two entries per line.
                if (attr.iResType1 != 0 && GWord.dictAttrType.ContainsKey(attr.iResType1))
                    addAttr += GWord.dictAttrType[attr.iResType1] + "+" + GetAttr(attr.fResNum1) + "    ";
                if (attr.iResType2 != 0 && GWord.dictAttrType.ContainsKey(attr.iResType2))
                    addAttr += GWord.dictAttrType[attr.iResType2] + "+" + GetAttr(attr.fResNum2) + "\n";
                if (attr.iResType3 != 0 && GWord.dictAttrType.ContainsKey(attr.iResType3))
                    addAttr += GWord.dictAttrType[attr.iResType3] + "+" + GetAttr(attr.fResNum3) + "    ";
                if (attr.iResType4 != 0 && GWord.dictAttrType.ContainsKey(attr.iResType4))
                    addAttr += GWord.dictAttrType[attr.iResType4] + "+" + GetAttr(attr.fResNum4);
            }
        }

        if (string.IsNullOrEmpty(addAttr))
        {
            addAttr = "无";
        }

        return addAttr;
    }

    string GetAttr(float v)
    {
        // Values above 1 are shown as flat numbers and others as percentages: 50 gives "50", 0.05
        // gives "5%", and exactly 1 gives "100%".
        if (v > 1)
            return v.ToString();
        else
            return (v * 100).ToString() + "%";
    }

    void OnButtonPrefabWindow(GameObject go)
    {
        // Builds the window name by stripping the "Button - " prefix, so "Button - Shop" opens
        // "WndShop". After creation it records this window as lastWindow.
        MasterWnd.Create("Wnd" + go.name.Remove(0, "Button - ".Length), null, (goPrefab) => { MasterWnd.lastWindow = "WndClanTimeBossBattle"; });
    }

    void ButtonBattle()
    {
        // Ignores a request made within two seconds of the last one that was sent.
        if ((Time.time - mClickDeltaTime) <= 2)
        {
            // 两次操作时间小于2秒直接返回
            return;
        }

        // The timestamp is updated only when a request actually goes out.
        mClickDeltaTime = Time.time;
        CMD_G_FTTimeBossFight tmp = new CMD_G_FTTimeBossFight()
        {
            dwUserID = PlayerInfo.m_dwGameID,
        };
        ClanEventSender.Sender.SendClanMessage(tmp, CMD_GAME.SUB_G_FIGHTTEAM_TIMEBOSS_FIGHT);
    }

    void OnCheckBattle()
    {
        CMD_G_CooldownData cdData = PlayerData.MyData.GetData<CMD_G_CooldownData>((int)PlayerData.Category.Cooldown, (long)CMD_SO.CD_TimeBossUser);
        long leftTime = cdData.leftTime - GlobalMethod.CalcTotalSeconds(System.DateTime.Now);
        if (leftTime > 0)
        {
            G_FightTeamUpgrade upgrade = FightTeamStructs.GetFightTeamUpgrade((int)m_FTTimeBossInfo.iBossID, (int)FightTeamUpgrade.TimeBoss);
            // The cost doubles with each fight: with iFightNum 3 and an expense of 10, the cost is
            // 2^3 * 10 = 80. Confirming calls ButtonBattle, so the two-second throttle still
            // applies.
            MessageBox.Show(MessageBox.MB.F_CONFIRM, UILabelEx.Format("是否消耗{0}点体力，复活出击？",
                Math.Pow(2, m_FTTimeBossInfo.iFightNum) * Math.Abs(upgrade.iBossFightExpend)),
                ButtonBattle, null);
        }
        else
            this.ButtonBattle();
    }
}
