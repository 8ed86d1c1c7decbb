/// 铁匠铺的道具筛选类型(G_ItemBase.iTID)
public enum G_ItemType
{
    ItemEquip = 4,  //装备
    ItemGem = 5,    //宝石
}
