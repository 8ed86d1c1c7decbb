/*
 * User ID, world scene, scene, mark and difficulty: five 4-byte fields totalling 20 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_LookFighting
{
    public uint dwUserID;
    public int iWorldSceneID;
    public int iSceneID;
    public int iMarkID;
    public int iDifficulty; // 游戏难度
}
