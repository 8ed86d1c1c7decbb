/*
 * Scene ID, user ID and reward ID in a 12-byte sequential layout.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_GetReward // 获取奖励
{
    public int iWorldSceneID;
    public uint dwUserID;
    public int iRewardID;       // 奖励品ID
};
