/*
 * User ID, then both equipment entries as key-and-level pairs, source first and destination
 * second, 20 bytes.
 */
using System.Runtime.InteropServices;
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_InheritEquipSuc
{
    public uint dwUserID;

    public uint keySrc;     ///  用来传承的装备键值
    public int iLvSrc;      ///  用来传承的装备等级
    public uint keyDst;     ///  承载传承的装备的键值
    public int iLvDst;      ///  承载传承的装备的等级
}
