/*
 * eStepEnd is 0 and eLineEnd, numbered implicitly, is 1.
 */
using UnityEngine;

public enum CityMoveMsgType
{
	eStepEnd = 0,
	eLineEnd
}
