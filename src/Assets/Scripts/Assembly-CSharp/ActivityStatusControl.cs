using UnityEngine;

/// <summary>
/// 活动状态: 开放状态(服务器的 iTimeStatus)与完成状态(iActiveStatus)
/// </summary>
public class ActivityStatusControl : MonoBehaviour
{
	// 活动的开放状态
	public enum E_Status
	{
		eNotOpen = 0,	// 未开启
		eOpen = 1,		// 开启中
		eClose = 2,		// 已结束
	}

	// 活动的完成状态
	public enum E_CompeleteStatus
	{
		eNotComplete = 0,	// 未领取
		eCanReceive = 1,	// 已完成, 可领取
		eComplete = 2,		// 已领取
	}
}
