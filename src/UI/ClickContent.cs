/*
 * A callback receiving the clicked entry as an object, which handlers must cast.
 */
using UnityEngine;

public delegate void ClickContent(object iIndex);
