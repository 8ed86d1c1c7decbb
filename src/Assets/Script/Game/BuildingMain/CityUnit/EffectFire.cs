/*
 * Loads a fire container under the building and fills it with flames placed evenly on an ellipse
 * around its center.
 */
using UnityEngine;

/// <summary>
/// 建筑着火特效(火灾事件): 在建筑中心放若干火苗, 灭火时整体销毁.
/// </summary>
public class EffectFire : MonoBehaviour
{
	public const string PATH = "DynamicPrefabs/UIEffects/EffectFire";
	public const string FIRE_PATH = "DynamicPrefabs/UIEffects/ui_fire";

	public float m_fRadius = 40;

	/// <summary>
	/// 在 parent 下生成 iFireCount 个火苗
	/// </summary>
	public static void BuildingCreateFire(int iFireCount, Transform parent, AssetBundleLoader.DelegateAdded onCreated)
	{
		AssetBundleLoader.AddChild(parent.gameObject, PATH, null, delegate(GameObject go)
		{
			EffectFire fire = go.GetComponent<EffectFire>();
			if (fire != null)
			{
				fire.CreateFires(iFireCount);
			}
			if (onCreated != null)
			{
				onCreated(go);
			}
		});
	}

	void CreateFires(int iFireCount)
	{
		for (int i = 0; i < iFireCount; ++i)
		{
			// The angles are even, and the y radius is halved to flatten the ellipse. Example: 4
			// fires at radius 40 sit at (40,0), (0,20), (-40,0) and (0,-20).
			float fAngle = Mathf.PI * 2 * i / iFireCount;
			Vector3 pos = new Vector3(Mathf.Cos(fAngle) * m_fRadius, Mathf.Sin(fAngle) * m_fRadius * 0.5f, -1);
			GameObject goFire = AssetBundleLoader.AddChild(gameObject, FIRE_PATH);
			if (goFire != null)
			{
				goFire.name = "Fire" + i;
				goFire.transform.localPosition = pos;
			}
		}
	}
}
