using UnityEngine;

/// <summary>
/// Codes 1 to 4; PLUNDER_DATA is 4.
/// </summary>
public enum ENUM_PLUNDER 
{
	PLUNDER_BUILD_ID = 1,				//没有此建筑
	PLUNDER_BUILD_TYPE,				//不能抢夺建筑或不在探子获得的矿产建筑列表中
	PLUNDER_NUM,						//可掠次数为0
	PLUNDER_DATA,						//数据错误
}
