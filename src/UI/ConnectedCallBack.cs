/*
 * A callback with no parameters, so handlers learn only that it fired.
 */
using UnityEngine;
public delegate void ConnectedCallBack();
