/*
 * User ID and key, then two embedded CMD_G_Forge entries and a confirm flag.
 */
using System.Runtime.InteropServices;
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ForgeEquipSuc
{
    public uint dwUserID;
    public uint key;
    /// <summary>
    /// Each CMD_G_Forge is 8 bytes, so this array spans offsets 8 to 23 and confirmFlag starts at
    /// 24; it must hold exactly two elements when marshaled.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public CMD_G_Forge[] Forge;
    public ENUM_ForgeEquipConfirm confirmFlag;
}
