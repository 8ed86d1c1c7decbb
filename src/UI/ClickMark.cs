/*
 * A callback that hands the clicked MarkItem to its handler.
 */
using UnityEngine;

public delegate void ClickMark(MarkItem item);
