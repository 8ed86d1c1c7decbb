/*
 * No member maps to 0, so a zero-initialized CostType matches neither Res nor Prop.
 */
using UnityEngine;

public enum CostType
{
	Res = 1,
	Prop = 2,
}
