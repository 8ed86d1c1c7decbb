/*
 * User ID, then source and destination bag indices, 12 bytes; swapping the two index fields would
 * swap their meaning on the wire.
 */
using System.Runtime.InteropServices;
//装备传承
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_InheritEquip
{
    public uint dwUserID;

    public int idxSrc;      ///  用来传承的装备在背包中位置    
    public int idxDst;      ///  承载传承的装备在背包中位置    
}
