/*
 * The codes run 1 to 3, so no member maps to the zero default.
 */
using UnityEngine;

public enum ENUM_GiveTimesFail
{
	EGT_GETTIMES_LESS = 1,      //赠送次数不足
	EGT_NOT_FIGHTMEMBER,        //赠送对象不是当日有效的战阵成员
	RGT_GIVED_SAME_MEMBER,      //赠送次数已经达到个数上限，赠送对象已经获得过赠送
}
