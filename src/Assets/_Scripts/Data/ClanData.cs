/*
 * Holds clan data in ClientData's numbered tables. MyData is the player's own clan, and GlobalData
 * keeps the search, recruit and invitation lists. GetInstance hands out other clans' data from a
 * cache, where entries last 600 seconds of Time.time and are replaced on the first lookup after
 * that. CleanAll resets all of the static state together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战队数据：MyData 为自己所在的战队，GetInstance 取(缓存)其他战队，GlobalData 存战队列表等
/// </summary>
public class ClanData : ClientData
{
    public static ClanData MyData;
    public static ClanData GlobalData = NewGlobalData();

    /// <summary>
    /// Cache keyed by clan ID. Only constructors called with bCache set and a non-zero ID add to
    /// it, and a later one for the same ID overwrites the earlier entry.
    /// </summary>
    static Dictionary<uint, ClanData> sInstances = new Dictionary<uint, ClanData>();

    public static float m_TimeBossSystem;   //收到限时BOSS信息时的 Time.time
    public static bool m_bTimeBoss;         //当前查看的是限时BOSS

    /// 建战队冷却在 PlayerData.SDIC.CD 中的ID
    public const int CDID = (int)ENUM_CD_ID.CD_FT_CREATE;

    public static class SDIC
    {
        // 战队自己的数据
        public const int INFO = 2;          //CMD_G_FightTeamBase
        public const int ALERT = 11;        //战队提醒: 召唤中的遗迹BOSS CMD_G_FightTeamHelpSummonInfo
        public const int PLAYERS = 4;       //可邀请的玩家 CMD_G_PlayerData
        public const int REQUEST = 9;       //申请加入的成员 CMD_G_FightTeamMember
        public const int MEMBERS = 6;       //成员 CMD_G_FightTeamMember
        public const int RESOURCES = 12;    //遗迹BOSS奖励的资源 类型->数量
        public const int EVENT = 8;         //战队日志
        public const int REWARDITEMS = 13;  //遗迹宝箱 宝箱序号->FightTeamSummonItem
        public const int TIMEBOSSHELP = 14; //限时BOSS CMD_G_FightTeamHelpSummonInfo
        public const int TIMEBOSSFIGHT = 15;//限时BOSS战斗信息 CMD_G_FTTimeBossFightInfo
        public const int TIMEBOSSITEM = 16; //限时BOSS宝箱
        // GlobalData
        public const int FT_SEARCH = 3;     //战队列表/搜索结果 CMD_G_FightTeamInfo
        /// <summary>
        /// Keys are per object: own-clan keys and GlobalData keys overlap (PLAYERS and FT_RECRUIT
        /// are both 4), so they stay apart only because they live on different ClanData objects.
        /// </summary>
        public const int FT_RECRUIT = 4;    //招募中的战队 CMD_G_FightTeamRecruit
        public const int FT_INVITTEBE = 5;  //邀请我的战队
    }

    public enum Group
    {
        base_info = SDIC.INFO,
        member = SDIC.MEMBERS,
    }

    public enum Category
    {
        LocationForApprove = SDIC.REQUEST,
        FTMember = SDIC.MEMBERS,
        HelpSummonInfo = SDIC.TIMEBOSSHELP,
        TimeBossFightInfo = SDIC.TIMEBOSSFIGHT,
    }

    uint mClanID;
    float mExpire;      //缓存到期时间(Time.time)，0 为不过期

    public uint ClanID { get { return mClanID; } }

    public ClanData(uint dwFTID, bool bCache) : this(dwFTID, bCache, 0f) { }

    public ClanData(uint dwFTID, bool bCache, float fKeepTime)
    {
        mClanID = dwFTID;
        // For example, data created at Time.time 30 with fKeepTime 600 expires after 630. A keep
        // time of zero or less never expires.
        mExpire = fKeepTime > 0f ? Time.time + fKeepTime : 0f;
        if (bCache && dwFTID != 0) sInstances[dwFTID] = this;
    }

    public bool Expired
    {
        get { return mExpire > 0f && Time.time > mExpire; }
    }

    public static ClanData GetInstance(uint dwFTID)
    {
        // The player's own clan is returned ahead of the cache. A miss or an expired entry builds
        // a fresh, empty object that registers itself in the cache for 600 seconds.
        if (MyData != null && MyData.mClanID == dwFTID) return MyData;
        ClanData data;
        if (!sInstances.TryGetValue(dwFTID, out data) || data.Expired)
            data = new ClanData(dwFTID, true, 600f);
        return data;
    }

    /// 类别的表; 还没有时建一张空表(战队窗口和消息处理都直接用它)
    public new XMap<long, ValueType> GetDict(int type)
    {
        XMap<long, ValueType> dict = base.GetDict(type);
        if (dict == null)
        {
            dict = new XMap<long, ValueType>();
            // Storing the new table lets later lookups of the same type return it instead of
            // building another.
            this[type] = dict;
        }
        return dict;
    }

    public bool IsClanLeader(uint dwUserID)
    {
        object info = this[SDIC.INFO];
        return info is CMD_G_FightTeamBase && ((CMD_G_FightTeamBase)info).dwBossUID == dwUserID;
    }

    /// 战队列表、招募、邀请的表一开始就有(空的)
    static ClanData NewGlobalData()
    {
        ClanData data = new ClanData(0, false);
        data[SDIC.FT_SEARCH] = new XMap<long, ValueType>();
        data[SDIC.FT_RECRUIT] = new XMap<long, ValueType>();
        data[SDIC.FT_INVITTEBE] = new XMap<long, ValueType>();
        return data;
    }

    public static void CleanAll()
    {
        if (MyData != null) MyData.Clean();
        MyData = null;
        GlobalData = NewGlobalData();
        sInstances.Clear();
        m_bTimeBoss = false;
    }
}
