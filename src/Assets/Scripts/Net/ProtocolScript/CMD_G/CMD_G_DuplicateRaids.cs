/*
 * Identifies a dungeon by world, scene and difficulty, together with the user and the sweep count.
 */
using System.Runtime.InteropServices;

/// 副本扫荡
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_DuplicateRaids
{
    public uint dwUserID;
    public int iWorldID;
    public int iSceneID;
    public int iDifficulty;
    ///扫荡次数
    public int iRaidsCount;
}
