/*
 * Lazily caches one G_ResourceScene config per scene ID, loaded through ScriptInfo on first
 * request. GetRegionData follows the scene's iAreaID into the ResourceRegionData cache, which is
 * how resource spots reach their area config.
 */
using UnityEngine;

/// <summary>
/// 资源争夺场景(G_ResourceScene)
/// </summary>
public class ResourceScenceData
{
    private static XMap<int, ResourceScenceData> m_scences = new XMap<int, ResourceScenceData>();

    private G_ResourceScene m_scence;

    private ResourceScenceData(int iScenceID)
    {
        m_scence = new G_ResourceScene();
        ScriptInfo.G_GetResourceScene(iScenceID, ref m_scence);
    }

    public static ResourceScenceData GetScence(int iScenceID)
    {
        ResourceScenceData data;
        if (!m_scences.TryGetValue(iScenceID, out data))
        {
            data = new ResourceScenceData(iScenceID);
            m_scences.Add(iScenceID, data);
        }
        return data;
    }

    /// <summary>
    /// 场景所在的区域
    /// </summary>
    public ResourceRegionData GetRegionData()
    {
        // The region is looked up on each call, so it is created the first time it is needed.
        return ResourceRegionData.GetRegion(m_scence.iAreaID);
    }
}
