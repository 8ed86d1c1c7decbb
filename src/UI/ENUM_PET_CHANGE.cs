/*
 * There is a single code, 1, and no member for 0.
 */
using UnityEngine;

public enum ENUM_PET_CHANGE
{
	CHANGE_ID = 1,		//神兽不存在
}
