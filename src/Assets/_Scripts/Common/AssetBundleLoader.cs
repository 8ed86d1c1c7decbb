/*
 * Loads prefabs and atlases from Resources by path and caches them in static dictionaries, so
 * repeated lookups reuse the loaded asset. The load and add methods build on those getters and run
 * their callbacks synchronously before they return. AddChild instantiates under a parent, renames
 * the clone to the prefab's name, sends Ready with any non-null param, and then calls the
 * callback. Unloading only removes cache entries.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 资源加载: 预制和图集按路径加载(这里通过 Resources.Load, 没有资源包), 加载完成后调用回调.
/// AddChild 在 parent 下实例化预制, 有参数时向新物体发送 Ready(param), 再调用回调.
/// </summary>
public class AssetBundleLoader : MonoBehaviour
{
	public delegate void DelegateAdded(GameObject go);
	public delegate void DelegateAtlas(UIAtlas atlas, UISprite sp);

	static AssetBundleLoader mSingleton;
	static Dictionary<string, GameObject> mPrefabs = new Dictionary<string, GameObject>();
	static Dictionary<string, UIAtlas> mAtlases = new Dictionary<string, UIAtlas>();

	public static AssetBundleLoader Singleton
	{
		get
		{
			if (mSingleton == null)
			{
				GameObject go = new GameObject("AssetBundleLoader");
				DontDestroyOnLoad(go);
				mSingleton = go.AddComponent<AssetBundleLoader>();
			}
			return mSingleton;
		}
	}

	/// 已加载的预制(没有时加载)
	public static GameObject GetPrefab(string path)
	{
		GameObject prefab;
		// A cached entry that Unity has since destroyed compares equal to null, so it is loaded
		// again.
		if (mPrefabs.TryGetValue(path, out prefab) && prefab != null)
			return prefab;
		prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
		// Failed loads are logged and not cached, so the next call tries again.
		if (prefab == null)
			Debug.LogError("AssetBundleLoader: no prefab " + path);
		else
			mPrefabs[path] = prefab;
		return prefab;
	}

	/// 加载预制, 完成后调用 onLoaded(预制)
	public static void LoadPrefab(string path, DelegateAdded onLoaded)
	{
		GameObject prefab = GetPrefab(path);
		if (prefab != null && onLoaded != null)
			onLoaded(prefab);
	}

	/// 在 parent 下实例化 path 的预制
	public static GameObject AddChild(GameObject parent, string path, object param = null, DelegateAdded onAdded = null)
	{
		GameObject prefab = GetPrefab(path);
		if (prefab == null)
			return null;
		GameObject go = NGUITools.AddChild(parent, prefab);
		// Removes the "(Clone)" suffix that instantiation adds, so the object can be found by the
		// prefab's name.
		go.name = prefab.name;
		// Ready is sent before onAdded, so a receiver already has its parameter when the callback
		// runs. DontRequireReceiver stops a prefab without a Ready handler from logging an error.
		if (param != null)
			go.SendMessage("Ready", param, SendMessageOptions.DontRequireReceiver);
		if (onAdded != null)
			onAdded(go);
		return go;
	}

	public static GameObject AddChild(string path, GameObject parent)
	{
		return AddChild(parent, path, null, null);
	}

	/// 在 parent 下实例化 count 个, 返回它们的 T
	public static T[] AddChildren<T>(GameObject parent, string path, int count) where T : Component
	{
		T[] result = new T[count];
		for (int i = 0; i < count; ++i)
		{
			GameObject go = AddChild(parent, path);
			// Entries whose load failed stay null, so the array length always equals count.
			result[i] = go != null ? go.GetComponent<T>() : null;
		}
		return result;
	}

	/// 已加载的图集(没有时加载; 这里是空白图集)
	public static UIAtlas GetAtlas(string path)
	{
		UIAtlas atlas;
		if (mAtlases.TryGetValue(path, out atlas) && atlas != null)
			return atlas;
		atlas = Resources.Load(path, typeof(UIAtlas)) as UIAtlas;
		// As with prefabs, a missing atlas is not cached and is looked up again on the next call.
		if (atlas != null)
			mAtlases[path] = atlas;
		return atlas;
	}

	/// 加载图集, 设给 sp(不为空时), 再调用 onLoaded
	public static void LoadAtlas(string path, UISprite sp, DelegateAtlas onLoaded = null)
	{
		UIAtlas atlas = GetAtlas(path);
		if (sp != null && atlas != null)
			sp.atlas = atlas;
		if (onLoaded != null)
			onLoaded(atlas, sp);
	}

	/// 卸载资源包
	public static void UnloadAssetBundle(string bundleName, bool unloadAllLoadedObjects = false)
	{
		mAtlases.Remove(bundleName);
		mPrefabs.Remove(bundleName);
	}
}
