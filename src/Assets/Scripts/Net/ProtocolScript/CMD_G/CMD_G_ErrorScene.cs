/*
 * The byte at offset 4 is followed by three padding bytes, so iDiamod sits at 8 and the total is
 * 16.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ErrorScene
{
    public uint dwUserID;
    public byte cbErrorScene;
    public int iDiamod;
    public int iTaskID;
}
