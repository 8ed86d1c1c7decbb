/*
 * A callback passing an ID, two float speeds and a CityMoveMsgType telling a step end from a line
 * end.
 */
using UnityEngine;

public delegate void CityMoveEndMsg(int curID, float xSpeed, float ySpeed, CityMoveMsgType msgType);
