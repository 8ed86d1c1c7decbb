using System;
using System.Runtime.InteropServices;

//! 生产
//! MID_G_Product_Opt
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_Product
{
	public UInt32 dwUserID;	//! 玩家ID
	public Int32 iBID;			//! 建筑ID
	public Int32 iType;			//! 类型 0为燃烧，1为生产
}

//! 失败
//! MID_G_Product_fail
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ProductFail
{
	public UInt32 dwUserID;	//! 玩家ID
	public Int32 iBID;		//! 建筑ID
	/// <summary>
	/// The enum is marshalled at the size of its underlying type, which must match the field width
	/// the peer expects.
	/// </summary>
	public ENUM_ProductFail pf;
}

//! 生产成功
//! MID_G_Product_Suc
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ProductSuc
{
	public UInt32 dwUserID; 	//! 玩家ID
	public Int32 iWorker;		//! 当前的农民数
	public Int32 iBID; 		//! 建筑ID
	public Int32 iStamina; 	//! 体力【正为减少】
	public Int32 iGold; 		//! 金钱
	public Int32 iFood; 		//! 食物
}

//! 生产建筑信息
//! MID_G_Productting_Building_Data
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ProductingBuildingData
{
	/// <summary>
	/// Unsigned here, while the other messages send the building ID as Int32; comparing the two
	/// needs a cast.
	/// </summary>
	public UInt32 iBID;				//! 建筑ID	
	public Int32 iNeedTime;			//! 还要的时间 -1/0/>0的数
	/// <summary>
	/// Uses the same codes as iType in CMD_G_Product: 0 burns, 1 produces.
	/// </summary>
	public Int32 iProductType;		//! 生产类型==0，燃烧==1，生产
}

//! 生产结束
//! MID_G_ProductHarvest
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ProductHarvest
{
	public UInt32 dwUserID;	//! 玩家ID
	public Int32 iBuildID;		//! 建筑ID
	public Int32 iWorker;		//! 自己的工人
}


//! 生产完毕加速
//! MID_G_Product_Speed_UP
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ProductBuildSpeedUp
{
	public UInt32 dwUserID;	//! 玩家ID
	public Int32 iBuildID; 	//! 用户的建筑ID

} 

//! 生产完毕加速l
//! MID_G_Product_Speed_UpSuc
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ProductBuildSpeedUpSuc
{
	public UInt32 dwUserID;	//! 玩家ID
	public Int32 iBuildID; 	//! 用户的建筑ID
	public Int32 iDiamod;		//! 钻石
}

//! 生产开始加速
//! MID_G_Product_Speed_UpFail
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ProductBuildSpeedUpFail
{
	public UInt32 dwUserID;		//! 玩家ID
	public Int32 iBuildID; 		//! 用户的建筑ID
	public ENUM_ProductBuildSpeedUpFail pbsf; //! 错误代号
}
