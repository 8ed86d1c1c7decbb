/*
 * It holds one private int, so the marshaled struct is four bytes.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_V_Login_Finish
{
	int iUserID;
}
