/*
 * States of a slot on the island map; only the empty state is defined.
 */
using UnityEngine;

enum DragIslandSlotState
{
    DragIslandSlot_None = 0,    //空地图点
}
