/// 背包中的物品分类: 道具类型(G_ItemBase.iTID), EQUIPPED 是身上装备所在的数据类别
public enum BackPackType
{
    EQUIPPED = 3,       //身上的装备(MASTER_DATA.ITEM, 位置 1~100)
    EQUIPMENT = 4,      //装备
    ELEMENTARIUM = 9,   //纹章
    RUBBLE = 10,        //微粒
    DOWRY = 19,         //宠物装备(ItemDefine.ITEM_TYPE_EQUIPMENT_PET)
}
