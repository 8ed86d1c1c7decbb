/*
 * dwUserID and iIndex, followed by an inline CMD_G_NormalReward named resReward.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EnchantReward_Suc
{
    public uint dwUserID;
    public int iIndex;
    public CMD_G_NormalReward resReward;
}
