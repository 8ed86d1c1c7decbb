/*
 * The IDs sit at 0 and 4 and the 33-byte name at 8, with cProfession at 41. The 17- and 25-byte
 * buffers follow at 42 and 59, for 84 bytes, because byte and string fields need no padding.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
struct CMD_V_CreateRole
{
        public uint dwUserID;
        public uint dwGameID;
        [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 33)]
        public string cUserName;
        public byte cProfession;
        [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 17)]
        public string cImsi ;
        [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 25)]
        public string cImei ;
};
