/*
 * Loads the upgrade effect just in front of its parent; Start destroys it LIFE_TIME seconds after
 * it becomes active.
 */
using UnityEngine;

/// <summary>
/// 建筑升级完成的特效, 播完自己消失
/// </summary>
public class EffectBuildingUpgrade : MonoBehaviour
{
	public const string PATH = "DynamicPrefabs/UIEffects/EffectBuildingUpgrade";
	public const float LIFE_TIME = 2f;

	public static void Create(GameObject parent)
	{
		AssetBundleLoader.AddChild(parent, PATH, null, delegate(GameObject go)
		{
			go.transform.localPosition = new Vector3(0, 0, -1);
		});
	}

	void Start()
	{
		Destroy(gameObject, LIFE_TIME);
	}
}
