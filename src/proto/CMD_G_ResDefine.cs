using System;
using System.Runtime.InteropServices;

//! 资源争夺活动开启
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResActive
{
	public Int32 iTime;		//只要这次是开启一次这个消息，每个玩家发送到了并合理时间内是开启了计时器即就是开启活动了
	//若非开启状态，则会在计时器时间发送关闭消息
}

//! 资源争夺活动资源开启
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResActiveOpen
{
	public Int32 iScenceID;	//场景ID
	public Int32 iSpotID;		//产地ID
}

//! 请求加入争夺场景
//! MID_G_RES_SCENE_APPLY
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResSenceApply
{
	public UInt32 dwUserID;	//用户ID
	public Int32 iSceneID;		//想要加入的场景ID
	public Int32 iAreaID;		//只用于多场景时[预留]
}


//! 退出争夺场景
//! MID_G_RES_SCENE_EXIT
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResScencExit
{
	public UInt32 dwUserID;		//用户ID
	public Int32 iScenceID;		//离开的场景ID
}

//! 请求加入资源点
//! MID_G_RES_SPOT_APPLY
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResSpotApply
{
	public UInt32	dwUserID;		//用户ID
	public UInt32 dwTeamID;	//该玩家所在队伍的ID，用作存储时实现队伍分离[预留]
	public Int32 		iScenceID;		//离开的场景ID
	public Int32 		iSpotID;		//要加入的资源点ID
}

//! 请求战斗数据
//! MID_G_RES_SPOT_DEPEND_APPLY
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResSpotDependApply
{
	public UInt32	dwUserID;		//用户ID
	public Int32 		iScenceID;		//离开的场景ID
	public Int32 		iSpotID;		//要加入的资源点ID
	/// <summary>
	/// Here dwTeamID follows iSpotID, whereas CMD_G_ResSpotApply places it before iScenceID; the
	/// order is fixed by the wire layout.
	/// </summary>
	public UInt32	dwTeamID;		//该玩家所在队伍的ID，用作存储时实现队伍分离[预留]
	//只有3个槽，这个槽如果>0的则是有牧师的
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public Int32[] 	iDependPlayers;						//防守的玩家ID，若此位置为0，则此位没有玩家请求防御
	/// <summary>
	/// 64-byte ANSI buffer: at most 63 bytes of text plus the terminating null.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
	public string cVictorySign;//牧师战斗能力
}

//! 归属请求
//! MID_G_RES_SPOT_OCCUPY_APPLY
// CMD_G_ResSpotOccupyApply
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResSpotOccupyApply
{
	public UInt32 dwUserID;		//用户ID
	public Int32 iScenceID;		//想要退出的场景ID
	public Int32 iSpotID;			//想要退出场景的资源点ID
	public UInt32 dwTeamID;	//该玩家所在队伍的ID，用作存储时实现队伍分离[预留]
	public Int32 iResType;			//类型【谨记】
}

//! 退出归属失败【已经被归属所淹没了】
//! MID_G_RES_SPOT_COCCUPY_APPLY_LOST
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResSpotOccupyApplyLost
{
	public UInt32 dwUserID;		 //! 玩家ID
	public Int32 iScenceID;		//想要退出的场景ID
	public Int32 iSpotID;			//想要退出场景的资源点ID
	public UInt32 dwTeamID;	//该玩家所在队伍的ID，用作存储时实现队伍分离[预留]
	public ENUM_RES_SPOT_OCCUPY_LOST iLostCode;		//失败号
}

//! 退出归属成功
//! MID_G_RES_SPOT_COCCUPY_APPLY_SUC
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResSpotOccupyApplySuc
{
	public UInt32 dwUserID;		//! 玩家ID
	public Int32 iScenceID;		//想要退出的场景ID
	public Int32 iSpotID;			//想要退出场景的资源点ID
	public UInt32 dwTeamID;	//队伍ID，预留
	public Int32 iFood;				//混合式采集，投资文明值[不为0]
	public Int32 iDiamod;			//混合式采集，投资文明值[不为0]
	public Int32 iMFood;				//混合式采集，投资文明值[不为0]
}

