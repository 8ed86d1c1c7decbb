/*
 * Map is 0 and the default, and Enemy is 1.
 */
using UnityEngine;

public enum DuplicateState
{
    Map = 0,
    Enemy = 1,
}
