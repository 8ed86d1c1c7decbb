using System;
using System.Runtime.InteropServices;

//! 请求收获
//! MID_G_HOME_REQUEST_HAVEST
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RequestHavest
{
	public UInt32 dwUserID;			//! User ID
	/// <summary>
	/// Eight bytes in all: two 4-byte fields with no padding.
	/// </summary>
	public Int32 iBuildID;				//! Building ID
};
