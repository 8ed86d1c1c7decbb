/// <summary>
/// No StructLayout. Nine 4-byte fields make 36 bytes, with type and count interleaved for each
/// slot.
/// </summary>
public struct CMD_G_NormalReward
{
    public uint dwUserID;
    public int iResType0; //奖励内容
     public int iResNum0; //奖励数量
     public int iResType1; //奖励内容
     public int iResNum1; //奖励数量
     public int iResType2; //奖励内容
     public int iResNum2; //奖励数量
     public int iResType3; //奖励内容
     public int iResNum3; //奖励数量
};
