using System.Runtime.InteropServices;

/// <summary>
/// Seven 4-byte fields, 28 bytes, in declaration order.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EnchantSuc
{
    public uint dwUserID;
    public int iBID;
    public int iIDX;
    public int iGrade;

    /// <summary>
    /// iGold, iDiamond and iTalentNum follow iGrade at offsets 16, 20 and 24.
    /// </summary>
    public int iGold;
    public int iDiamond;
    public int iTalentNum;
}
