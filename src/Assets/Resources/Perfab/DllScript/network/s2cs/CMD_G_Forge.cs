/*
 * An int attribute ID and a float value, 8 bytes; CMD_G_ForgeEquipSuc uses it as the element type
 * of its two-entry array.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_Forge{
    public int iAID; //属性ID
    /// FLOAT->float
    public float fValue;
}
