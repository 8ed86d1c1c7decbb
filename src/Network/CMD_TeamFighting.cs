/*
 * It wraps a single 32-bit integer, so the marshaled size is four bytes.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_TeamFighting
{
    public int bCompression;
}
