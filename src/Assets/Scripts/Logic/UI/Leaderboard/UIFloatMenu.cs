/*
 * The static Create builds a fresh menu object under a parent, destroying any earlier one. The
 * instance Create fills it with item buttons stacked downward and opens it. A click on an enabled
 * item hides the menu and passes the item's raw string to onSelectionChange. While open, Update
 * keeps the menu at the target's position.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 浮动菜单: 点击列表中的玩家时弹出(查看, 加为好友, ...), 点一项后收起并把该项交给 onSelectionChange.
/// 全局只有一个(Instance), 跟在打开它的物体(target)旁边.
/// </summary>
public class UIFloatMenu : MonoBehaviour
{
    public delegate void OnSelectionChange(string item);

    public static UIFloatMenu Instance = null;

    public OnSelectionChange onSelectionChange;
    public GameObject target = null;            // 打开菜单的物体

    UIAtlas mAtlas;
    string mItemSprite;
    bool mOpen = false;
    List<GameObject> mItems = new List<GameObject>();

    public bool IsOpen { get { return mOpen; } }

    /// 在 parent 下建菜单: 背景图 bgSprite, 菜单项的按钮图 itemSprite
    public static void Create(GameObject parent, UIAtlas atlas, string bgSprite, string itemSprite)
    {
        // Unity destroys the old menu later, so its OnDestroy runs after Instance has moved on and
        // leaves the new one alone.
        if (Instance != null)
            Destroy(Instance.gameObject);
        GameObject go = NGUITools.AddChild(parent);
        go.name = "UIFloatMenu";
        Instance = go.AddComponent<UIFloatMenu>();
        Instance.mAtlas = atlas;
        Instance.mItemSprite = itemSprite;
        NGUITools.AddSprite(go, atlas, bgSprite);
    }

    /// 建菜单项并打开
    public void Create(UIFont font, int fontSize, params string[] items)
    {
        foreach (GameObject old in mItems)
            Destroy(old);
        mItems.Clear();
        for (int i = 0; i < items.Length; i++)
        {
            GameObject item = NGUITools.AddChild(gameObject);
            // The object name is the raw item string, which EnableItem and OnItemClick use as the
            // key; the label shows it localized.
            item.name = items[i];
            // Rows step down by fontSize + 16: with fontSize 20 they sit at y 0, -36, -72.
            item.transform.localPosition = new Vector3(0f, -i * (fontSize + 16), -1f);
            NGUITools.AddSprite(item, mAtlas, mItemSprite);
            UILabel label = NGUITools.AddWidget<UILabel>(item);
            label.font = font;
            label.text = UILabelEx.Get(items[i]);
            // The collider makes the item clickable and is what EnableItem switches off.
            NGUITools.AddWidgetCollider(item);
            UIEventListener.Get(item).onClick = OnItemClick;
            mItems.Add(item);
        }
        Show();
    }

    /// 菜单项可否点击(不可点击的变灰)
    public void EnableItem(string item, bool enable)
    {
        foreach (GameObject go in mItems)
        {
            // Every item with this name changes, so duplicate names share state.
            if (go.name != item)
                continue;
            Collider col = go.GetComponent<Collider>();
            if (col != null)
                col.enabled = enable;
            UILabel label = go.GetComponentInChildren<UILabel>();
            if (label != null)
                label.color = enable ? Color.white : Color.grey;
        }
    }

    public void Show()
    {
        mOpen = true;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        mOpen = false;
        gameObject.SetActive(false);
    }

    /// 关掉菜单(没有菜单时什么也不做): 下次点击的列表(如换了页签)按自己的菜单项重建
    public static void Close()
    {
        if (Instance != null)
        {
            Destroy(Instance.gameObject);
            Instance = null;
        }
    }

    void Update()
    {
        if (mOpen && target != null)
            transform.position = target.transform.position;
    }

    void OnItemClick(GameObject go)
    {
        Collider col = go.GetComponent<Collider>();
        // A disabled item ignores the click and leaves the menu open.
        if (col != null && !col.enabled)
            return;
        // The menu hides before the callback runs, so the callback may show it again.
        Hide();
        if (onSelectionChange != null)
            onSelectionChange(go.name);
    }

    void OnDestroy()
    {
        // The check keeps a replaced menu, destroyed after Instance moved on, from clearing the
        // new one.
        if (Instance == this)
            Instance = null;
    }
}
