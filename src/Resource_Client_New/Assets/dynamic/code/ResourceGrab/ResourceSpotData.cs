/*
 * Keeps one client-side record per resource spot, keyed by MakeKey over the scene and spot IDs, so
 * GetSpot, UpdateSpot and GetMySpot all share the static m_allSpots table. A spot starts from its
 * config, and server messages then overwrite parts of its CMD_G_ResSpotInfo. Countdowns are stored
 * as the server's remaining seconds plus the local Time.time of receipt, and each Get...LeftTime
 * call subtracts the time elapsed since then. Output, name, icon and costs come from the quality
 * config and from the area config reached through ResourceScenceData and ResourceRegionData.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 资源点数据：服务器下发的资源点信息(CMD_G_ResSpotInfo)及其配置(G_ResourceSpot、G_ResourceQuality)
/// </summary>
public class ResourceSpotData
{
    /// <summary>
    /// 所有已知的资源点：GetKey() -> 资源点
    /// </summary>
    private static XMap<long, ResourceSpotData> m_allSpots = new XMap<long, ResourceSpotData>();

    private CMD_G_ResSpotInfo m_spotInfo;
    /// <summary>
    /// 收到资源点信息时的 Time.time，用于倒计时
    /// </summary>
    private float m_fRecvTime;
    /// <summary>
    /// 资源点活动(爆发)中
    /// </summary>
    private bool m_bActive = false;

    /// <summary>
    /// Loaded once in the constructor from the spot's configured quality. It supplies the name,
    /// icon, effect type, interval and output amounts.
    /// </summary>
    private G_ResourceQuality m_quality;

    /// <summary>
    /// Builds a record for a spot the server has not described yet. The quality is resolved here,
    /// through G_GetResourceSpot and then G_GetResourceQuality, and later messages do not reload
    /// it.
    /// </summary>
    private ResourceSpotData(int iScenceID, int iSpotID)
    {
        m_spotInfo = new CMD_G_ResSpotInfo(iScenceID, iSpotID);
        m_fRecvTime = Time.time;

        G_ResourceSpot spot = new G_ResourceSpot();
        ScriptInfo.G_GetResourceSpot(iScenceID, iSpotID, ref spot);
        m_quality = new G_ResourceQuality();
        ScriptInfo.G_GetResourceQuality(spot.iQuality, ref m_quality);
    }

    #region 资源点表
    public static long MakeKey(int iScenceID, int iSpotID)
    {
        return GlobalMethod.CombineInt32(iScenceID, iSpotID);
    }

    /// <summary>
    /// 取资源点，没有则按配置新建一个(野怪占领)
    /// </summary>
    public static ResourceSpotData GetSpot(int iScenceID, int iSpotID)
    {
        long key = MakeKey(iScenceID, iSpotID);
        ResourceSpotData data;
        // An unknown pair gets a new record that stays in the table, so later messages for the
        // same spot update this same object.
        if (!m_allSpots.TryGetValue(key, out data))
        {
            data = new ResourceSpotData(iScenceID, iSpotID);
            m_allSpots.Add(key, data);
        }
        return data;
    }

    /// <summary>
    /// 服务器下发的资源点信息
    /// </summary>
    public static ResourceSpotData UpdateSpot(CMD_G_ResSpotInfo spotInfo)
    {
        ResourceSpotData data = GetSpot(spotInfo.iScenceID, spotInfo.iSpotID);
        // Replaces the whole info and restarts the countdown base, because the received left times
        // are measured from the moment of receipt.
        data.m_spotInfo = spotInfo;
        data.m_fRecvTime = Time.time;
        return data;
    }

    /// <summary>
    /// 我方战队占领的资源点
    /// </summary>
    public static List<ResourceSpotData> GetMySpot()
    {
        // Builds a new list on each call by scanning every cached spot, so only spots the client
        // has already seen can be returned.
        List<ResourceSpotData> spots = new List<ResourceSpotData>();
        foreach (ResourceSpotData data in m_allSpots.Values)
        {
            if (data.IsMine())
            {
                spots.Add(data);
            }
        }
        return spots;
    }

    #endregion 资源点表

    #region 服务器数据
    public CMD_G_ResSpotInfo GetSpotInfo()
    {
        return m_spotInfo;
    }

    public long GetKey()
    {
        return MakeKey(m_spotInfo.iScenceID, m_spotInfo.iSpotID);
    }

    public int GetID()
    {
        return m_spotInfo.iSpotID;
    }

    public ENUM_RES_SPOT_STATUS GetStatus()
    {
        return m_spotInfo.iStatuts;
    }

    /// <summary>
    /// 占领的战队，野怪占领时为 null
    /// </summary>
    public void SetTeam(ResFightTeamInfo teamInfo)
    {
        m_spotInfo.teamInfo = teamInfo;
        // Team ID 0 means monsters hold the spot. In that case the defenders become an empty array
        // of SPOT_GUARD_MEMBER slots, the sign is cleared, the status is set to idle and output
        // drops to 0. A real team keeps the existing values.
        if (0 == teamInfo.dwTeamID)
        {
            m_spotInfo.dependPlayers = new ResFightTeamMemInfo[InfoDefine.SPOT_GUARD_MEMBER];
            m_spotInfo.cVictorySign = string.Empty;
            m_spotInfo.iStatuts = ENUM_RES_SPOT_STATUS.SPOT_IDLE;
            m_spotInfo.iOutput = 0;
        }
    }

    /// <summary>
    /// 生产状态变化
    /// </summary>
    public void SetProduct(CMD_G_ResSpotProduct product)
    {
        m_spotInfo.iStatuts = product.iStatuts;
        m_spotInfo.iResType = product.iResType;
        m_spotInfo.iResID = product.iResID;
        m_spotInfo.iOutput = product.iOutput;
        m_spotInfo.iLeftProductTime = product.iLeftProductTime;
        // The new left production time counts from now. This same receive time is also the base
        // for the protect and occupy countdowns.
        m_fRecvTime = Time.time;
    }

    /// <summary>
    /// 防守者和胜利宣言变化
    /// </summary>
    public void SetDepend(ResFightTeamMemInfo[] dependPlayers, string cVictorySign)
    {
        m_spotInfo.dependPlayers = dependPlayers;
        m_spotInfo.cVictorySign = cVictorySign;
    }

    /// <summary>
    /// 收获后当前产出清零
    /// </summary>
    public void SetHarvested(ENUM_RES_SPOT_STATUS eStatus)
    {
        m_spotInfo.iStatuts = eStatus;
        // The caller supplies the status. Output drops to 0, so GetResCountCur and GetProductValue
        // report nothing left to collect.
        m_spotInfo.iOutput = 0;
    }

    public void SetActive(bool bActive)
    {
        m_bActive = bActive;
    }

    public string GetTeamName()
    {
        return m_spotInfo.teamInfo.cName;
    }

    public string GetVectorySign()
    {
        return m_spotInfo.cVictorySign;
    }

    public ResFightTeamMemInfo[] GetDependMem()
    {
        return m_spotInfo.dependPlayers;
    }

    /// <summary>
    /// 当前可收取的产出
    /// </summary>
    public int GetResCountCur()
    {
        return m_spotInfo.iOutput;
    }

    /// <summary>
    /// 产满时的产出：当前产出加上剩余时间内的产出
    /// </summary>
    public int GetResCountTotal()
    {
        int iLeft = GetProductLeftTime();
        int iInterval = GetQuality().iInterval;
        // With no time left (0 means full, negative means unlimited) or no positive interval, only
        // the current output is reported.
        if (iLeft <= 0 || iInterval <= 0)
        {
            return m_spotInfo.iOutput;
        }
        // Each started interval yields one batch, rounded up. For example, output 50 with 25 s
        // left, interval 10 and batch size 3 gives 50 + 3 * 3 = 59.
        return m_spotInfo.iOutput + GetProductCount() * ((iLeft + iInterval - 1) / iInterval);
    }

    private int LeftTime(int iLeft)
    {
        // Non-positive values such as -1 pass through unchanged, so callers can still tell
        // "unlimited" apart from "done".
        if (iLeft <= 0)
        {
            return iLeft;
        }
        // Elapsed seconds are truncated and the result is floored at 0. For example, 60 s received
        // 15.7 s ago gives 60 - 15 = 45.
        int iNow = iLeft - (int)(Time.time - m_fRecvTime);
        return iNow > 0 ? iNow : 0;
    }

    /// <summary>
    /// 生产剩余时间(秒)，-1 为无限制，0 为已产满
    /// </summary>
    public int GetProductLeftTime()
    {
        return LeftTime(m_spotInfo.iLeftProductTime);
    }

    public int GetProtectLeftTime()
    {
        return LeftTime(m_spotInfo.iLeftProtectTime);
    }

    public int GetOccupyLeftTime()
    {
        return LeftTime(m_spotInfo.iLeftOccupyTime);
    }
    #endregion 服务器数据

    #region 配置
    public G_ResourceQuality GetQuality()
    {
        return m_quality;
    }

    public ResourceScenceData GetScenceData()
    {
        return ResourceScenceData.GetScence(m_spotInfo.iScenceID);
    }

    public G_ResourceArea GetAreaData()
    {
        // Walks from scene to region to area, creating any missing cache entries along the way.
        return GetScenceData().GetRegionData().GetAreaData();
    }

    public string GetSpotName()
    {
        return ChatInput.BytesToString(m_quality.cName);
    }

    public string GetIconName()
    {
        // The icon name is the prefix plus the quality number; quality 3 gives icon_spot3.
        return "icon_spot" + m_quality.iQuality;
    }

    /// <summary>
    /// 爆发特效的类型
    /// </summary>
    public int GetEffectType()
    {
        return m_quality.iQuality;
    }

    /// <summary>
    /// 出产的资源，iCount 为当前产出
    /// </summary>
    public G_NomalValue GetProductValue()
    {
        G_NomalValue nValue = new G_NomalValue();
        // A resource ID sent by the server takes priority. Otherwise the type is 1 and the ID is
        // the quality's normal or active resource type, chosen by IsNomal.
        if (0 != m_spotInfo.iResID)
        {
            nValue.iType = m_spotInfo.iResType;
            nValue.iID = m_spotInfo.iResID;
        }
        else
        {
            nValue.iType = 1;
            nValue.iID = IsNomal() ? m_quality.iResType : m_quality.iActiveResType;
        }
        nValue.iCount = m_spotInfo.iOutput;
        return nValue;
    }

    /// <summary>
    /// 每个出产周期(GetQuality().iInterval 秒)的产量
    /// </summary>
    public int GetProductCount()
    {
        // Chooses between the normal and active base amounts using the flag set through SetActive.
        return IsNomal() ? m_quality.iBaseNum : m_quality.iActiveBaseNum;
    }

    /// <summary>
    /// 占领消耗的战队食物(负数)
    /// </summary>
    public int GetFoodCost()
    {
        return GetAreaData().iExpend;
    }

    /// <summary>
    /// 活动中强攻的消耗(负数)
    /// </summary>
    public G_NomalValue GetFocusOccupyCost()
    {
        G_ResourceArea area = GetAreaData();
        G_NomalValue nValue = new G_NomalValue();
        nValue.iType = 1;
        // A nonzero iFocusOccupyACTV takes priority. The food amount, with a different item ID, is
        // used only when that value is 0.
        if (0 != area.iFocusOccupyACTV)
        {
            nValue.iID = 2;
            nValue.iCount = area.iFocusOccupyACTV;
        }
        else
        {
            nValue.iID = 4;
            nValue.iCount = area.iFocusOccupyACTVFood;
        }
        return nValue;
    }
    #endregion 配置

    #region 状态
    /// <summary>
    /// 无战队占领，由野怪驻守
    /// </summary>
    public bool IsMonster()
    {
        // Team ID 0 marks a monster-held spot, matching the reset done in SetTeam.
        return 0 == m_spotInfo.teamInfo.dwTeamID;
    }

    /// <summary>
    /// 我方战队占领
    /// </summary>
    public bool IsMine()
    {
        // Returns false when no clan data is loaded. Otherwise the local clan ID must equal the
        // occupying team ID.
        return !IsMonster() && null != ClanData.MyData && ClanData.MyData.ClanID == m_spotInfo.teamInfo.dwTeamID;
    }

    /// <summary>
    /// 非活动(爆发)状态
    /// </summary>
    public bool IsNomal()
    {
        return !m_bActive;
    }

    /// <summary>
    /// 我是战队队长
    /// </summary>
    public bool IsLeader()
    {
        // Checks the local user against the loaded clan, regardless of which team holds this spot.
        // CanSet combines this check with IsMine.
        return null != ClanData.MyData && ClanData.MyData.IsClanLeader(PlayerData.MyData.UserID);
    }

    /// <summary>
    /// 可以设置阵容、放弃：我方的资源点且我是队长
    /// </summary>
    public bool CanSet()
    {
        return IsMine() && IsLeader();
    }
    #endregion 状态
}
