/*
 * Reuses instances per prefab. AddChild pops a pooled copy, or instantiates and tags a new one.
 * DestroyPooled parks tagged copies under a hidden root, in a stack keyed by the source prefab.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 物体池: AddChild 从池中取(没有时实例化)一个 prefab 的拷贝放到 parent 下, DestroyPooled 把它收回池中(隐藏).
/// </summary>
public class ObjectPoolManager : MonoBehaviour
{
	/// <summary>
	/// Marks an instance with the prefab it came from, which is the pool key DestroyPooled needs.
	/// </summary>
	class PoolTag : MonoBehaviour
	{
		public GameObject prefab;
	}

	static Dictionary<GameObject, Stack<GameObject>> mPools = new Dictionary<GameObject, Stack<GameObject>>();
	static GameObject mRoot;

	static GameObject Root
	{
		get
		{
			if (mRoot == null)
			{
				mRoot = new GameObject("ObjectPool");
				// The root is inactive, so parked objects are hidden without deactivating them one
				// by one.
				mRoot.SetActive(false);
			}
			return mRoot;
		}
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		if (prefab == null)
			return null;
		Stack<GameObject> pool;
		GameObject go = null;
		if (mPools.TryGetValue(prefab, out pool))
		{
			// Skips entries destroyed while parked, for example together with the root, until a
			// live copy is found or the stack is empty.
			while (go == null && pool.Count > 0)
				go = pool.Pop();
		}
		if (go == null)
		{
			go = NGUITools.AddChild(parent, prefab);
			go.name = prefab.name;
			go.AddComponent<PoolTag>().prefab = prefab;
			return go;
		}
		Transform t = go.transform;
		t.parent = parent != null ? parent.transform : null;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.SetActive(true);
		return go;
	}

	/// 收回池中; 不是从池中取的直接销毁
	public static void DestroyPooled(GameObject go)
	{
		if (go == null)
			return;
		PoolTag tag = go.GetComponent<PoolTag>();
		if (tag == null || tag.prefab == null)
		{
			Destroy(go);
			return;
		}
		Stack<GameObject> pool;
		if (!mPools.TryGetValue(tag.prefab, out pool))
		{
			pool = new Stack<GameObject>();
			mPools.Add(tag.prefab, pool);
		}
		go.transform.parent = Root.transform;
		pool.Push(go);
	}
}
