/// <summary>
/// 网络结构用的常量
/// </summary>
public static class NeConstDefine
{
    public const int MAX_NAME_LENGTH = 32;    //名称长度
}
