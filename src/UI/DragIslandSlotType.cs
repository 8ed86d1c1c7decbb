/*
 * The slot kinds are explicitly numbered 0 to 3, and DragIslandSlot_Origin is the zero default.
 */
using UnityEngine;

enum DragIslandSlotType
{
    DragIslandSlot_Origin = 0,
    DragIslandSlot_Reward = 1,
    DragIslandSlot_Task = 2,
    DragIslandSlot_Fight = 3,
}
