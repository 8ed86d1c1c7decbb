/*
 * Layout holding eight final-eight entries and five fight records, each array marshaled inline at
 * its set length.
 */
using System.Runtime.InteropServices;

//! 8强赛程记录，最后胜利的人的ID【只排除已经淘汰的玩家】
//! MID_G_Warcraft_WinPlayer
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ScheduleReview
{
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
	public FinalEight[] fe;

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public CMD_G_CSFightRecord[] csfr;
};
