/*
 * Each instance adds itself to a static list on Awake and removes itself on OnDestroy. Show
 * instantiates the prefab and keeps it through scene loads, and Hide destroys every instance in
 * the list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 进入战斗时的加载画面（DynamicPrefabs/LoadBattle），跨场景保留，战斗界面开始时关掉
/// </summary>
public class LoadingBattle : MonoBehaviour
{
    private static List<LoadingBattle> m_listLoading = new List<LoadingBattle>();

    void Awake()
    {
        m_listLoading.Add(this);
    }

    void OnDestroy()
    {
        m_listLoading.Remove(this);
    }

    /// <summary>
    /// 显示加载画面
    /// </summary>
    public static GameObject Show()
    {
        GameObject go = AssetBundleLoader.AddChild(null, "DynamicPrefabs/LoadBattle");
        if (go != null)
        {
            go.transform.localPosition = new Vector3(0f, 0f, -1.8f);
            DontDestroyOnLoad(go);
        }
        return go;
    }

    /// <summary>
    /// 关掉加载画面
    /// </summary>
    public static void Hide()
    {
        // Loops over a snapshot and skips destroyed entries. Clear empties the list at once, so a
        // later Show starts fresh.
        foreach (LoadingBattle loading in m_listLoading.ToArray())
        {
            if (loading != null)
                Destroy(loading.gameObject);
        }
        m_listLoading.Clear();
    }
}