//! 放弃归属成功
//! MID_G_RES_SPOT_OCCUPY_GIVEUP_SUC
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResSpotGiveUpSuc
{
	public UInt32 dwUserID;		//用户ID
	public Int32 iScenceID;		//想要退出的场景ID
	public Int32 iSpotID;			//想要退出场景的资源点ID
	public Int32 iRes;				//资源量 [[不为0]]
	public Int32 iResType;			//类型
	public Int32 iWorker;			//归还农民数
	public Int32 iMaxWorkers;		//最大允许农民数
}

//! 收获成功
//! MID_G_RES_SPOT_HARVEST_SUC
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResSpotHarvestSuc
{
	public UInt32 dwUserID;		//用户ID
	public Int32 iScenceID;		//想要退出的场景ID
	public Int32 iSpotID;			//想要退出场景的资源点ID
	public ENUM_RES_SPOT_STATUS iStatuts;		//资源点状态 0 /1
	public Int32 iResType;			//类型
	public Int32 iOutput; 		//产出量【若类型为7833，这个确实是经验】
	public Int32 iWorker;			//归还农民数
	public Int32 iMaxWorkers;		//最大允许农民数
}

//! 收获失败
//! MID_G_RES_SPOT_HARVEST_LOST
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResSpotHarvestLost
{
	public UInt32 dwUserID;		//用户ID
	public Int32 iScenceID;		//想要退出的场景ID
	public Int32 iSpotID;		//想要退出场景的资源点ID
	public Int32 iLostCode;		//失败号
}

//! 军队请求
//! MID_G_RES_SPOT_DEPEND_APPLY
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_SeekArmyApply
{
	public UInt32 dwUserID;		//用户ID
	/// <summary>
	/// Exactly 5 slots must be allocated; CMD_G_SeekArmyInfo uses the same count.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public int[] iPos;			//军队
}

//! 放弃归属失败
//! MID_G_RES_SPOT_OCCUPY_GIVEUP_FAIL
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResSpotGiveUpFaiL
{
	public UInt32 dwUserID;		//用户ID
	public Int32 iScenceID;		//想要退出的场景ID
	public Int32 iSpotID;		//想要退出场景的资源点ID
	public ENUM_RES_SPOT_GIVEUP_FAIL iLoseCode;		//失败号
}

//! 归属战斗失败
//! MID_G_RES_SPOT_OCCUPY_LOST
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResSpotOccupyLost
{
	public UInt32 dwUserID;		//用户ID
	public Int32 iScenceID;		//想要退出的场景ID
	public Int32 iSpotID;			//想要退出场景的资源点ID
	public uint dwTeamID;	//该玩家所在队伍的ID，用作存储时实现队伍分离[预留]
}

//! 军队请求
//! MID_G_RES_SPOT_DEPEND_APPLY_LOST
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_SeekArmyFail
{
	public Int32 iFail;			//拉取军队失败号
}

//! 军队请求
//! MID_G_SEEK_INFO_ARMY
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_SeekArmyInfo
{
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public int[] iPos;			//军队
}

//! 牧师自己已经战败被打下了牧师
//! MID_G_RES_SPOT_DEPEND_FAIL
[StructLayout(LayoutKind.Sequential, Pack = 4)]
internal struct CMD_G_ResSpotDependFail
{
	/// <summary>
	/// The struct is internal, so it is visible only within this assembly.
	/// </summary>
	public UInt32 dwUserID;		//用户ID
	public Int32  iScenceID;	//场景ID
	public Int32  iSpotID;	    //资源点ID
	public uint dwTeamID;	//预留【队伍ID】
	public ENUM_RES_SPOT_DEPEND_LOSE iLoseCode;		//失败号
}

