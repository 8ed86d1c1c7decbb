/// 资源类型
public enum ENUM_ResourceType
{
    RESOURCE_TYPE_GOLD = 1,
    RESOURCE_TYPE_FOOD = 2,
    RESOURCE_TYPE_DIAMOND = 3,
}
