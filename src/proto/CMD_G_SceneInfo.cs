using System;

//! 场景信息
public struct CMD_G_SceneInfo
{
	/// <summary>
	/// Int32 flag, not bool; it is 4 bytes wide, like the three size fields.
	/// </summary>
	public Int32 bCompress;			//! 是否压缩
	public Int32 iBuyFightingSize;		//! 购买战斗数据大小
	public Int32 iRewardSize;			//! 奖励数据大小
	public Int32 iSceneSize;			//! 场景数据大小
}
