/// 学天赋的条件种类(LackRes.iType, 与 GuideLack.ELackType 同一套编号)
public enum ERES_IN_DATA
{
    BASEMATERIAL = 0,   //基础资源
    MASTERLV = 4,       //君主等级
    MASTERTALENT = 6,   //前置天赋
}
