/*
 * A callback that hands the CurveMovement instance to its handler.
 */
using UnityEngine;

public delegate void CurveMovementMsg(CurveMovement param);
