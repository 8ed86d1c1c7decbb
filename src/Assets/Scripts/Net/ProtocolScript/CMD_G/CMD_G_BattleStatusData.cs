/*
 * Eight ints then seven floats in declared order, 60 bytes, with no user ID; reordering the fields
 * changes the marshaled layout.
 */
using System.Runtime.InteropServices;

/// 领主战斗属性
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_BattleStatusData
{
    public int iMaxHP;
    public int iMaxMP;
    public int iAttack;
    public int iDefence;
    public int iStrenth;
    public int iAgility;
    public int iIntellent;
    public int iSpirit;
    public float fSpeed;
    public float fHitRate;
    public float fDodgeRate;
    public float fCritRate;
    public float fResilient;
    public float fDmgIncPercent;
    public float fDmgDecPercent;
}
