//领取悬赏
public struct CMD_G_GetSeekedPresent
{
    /// <summary>
    /// There are no attributes, but a lone uint lays out identically either way.
    /// </summary>
    public uint dwUserID; //用户id

}
