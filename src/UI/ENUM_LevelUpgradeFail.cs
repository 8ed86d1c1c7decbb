/*
 * The codes are 1 and 2, so no member maps to 0.
 */
using UnityEngine;

public enum ENUM_LevelUpgradeFail
{
    LUF_NO_XP =1,            ///< 经验不足
    LUF_NO_NEXT_UPGRADE,      ///< 没有更高的等级
}
