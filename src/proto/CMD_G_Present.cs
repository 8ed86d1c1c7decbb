/*
 * Fixed-layout gift messages: the first two carry user, index, gift ID, count limit and slot, and
 * the second adds a description; the third updates only a slot's description.
 */
using System;
using System.Runtime.InteropServices;

//! 赠送赠品[已拥有的]
//! MID_G_PRESENT_SEND_YES
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_Present
{
	public UInt32 dwUID;			//! 用户ID
	public Int32 iIndex;			//! 赠品索引
	public Int32 iP_ID;			//! 赠品ID
	public Int32 iP_Count;		//! 赠品上限
	public int iSLotID;
}

//! 赠送赠品[还没有拥有的]
//! MID_G_PRESENT_SEND_NO
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PresentAdd
{
	public UInt32 dwUID;			//! 用户ID
	public Int32 iIndex;			//! 索引【隐含数据】
	public Int32 iP_ID;			//! 赠品ID
	public Int32 iP_Count;		//! 赠品上限
	public int iSLotID;
	/// <summary>
	/// ByValTStr with SizeConst 255 stores the text as a fixed inline buffer, so the struct's
	/// marshaled size does not vary with description length.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
	public string cDesc;
}

//! 更新赠品状态
//! MID_G_PRESENT_UPDATE
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PresentDesc
{
	public Int32 iSLotID;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
	public string cDesc;
}
