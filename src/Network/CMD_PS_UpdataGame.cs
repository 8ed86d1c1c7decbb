/*
 * One count byte comes first, then a single Game_Server value, placed after padding to that
 * value's alignment.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_UpdataGame
{
    public byte cTotalServerNum;
    public Game_Server GameServerList;
}
