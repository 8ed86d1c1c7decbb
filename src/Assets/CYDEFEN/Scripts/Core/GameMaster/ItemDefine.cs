/// 道具常量
public static class ItemDefine
{
    public const int ITEM_TYPE_PUNCH = 4;   //可打孔镶嵌宝石的道具类型(装备)
}
