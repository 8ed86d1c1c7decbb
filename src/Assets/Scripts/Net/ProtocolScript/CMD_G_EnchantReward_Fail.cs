/*
 * dwUserID, iIndex, then an ENUM_EnchantRewardFail code, laid out sequentially.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EnchantReward_Fail
{
    public uint dwUserID;
    public int iIndex;
    public ENUM_EnchantRewardFail enFail;
}
