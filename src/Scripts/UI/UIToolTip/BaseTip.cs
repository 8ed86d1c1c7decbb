/*
 * Base class for tooltip windows, with static helpers that destroy tips and place a tip beside its
 * target.
 */
using UnityEngine;

/// <summary>
/// 提示框的基类: Obj 是提示的对象, Hide 关闭提示, AdjustPosition 把提示放到对象旁边.
/// </summary>
public class BaseTip : BaseWnd
{
	/// 提示的对象
	public MonoBehaviour Obj;

	/// 关闭提示(parent 不为空时只关它下面的)
	public static void Hide(GameObject parent = null)
	{
		// Without a parent, searches the whole scene for BaseTip components; with a parent, also
		// includes inactive children.
		BaseTip[] tips = parent == null ? (BaseTip[])Object.FindObjectsOfType(typeof(BaseTip)) : parent.GetComponentsInChildren<BaseTip>(true);
		foreach (BaseTip tip in tips)
		{
			// Entries already destroyed show up as null and are skipped.
			if (tip != null)
				Object.Destroy(tip.gameObject);
		}
	}

	/// 把提示放到目标旁边(同一高度, 水平方向靠近屏幕中心的一侧)
	public static void AdjustPosition(Transform tip, Transform target)
	{
		if (tip == null || target == null)
			return;
		Vector3 pos = target.position;
		tip.position = pos;
		Vector3 local = tip.localPosition;
		// Shifts the tip 100 local units toward the centre. For example, local x 30 becomes -70,
		// -50 becomes 50, and exactly 0 becomes 100.
		local.x += local.x > 0 ? -100 : 100;
		local.z = tip.localPosition.z;
		tip.localPosition = local;
	}
}
