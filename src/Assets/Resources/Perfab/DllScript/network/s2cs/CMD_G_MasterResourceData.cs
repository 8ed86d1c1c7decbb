/*
 * Eight ints of resource totals, 32 bytes, with no user ID field.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MasterResourceData
{
    public int iGradeXp;
    public int iRank;
    public int iRankXp;
    public int iGold;
    public int iDiamond;
    public int iFood;
    public int iTalentNum;
    public int iStamina;
}
