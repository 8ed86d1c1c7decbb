/*
 * User ID, pet index and a 32-character inline name; with no StructLayout it uses default
 * sequential layout, 40 bytes under the default Ansi charset.
 */
using System.Runtime.InteropServices;

public struct CMD_G_PetRenameRequest
{
    public uint dwUserID; //用户ID
    public int iIndex; // 宠物下标
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cName;
};
