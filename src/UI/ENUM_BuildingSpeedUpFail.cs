/*
 * Success here is 1 rather than 0, and no member maps to 0.
 */
using UnityEngine;

public enum ENUM_BuildingSpeedUpFail
{
	EBU_SPEEDUP_SUC = 1,            /// 建筑加速成功
	EBU_BUILDING_ERROR = 2,   /// 不存在此建筑
}
