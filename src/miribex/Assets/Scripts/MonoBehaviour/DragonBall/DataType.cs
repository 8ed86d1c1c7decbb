using UnityEngine;

/// <summary>
/// PlayerData.MyData 中客户端自己保存的数据类别(与 MASTER_DATA 不重复)
/// </summary>
public enum DataType
{
	DRAGON_BALL_DATA = 41,	//DragonBallData
}
