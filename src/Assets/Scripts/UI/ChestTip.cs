/*
 * Lists a chest's items and resources in one label and forwards the confirm click to a target
 * object. Create loads the prefab asynchronously, runs Init, and only then calls the optional
 * onCreated, so callers can use SetTitle from that callback.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 宝箱提示: 列出宝箱必给的道具和资源, 按钮把 func(param) 发给 target(如开启宝箱).
/// </summary>
public class ChestTip : BaseTip
{
    public const string PATH = "DynamicPrefabs/UIDialog/ChestTip";

    public UILabel lbTitle;
    public UILabel lbContent;
    public UIImageButton btnOK;

    public static void Create(GameObject parent, List<TeamItem> items, ResAmount[] res, GameObject target, string func, object param, AssetBundleLoader.DelegateAdded onCreated = null)
    {
        AssetBundleLoader.AddChild(parent, PATH, null, delegate(GameObject go)
        {
            go.GetComponent<ChestTip>().Init(items, res, target, func, param);
            if (onCreated != null)
                onCreated(go);
        });
    }

    void Init(List<TeamItem> items, ResAmount[] res, GameObject target, string func, object param)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (TeamItem item in items)
        {
            sb.AppendLine(Item.QuoteName(item.iID, item.iNum));
        }
        if (res != null)
        {
            foreach (ResAmount r in res)
            {
                string name;
                // Leaves out resources with a count of zero or below, and any whose ID is not in
                // GWord.dictResType.
                if (r.iCount > 0 && GWord.dictResType.TryGetValue(r.iID, out name))
                    sb.AppendLine(UILabelEx.Get(name) + " x" + r.iCount);
            }
        }
        // TrimEnd drops the newline after the last line.
        lbContent.text = sb.ToString().TrimEnd();
        UIEventListener.Get(btnOK.gameObject).onClick = delegate(GameObject go)
        {
            // With no target, the button only closes the tip. DontRequireReceiver avoids an error
            // when no method named func exists.
            if (target != null)
                target.SendMessage(func, param, SendMessageOptions.DontRequireReceiver);
            Destroy(gameObject);
        };
    }

    /// 标题和按钮的文字
    public void SetTitle(string title, string button)
    {
        lbTitle.text = title;
        // The button text is looked up through UILabelEx.Get, while the title is shown as given.
        btnOK.GetComponentInChildren<UILabel>().text = UILabelEx.Get(button);
    }
}
