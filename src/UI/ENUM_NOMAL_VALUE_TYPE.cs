/*
 * The values are 1 and 2, so no member maps to the zero default.
 */
using UnityEngine;

public enum ENUM_NOMAL_VALUE_TYPE
{
	VALUE_TYPE_RES = 1,
	VALUE_TYPE_ITEM = 2,	
}
