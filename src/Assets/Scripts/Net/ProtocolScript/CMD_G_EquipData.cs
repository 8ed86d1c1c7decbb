/*
 * Three 4-byte fields, six inline Gem ints, then two inline CMD_G_Forge entries; each array should
 * be allocated at its exact length.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EquipData
{
    public uint key;
    public int iLevel;
    public int nSlot;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public int[] Gem;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public CMD_G_Forge[] Forge;
}
