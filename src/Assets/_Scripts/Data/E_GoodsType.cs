/// <summary>
/// 物品类别(LackRes.iType)
/// </summary>
public enum E_GoodsType
{
    /// <summary>
    /// Values follow GuideLack.ELackType, so they compare directly with LackRes.iType.
    /// </summary>
    good_res = GuideLack.ELackType.ELT_RES,     //资源
    good_item = GuideLack.ELackType.ELT_ITEM,   //道具
}
