/// 资源类型(与 E_PropItemType、CRes 的资源 ID 相同)
public enum ENUM_ResourceType
{
    RESOURCE_TYPE_GOLD = 1,
    RESOURCE_TYPE_DIAMOND = 2,
    RESOURCE_TYPE_FOOD = 4,
}
