/// <summary>
/// 物品类别(LackRes.iType)
/// </summary>
public enum E_GoodsType
{
    good_res = 0,   //资源
    good_item = 1,  //道具
}
