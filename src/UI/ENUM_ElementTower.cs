/*
 * Two count constants, 6 and 10, which must be cast to int before use as numbers.
 */
using UnityEngine;

public enum ENUM_ElementTower
{
	ELEMENT_TOWER_MAX_POSITION_NUM = 6,//方阵6个占领点
	ELEMENT_TOWER_MAX_FRIED_HELP_NUM = 10,
}
