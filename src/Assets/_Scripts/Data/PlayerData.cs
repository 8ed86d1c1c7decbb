/*
 * Player-scoped data stores. The most recently constructed instance created with bMine set becomes
 * MyData, GlobalData holds data not tied to one player, and static arrays cache ranking lists.
 * CleanAll resets all of this static state.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 玩家数据：MyData 为自己的数据，GlobalData 为不属于某个玩家的数据(商店、侦查、他人城镇...)
/// </summary>
public class PlayerData : ClientData
{
    public static PlayerData MyData;
    /// <summary>
    /// Passing false keeps the global store from replacing MyData.
    /// </summary>
    public static PlayerData GlobalData = new PlayerData(0, false);

    /// 常用类别
    public static class SDIC
    {
        /// <summary>
        /// Int copies of category numbers for use with the int indexers.
        /// </summary>
        public const int MASTER = (int)MASTER_DATA.MASTER;
        public const int CD = (int)MASTER_DATA.COOLDOWN;
        public const int SCIENCE_INFO = (int)MASTER_DATA.CLAN_STATUS;
        public const int FRIENDS = (int)MASTER_DATA.FRIENDS;
    }

    public const int ARMY = (int)MASTER_DATA.ARMY;

    public enum Category
    {
        Master = MASTER_DATA.MASTER,
        Cooldown = MASTER_DATA.COOLDOWN,
    }

    public enum MyDataType
    {
        Buff = MASTER_DATA.BUFF,
        SeekArray = MASTER_DATA.SEEK_ARRAY,
    }

    public enum GlobalDataType
    {
        SeekData = MASTER_DATA.C_SEEK_DATA,
        EnterOtherSuc = 36,
    }

    public enum EGlobalData
    {
        eWorldBoss = 37,
    }

    /// 排行榜缓存
    public static CMD_G_TopRanking[] arraryNameData;
    public static CMD_G_TopGrade[] arraryLevelData;
    public static CMD_G_TopFightingPower[] arraryPowerData;
    public static CMD_G_TopFightingTeam[] arraryTeamData;
    public static CMD_G_TopContinuousWin[] arraryChainData;
    public static CMD_G_TopFightingFlag[] arraryFlagData;
    public static CMD_G_TopPlunder[] arraryPlunderData;

    /// 额外的战斗属性加成
    public static List<MasterFightAdd> sExtraAttri = new List<MasterFightAdd>();

    uint mUserID;
    public uint UserID { get { return mUserID; } }

    public PlayerData(uint dwUserID) : this(dwUserID, true) { }

    public PlayerData(uint dwUserID, bool bMine)
    {
        mUserID = dwUserID;
        // Constructing with the one-argument form also registers the new instance as MyData,
        // replacing any previous one.
        if (bMine) MyData = this;
    }

    public static void CleanAll()
    {
        if (MyData != null) MyData.Clean();
        MyData = null;
        // A fresh instance replaces the old global store instead of clearing it, so code still
        // holding the old reference keeps its data.
        GlobalData = new PlayerData(0, false);
        arraryNameData = null; arraryLevelData = null; arraryPowerData = null; arraryTeamData = null;
        arraryChainData = null; arraryFlagData = null; arraryPlunderData = null;
        sExtraAttri.Clear();
    }
}
