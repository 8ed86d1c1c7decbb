/*
 * User ID, world scene ID and scene ID, 12 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_OpenMark
{
    public uint dwUserID;
    public int iWorldSceneID;
    public int iSceneID;
};
