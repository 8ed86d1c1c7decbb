/*
 * eLocal is 0 and the default, and eWorld is implicitly 1.
 */
using UnityEngine;

public enum CurveMoveType
{
	eLocal = 0,
	eWorld
}
