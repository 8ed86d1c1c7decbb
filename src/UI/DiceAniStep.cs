/*
 * The steps are numbered explicitly from 0 to 5, and DiceAniStep_None is the zero default.
 */
using UnityEngine;

enum DiceAniStep
{
    DiceAniStep_None = 0,
    DiceAniStep_Drop = 1,
    DiceAniStep_Rotate = 2,
    DiceAniStep_Alpha = 3,
    DiceAniStep_NumAni = 4,
    DiceAniStep_PersonMove = 5,
}
