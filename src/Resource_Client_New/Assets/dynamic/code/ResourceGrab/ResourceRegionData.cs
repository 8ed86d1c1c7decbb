/*
 * Caches one G_ResourceArea config per area ID. The config is loaded through ScriptInfo the first
 * time GetRegion asks for that ID and is reused afterwards. IsAllOpen checks the master's grade
 * against the area's level range.
 */
using UnityEngine;

/// <summary>
/// 资源争夺区域(G_ResourceArea)
/// </summary>
public class ResourceRegionData
{
    /// <summary>
    /// GetRegion fills this lazily, and the shown code never removes entries.
    /// </summary>
    private static XMap<int, ResourceRegionData> m_regions = new XMap<int, ResourceRegionData>();

    private G_ResourceArea m_area;

    private ResourceRegionData(int iAreaID)
    {
        m_area = new G_ResourceArea();
        ScriptInfo.G_GetResourceArea(iAreaID, ref m_area);
    }

    public static ResourceRegionData GetRegion(int iAreaID)
    {
        ResourceRegionData data;
        if (!m_regions.TryGetValue(iAreaID, out data))
        {
            data = new ResourceRegionData(iAreaID);
            m_regions.Add(iAreaID, data);
        }
        return data;
    }

    public G_ResourceArea GetAreaData()
    {
        return m_area;
    }

    /// <summary>
    /// 区域对我开放：我的等级在区域的等级范围内
    /// </summary>
    public bool IsAllOpen()
    {
        int iGrade = PlayerData.MyData.GetData<CMD_G_MasterData>((int)MASTER_DATA.MASTER).iGrade;
        // Both bounds are inclusive, so grade 30 with a range of 20 to 30 counts as open.
        return iGrade >= m_area.iLevel && iGrade <= m_area.iMaxLevel;
    }
}
