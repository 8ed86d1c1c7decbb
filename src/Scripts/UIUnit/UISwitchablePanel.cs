/*
 * Pages content by sliding the transform left by whole page widths while shifting the clip range
 * right by the same amount, so the visible window stays fixed. KeepStart records the start
 * position and clip once, and every move is measured from that origin. Refresh derives the page
 * count from the rightmost active child. Press and Drag, fed by UISwitchPanelContants, decide when
 * to turn a page.
 */
using UnityEngine;

/// <summary>
/// 分页翻动的面板: 内容按页排开(一页宽 switchSize), 拖动松手后翻到前一页或后一页, SwitchToPage 直接翻到某页.
/// 面板里的格子挂 UISwitchPanelContants, 由它把按下和拖动交给面板.
/// </summary>
public class UISwitchablePanel : MonoBehaviour
{
    public delegate void OnSwitchFinished(int page);

    public float switchSize = 400f;             // 一页的宽度
    public OnSwitchFinished onSwitchFinished;   // 翻页完成

    UIPanel mPanel;
    Vector3 mStartPos;
    Vector4 mStartClip;
    bool mStarted = false;
    int mPage = 0;
    int mPageCount = 1;
    float mDragX = 0f;

    void Awake()
    {
        KeepStart();
    }

    void KeepStart()
    {
        // Runs only once, so later calls from Refresh cannot record an already-moved position as
        // the origin.
        if (mStarted)
            return;
        mStarted = true;
        mPanel = GetComponent<UIPanel>();
        mStartPos = transform.localPosition;
        if (mPanel != null)
            mStartClip = mPanel.clipRange;
    }

    /// 回到第一页
    public void ResetPosition()
    {
        Refresh();
        MoveTo(0);
    }

    /// 内容增减后按显示中的格子重算页数
    public void Refresh()
    {
        KeepStart();
        float right = 0f;
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf && child.localPosition.x > right)
                right = child.localPosition.x;
        }
        // Pages = floor(rightmost x / width) + 1. For example, x 850 with width 400 gives 3; no
        // positive x, or a width of 0, gives 1.
        mPageCount = switchSize > 0f ? Mathf.FloorToInt(right / switchSize) + 1 : 1;
        // Pulls the current page back into range after content shrinks.
        if (mPage >= mPageCount)
            MoveTo(mPageCount - 1);
    }

    public void SwitchToPage(int page)
    {
        Refresh();
        MoveTo(Mathf.Clamp(page, 0, mPageCount - 1));
        // The callback fires even when clamping leaves the page unchanged.
        if (onSwitchFinished != null)
            onSwitchFinished(mPage);
    }

    void MoveTo(int page)
    {
        mPage = page;
        float offset = page * switchSize;
        transform.localPosition = new Vector3(mStartPos.x - offset, mStartPos.y, mStartPos.z);
        if (mPanel != null)
        {
            Vector4 clip = mStartClip;
            clip.x += offset;
            mPanel.clipRange = clip;
        }
    }

    /// 按下时从头记拖动, 松开时拖过四分之一页就翻页
    public void Press(bool pressed)
    {
        if (pressed)
        {
            mDragX = 0f;
            return;
        }
        // The threshold is a quarter page, 100 for width 400. Dragging left past it goes to the
        // next page, and dragging right past it goes to the previous one.
        if (mDragX < -switchSize / 4)
            SwitchToPage(mPage + 1);
        else if (mDragX > switchSize / 4)
            SwitchToPage(mPage - 1);
    }

    public void Drag(Vector2 delta)
    {
        mDragX += delta.x;
    }
}
