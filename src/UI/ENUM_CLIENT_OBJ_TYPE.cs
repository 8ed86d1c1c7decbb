/*
 * Only 0 and 3 are named, so the values 1 and 2 have no member.
 */
using UnityEngine;

public enum ENUM_CLIENT_OBJ_TYPE
{
	CLIENT_OBJ_RES = 0,
	CLIENT_OBJ_ITEM = 3,
}
