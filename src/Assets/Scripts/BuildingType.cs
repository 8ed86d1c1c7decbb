/// 建筑类型(G_BuildingType.iID)
public enum BuildingType
{
    BUILDING_WORKSHOP = 8,          // 铁匠铺
    BUILDING_BUSINESSHALL = 9,      // 集市
}
