/*
 * Pack = 4 caps long alignment, so the longs sit at 4 and 12. bFreeze and bTalk follow at 20 and
 * 21, iAdmin at 24 and iFirstLogin at 28, for 32 bytes.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_Validate
{
	public uint iUserID;
	public long highValidate;
	public long lowvalidate;
	public byte bFreeze;
	public byte bTalk;
	public int iAdmin;
    public int iFirstLogin;
}
