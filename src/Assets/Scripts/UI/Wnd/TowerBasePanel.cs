/*
 * Base class for popup panels. Create instantiates a prefab under a parent, runs Init if the new
 * root carries a TowerBasePanel, and then calls the caller's callback. ClickExit destroys the
 * panel.
 */
using UnityEngine;

/// <summary>
/// 弹出面板的基类: Create 在 parent 下加载面板并调用 Init, 退出按钮(m_btExit)的 ClickExit 关闭面板.
/// </summary>
public class TowerBasePanel : MonoBehaviour
{
    public GameObject m_btExit;

    protected static GameObject Create(string path, GameObject parent, AssetBundleLoader.DelegateAdded onCreated = null)
    {
        return AssetBundleLoader.AddChild(parent, path, null, delegate(GameObject go)
        {
            TowerBasePanel panel = go.GetComponent<TowerBasePanel>();
            if (panel != null)
            {
                panel.Init();
            }
            if (onCreated != null)
            {
                onCreated(go);
            }
        });
    }

    protected virtual void Init()
    {
    }

    protected virtual void ClickExit()
    {
        Destroy(gameObject);
    }
}
