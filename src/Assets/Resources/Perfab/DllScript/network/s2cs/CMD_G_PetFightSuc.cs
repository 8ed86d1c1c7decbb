using System.Runtime.InteropServices;

/// <summary>
/// A single byte, so the struct is 1 byte with no padding.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PetFightSuc
{
    // BYTE->byte
    public byte bFight;// 是否出战,1 出战, 0不出战
}
