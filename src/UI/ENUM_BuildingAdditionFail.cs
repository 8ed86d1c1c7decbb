using UnityEngine;

/// <summary>
/// Explicit codes 1 to 3; 0 names no member.
/// </summary>
public enum ENUM_BuildingAdditionFail
{
	EBA_NO_BUILD = 1,       // 未开建筑
	EBA_NO_PRODUCTION = 2,  // 未开建筑的生产
	EBA_DATA = 3,           // 建筑不存在
}
