/*
 * eNon is 0 and the default, eMoving is 1 and eEnd is 2.
 */
using UnityEngine;

public enum CurveMoveState
{
	eNon = 0,
	eMoving,
	eEnd
}
