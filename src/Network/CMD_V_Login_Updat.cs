/*
 * It wraps one private Game_Server value and has no other fields.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_V_Login_Updat
{
    Game_Server GameServerList;
}
