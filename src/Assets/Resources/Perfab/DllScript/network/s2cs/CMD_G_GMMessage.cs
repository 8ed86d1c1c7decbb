/*
 * An unsigned message ID followed by a 256-character inline text buffer.
 */
using System.Runtime.InteropServices;

/// <summary>
/// GM消息
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_GMMessage
{
    public uint iMesID;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
    public string cGMMes;
}
