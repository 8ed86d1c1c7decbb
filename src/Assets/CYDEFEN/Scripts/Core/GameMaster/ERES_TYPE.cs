/// 战队相关的资源ID(接着资源ID编号)
public enum ERES_TYPE
{
    CONTRIBUTION = 43,      //战队个人贡献
    CLAN_RESOURCE = 44,     //战队资源
    CLAN_ITEM = 45,         //战队道具(战魂)
}
