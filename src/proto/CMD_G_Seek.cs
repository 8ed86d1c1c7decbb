/*
 * Fixed-layout messages for seeking and visiting other players: a request and a large data
 * snapshot, beast-kidnap apply and result messages, fight-view and plunder requests with failure
 * codes, and present exchange messages. Every struct uses sequential layout with 4-byte packing,
 * and every array is marshaled inline with a SizeConst, so each struct's byte size follows from
 * those constants and both ends must use the same ones. Where a target player is involved,
 * dwDstUserID holds the visited player beside the caller's dwUserID.
 */
using System;
using System.Runtime.InteropServices;

//! 请求处于寻求状态的玩家
//! MID_G_SEEK_REQUEST
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_Seek
{
	public UInt32 dwUserID;	//! 玩家ID
	public UInt32 dwFID;		//! 可能是说查看的Index【测试版没用】
}

//! 更新玩家访客数据信息【客人挂了，返回还是根据原来的方位】
//! MID_G_Update_VisitorInfo_Pet
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_SeekData
{
	public Int32 iGoodWillTimes; //! 次数
	public Int32 iSpiteTimes; //! 次数
	/// <summary>
	/// Ten present reward groups stored inline; the G_CostRewardGroup layout sets how far every
	/// later field is offset.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
	public G_CostRewardGroup[] aPresent;//! 魅力值奖励

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
	public TeamSeek[] aTeamSeek;			//! 团队信息

	/// <summary>
	/// Saintess, farmer and beast records are three separate ten-entry KidnapInfo arrays, so each
	/// kind keeps its own history of up to ten entries.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
	public KidnapInfo[] aSaintessInfo;		//! 圣女被抢记录

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
	public KidnapInfo[] aFarmerInfo;			//! 农民被抢记录

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
	public KidnapInfo[] aPetInfo;				//! 兽被抢记录


	/// <summary>
	/// Thirty-two beast IDs, a different length from the ten beast records above, so the two arrays
	/// cannot match one-to-one by index.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
	public int[] aPetId;						//! 兽被抢记录


	/// <summary>
	/// Five UserInfo entries each for players that can be driven away and for random players.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public UserInfo[] lFriend;				//! 能够驱赶的玩家数据

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public UserInfo[] lRandPlayer;			//! 随机玩家

	/// <summary>
	/// Thirty nested visitor-info structs inline make this the largest block in the message.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
	public CMD_G_UpdateVisitorInfo[] info;				//! 圣女找到的玩家【不包含自己】
	public Int32 iSaintessNum;				//! 圣女数量
	public Int32 iAddSpiteTimes;				//! 补充量用作发送的增加量
	/// <summary>
	/// The nested totals struct is marshaled inline at the very end, after the counters.
	/// </summary>
	public CMD_G_VisitorTotalInfo VisitorTotalInfo;
}

//! 攻打服务器一个寻访地图的队伍
//! MID_G_SPOT_ENTER_ALLOC
// CMD_G_SpotEnterAlloc
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_SpotEnterAlloc
{
	/// <summary>
	/// Scene and spot ID pick the target resource point, and dwTeamID names the team sent to it.
	/// </summary>
	public UInt32 dwUserID;		//! 用户ID
	public Int32 iScenceID;		//! 场景ID
	public Int32 iSpotID;			//! 场景下有哪个资源点
	public UInt32 dwTeamID;			//! 队伍ID
}

//! 兽被抢劫记录更新
//! MID_G_DATA_KIDNAP_INFO_UPDATE_PET
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_DataKidnapInfoUpdatePet
{
	/// <summary>
	/// Same type and length as aPetInfo in CMD_G_SeekData, carrying only the beast kidnap records.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
	public KidnapInfo[] aPetInfo;	//! 兽被劫记录
}

//! 抢兽 -- 努力将亲爱的活下去
//! MID_C_G_SEEK_KIDNAPP_APPLY_PET
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_SeekKidnapApply
{
	public UInt32 dwUserID;		//! 自己的ID
	public UInt32 dwDstUserID;	//! 寻访到的玩家ID
	public Int32 iType;			//! 资源类型
	public Int32 iPetChange;		//! 兽的替身对象【只使用于兽成功抢劫的时候】
}

// 抢兽 -- 努力将亲爱的活下去
//! MID_G_SEEK_KIDNAPP_APPLY_PET_SUC
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_DataKidnapInfoUpdatePetSuc
{
	public UInt32 dwUserID;		//! 自己的ID
	public UInt32 dwDstUserID;	//! 寻访到的玩家ID
	public Int32 iType;			//! 资源类型
	public Int32 iWorker;			//! 抢兽——自己增加的工人
	/// <summary>
	/// The success reply echoes the user, target and type fields and returns the substitute beast
	/// ID.
	/// </summary>
	public Int32 iPetChange;		//! 替身兽的ID
}

