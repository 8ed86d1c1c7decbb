/*
 * Forwards NGUI press and drag messages from a page item to the panel that pages it.
 */
using UnityEngine;

/// <summary>
/// 分页面板里的内容: 把按下和拖动交给 switchablePanel(没有指定时用父物体上的那个).
/// </summary>
public class UISwitchPanelContants : MonoBehaviour
{
    public UISwitchablePanel switchablePanel;

    void Start()
    {
        // Falls back to the nearest UISwitchablePanel up the hierarchy when none is assigned.
        if (switchablePanel == null)
            switchablePanel = NGUITools.FindInParents<UISwitchablePanel>(gameObject);
    }

    void OnPress(bool pressed)
    {
        // Unity still delivers messages to disabled components, so enabled is checked here.
        if (enabled && switchablePanel != null)
            switchablePanel.Press(pressed);
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && switchablePanel != null)
            switchablePanel.Drag(delta);
    }
}
