/*
 * It holds a single constant, 4, which must be cast to int for arithmetic.
 */
using UnityEngine;

public enum ENUM_ARMY
{
    ARMY_TYPE = 4,//英雄通用属性
}