//! 点评限制-cmd
//! MID_G_SEEK_KIDNAPP_APPLY_PET_FAIL
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_DataKidnapInfoUpdatePetFail
{
	public UInt32 dwUserID;		//! 自己的ID
	public UInt32 iPetId;		//! 兽ID
	public Int32 iFail;			//! 失败号
}

//! 点评限制-cmd
//! MID_C_G_SEEK_INFO_FIGHTING
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_SeekLookFighting
{
	public UInt32 dwUserID;		//! 自己的ID
	public UInt32 dwDstUserID;	//! 寻访到的玩家ID
	public Int32 iType;			//! 0兵、1工头、2士兵
}

//! 点评限制-cmd
//! MID_G_SEEK_INFO_FIGHTING
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_SeekLookFightingFail
{
	public Int32 iFail;				//! 失败号
}

//! 在线广播时，构造立马收到的广播数据交给对应广播客户端
//! MID_G_POST_UPDATE_VISTORINFO
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_SeekGetPresent
{
	/// <summary>
	/// Only three present groups here, against ten in CMD_G_SeekData.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public G_CostRewardGroup[] aPresent;//! 赠品
}

//! 打开寻访地图资源点
//! MID_C_G_SEEK_PLUNDER_REQUEST
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_SeekPlunderApply
{
	public UInt32 dwUserID;		//! 自己的ID
	public UInt32 dwDstUserID;	//! 寻访到的玩家ID
	/// <summary>
	/// Building type and ID together name the building on the visited player's map to open.
	/// </summary>
	public Int32 iBuildType;		//! 建筑类型
	public Int32 iBuildID;		//! buildID[农场Index]
}

//! 打开寻访地图资源点失败
//! MID_G_SEEK_PLUNDER_REQUEST_FAIL
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_SeekPlunderFail
{
	public Int32 iFail;			//! 打开寻访【掠夺】失败号
}

//! 更新寻访地图资源点
//! MID_G_UPDATE_VISITORINFO_PLUNDER_FLAG
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_SeekPlunderFlagReturn
{
	/// <summary>
	/// iResType and iResCount are parallel four-entry arrays: entry i of iResCount is the amount
	/// left for the type at entry i of iResType.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public int[] iResType;	//! 资源类型
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public int[] iResCount;	//! 资源下的剩余量
}

//! 寻求请求资源点位更新[仅仅是资源]
//! MID_G_SEEK_PLUNDER_REQUEST_FLAG
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_SeekPlunderFlagApply
{
	public UInt32 dwUserID;	//! 自己的ID
}

//! 玩家返回
//! MID_G_SR_RETURN
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_SeekBack
{
	public UInt32 dwUserID;	//! 玩家ID
}


//! 赠送赠品[已拥有的]
//! MID_C_G_SEEK_GIVE_PRESENT
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_SeekGivePresent
{
	public UInt32 dwUserID;			//! 用户ID
	/// <summary>
	/// Three present IDs go in one message, followed by two parallel four-entry type and count
	/// arrays.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public Int32[] aPresent; //! 赠品ID
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public int[] iResType;			//! 剩余的次数
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public int[] iResCount;		//! 剩余的次数
}


//! 魅力值送礼失败
//! MID_G_SEEK_GIVE_PRESENT_FAIL
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_SeekGivePresentFail
{
	/// <summary>
	/// Failure enum paired with the number of presents still left.
	/// </summary>
	public ENUM_SeekGivePresentFail enFail;			//! 点赞失败号
	public Int32 iLeftPresent;		//! 剩余礼物
}

//! 点赞失败号
//! MID_G_SEEK_GOODWILL_FAIL
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_SeekFail
{
	public ENUM_SeekGoodWillFail enFail;			//! 点赞失败号
}

//! 赠送赠品[GD->GATE->Client]
//! MID_G_SEEK_GOODWILL_SUC
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_SeekGoodWillSuc
{
	public Int32 iTimes;			//! 剩余次数
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public G_CostRewardGroup[] aPresent;//! 赠品数据
	/// <summary>
	/// Here the caller's ID comes last, after the count and three present groups, so its offset
	/// depends on the size of G_CostRewardGroup.
	/// </summary>
	public UInt32 dwUserId;		//! 自己的ID
};
