/*
 * It holds a single unsigned 32-bit user ID, so the marshaled size is four bytes.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
struct CMD_V_LeaveGame
{
    public uint dwUserID;
}
