/*
 * Five 4-byte fields, 20 bytes; dwUserID is fourth, at offset 12, not first.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EnterScene
{
    public int iWorldSceneID;
    public int iSceneID;
    public int iDifficulty;
    public uint dwUserID;
    public int iDiamon;
}
