/*
 * Only a user ID, 4 bytes.
 */
using System.Runtime.InteropServices;
//打开笔记
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_OpenPVPFightingRecord
{
    public uint dwUserID;
};
