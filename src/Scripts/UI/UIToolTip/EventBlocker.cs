/*
 * In Start, adds a child with a full-size collider behind its object and listens for clicks on it.
 * In Cancel mode a click destroys the whole owning object; in Block mode the click is only
 * absorbed.
 */
using UnityEngine;

/// <summary>
/// 挡住窗口/提示框后面的点击: 在物体后面铺一层全屏碰撞框; Cancel 时点到这层就关闭物体.
/// </summary>
public class EventBlocker : MonoBehaviour
{
    public enum EventBlockType
    {
        Block,      // 只挡住点击
        Cancel,     // 点击后面时关闭
    }

    public EventBlockType m_evb = EventBlockType.Block;

    GameObject mBlocker;

    void Start()
    {
        mBlocker = NGUITools.AddChild(gameObject);
        mBlocker.name = "EventBlocker";
        // Offset 10 units along local z so it sits behind the object's own widgets.
        mBlocker.transform.localPosition = new Vector3(0f, 0f, 10f);
        BaseWnd.InitCollider(mBlocker, string.Empty, true);
        UIEventListener.Get(mBlocker).onClick = OnBlockerClick;
    }

    void OnBlockerClick(GameObject go)
    {
        if (m_evb == EventBlockType.Cancel)
        {
            Destroy(gameObject);
        }
    }
}
