/*
 * A callback taking one untyped argument, which handlers must cast to the type they expect.
 */
using UnityEngine;
public delegate void CallBackFun(object param);
