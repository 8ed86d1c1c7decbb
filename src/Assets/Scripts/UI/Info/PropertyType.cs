/// <summary>
/// 资源ID(G_Resource.iID)中的战队资源
/// </summary>
public enum PropertyType
{
    CONTRIBUTION = 43,  //贡献
    CLANRESOURCE = 44,  //战队资源
    ITEMRESOURCE = 45,  //战队道具资源
}
