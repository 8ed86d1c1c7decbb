/// <summary>
/// 缺少的资源的类型(LackRes.iType): 金币、钻石这些资源按 GuideLack.ELackType.ELT_RES 算
/// </summary>
public enum enLackResType
{
    LackResType_Item = 0,       // 资源(GuideLack.ELackType.ELT_RES)
}