//! 资源点状态变更广播 [转发业务给不成功的请求者、通知现有的拥有者相关状态变更]
//! MID_G_RES_SPOT_PRODUCT
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResSpotProduct
{
	public UInt32	dwUserID;		//用户ID，看情形
	public Int32  iScenceID;		//场景ID
	public Int32  iSpotID;		//资源点ID
	public ENUM_RES_SPOT_STATUS iStatuts;		//资源点状态 0 /1
	
	public Int32  iResType;		//资源类型 作为以前拥有有者的广播 iStatuts == 0 有客户端自己解析
	public Int32  iResID;	//资源的ID 作为以前拥有有者的广播 iStatuts == 0 有客户端自己解析
	public Int32  iOutput; //输出量 作为以前拥有有者的广播 iStatuts == 0 有客户端自己解析
	
	public Int32  iLeftProductTime; //资源点的剩余输出时间，若为-1，则无限制，若为0，则已经达到最大输出量了  大于0的量则自定义秒数
	
	public Int32  iWorker;		//资源点当前上面的农民数
	public Int32  iMaxWorker;	//资源点当前上面的农民数上限
}

//! 资源点状态变更广播 牧师/防守者请求加入的数据监听 [为了在防守阶段刷新]
//! MID_G_RES_SPOT_DEPEND_POST
public struct CMD_G_ResSpotDependPost
{
	/// <summary>
	/// No StructLayout attribute: layout stays sequential, but packing is the default instead of 4.
	/// This changes offsets only if ResFightTeamInfo or ResFightTeamMemInfo hold 8-byte fields.
	/// </summary>
	public Int32  iScenceID;		//场景ID
	public Int32  iSpotID;		//资源点ID
	public ResFightTeamInfo teamInfo;//队伍基础信息
	/// <summary>
	/// Exactly 3 entries, matching the three slots of iDependPlayers in CMD_G_ResSpotDependApply.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public ResFightTeamMemInfo[] dependPlayersInfo;		//防守者数据，id为0则无。
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
	public string cVictorySign;//牧师战斗能力
}

//! 防御返回【弃用】
//! MID_G_RES_SPOT_DEPEND
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResSpotDepend
{
	public UInt32 dwUserID;		//用户ID
	public Int32  iScenceID;	//场景ID
	public Int32  iSpotID;	    //资源点ID
    public UInt32 dwTeamID;	//预留[队伍ID]
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public UInt32[] dwDependPlayers;		//防守者列表
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
	public string cVictorySign;//牧师战斗能力
}

//! 资源点归属权发生改变
//! MID_G_RES_SPOT_OCCUPY_CHANGE
//server 发送
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResSpotOccupyChange
{
	public Int32 iScenceID;			//场景ID
	public Int32 iSpotID;			//资源点ID
	public ResFightTeamInfo teamInfo;	//队伍基础信息 包括[organizers, dependplayers, 以及状态]
	/// <summary>
	/// The enum's underlying type sets this field's width on the wire.
	/// </summary>
	public ENUM_RES_SPOT_OCCUPY_CHANGE iChangeReaSon;	//因为归属发生了改变.
}

//! 收获战斗败
//! MID_G_RES_SPOT_HARVEST_LOST
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResSpotApplyLost
{
	public UInt32 dwUserID;		//用户ID
	public Int32 iScenceID;		//想要退出的场景ID
	public Int32 iSpotID;			//想要退出场景的资源点ID
	public ENUM_RES_SPOT_PRODUCT_LOSE iLostCode;		//失败号
}

//! 归属时间到了，**当前资源点的归属者收到该广播**
//! MID_G_RES_SPOT_OCCUPY_TIMEOUT
[StructLayout(LayoutKind.Sequential, Pack = 4)]
struct CMD_G_ResSpotOccupyTimeout
{
	/// <summary>
	/// Fields have no access modifier and are therefore private, and the struct itself is internal
	/// by default.
	/// </summary>
	UInt32 dwUserID;		//用户ID
	Int32 iScenceID;		//想要退出的场景ID
	Int32 iSpotID;			//想要退出场景的资源点ID
	UInt32 dwTeamID;			//队伍ID，预留
	Int32 iWorker;		//农民数
	Int32 iMaxWorker;	//该采集点农民上限
	ENUM_RES_SPOT_OCCUPY_CHANGE iChangeReaSon;	//固定设置为:ENUM_RES_SPOT_OCCUPY_CHANGE.ROSOC_TIMEOUT_GIVEBACK.
}
