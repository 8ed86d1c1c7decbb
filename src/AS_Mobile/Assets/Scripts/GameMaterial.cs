/// 基础资源ID
public enum GameMaterial
{
    gmPOTENTIAL = 6,    //潜能(天赋点)
}
