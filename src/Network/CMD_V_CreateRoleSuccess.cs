/*
 * The byte-aligned fields pack tightly: cName at 0, iSex at 33, cServerName at 34 and cReverse at
 * 67, giving 100 bytes.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
struct CMD_V_CreateRoleSuccess
{
    [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 33)]
    public string cName;
    public byte iSex;
    [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 33)]
    public string cServerName;
    [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 33)]
    public string cReverse;
};
