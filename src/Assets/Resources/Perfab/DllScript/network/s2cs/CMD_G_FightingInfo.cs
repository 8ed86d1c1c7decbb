/*
 * Holds int iLen, int iWiner and a one-byte bCompression; the struct is padded from 9 to 12 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightingInfo
{
    public int iLen;
    public int iWiner;
    /// BYTE->byte
    public byte bCompression;
}
