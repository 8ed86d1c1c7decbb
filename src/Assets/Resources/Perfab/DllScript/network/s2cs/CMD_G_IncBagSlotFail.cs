/*
 * User ID followed by a failure enum whose width follows the enum's underlying type.
 */
using System.Runtime.InteropServices;


[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_IncBagSlotFail
{
    public uint dwUserID;
    //ENUM_IncBagSlotFail
    public ENUM_IncBagSlotFail enFail;
}
