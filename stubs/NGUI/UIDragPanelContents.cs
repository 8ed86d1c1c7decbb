// Stands in for NGUI's UIDragPanelContents: pressing and dragging this object drags its draggable panel.
using UnityEngine;

/// <summary>
/// Unlike NGUI, OnScroll is not passed on.
/// </summary>
public class UIDragPanelContents : MonoBehaviour
{
	[HideInInspector] public UIDraggablePanel draggablePanel;	// null: the one in the parents (not filled on a placeholder)

	void Start()
	{
		if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
	}

	void OnPress(bool pressed)
	{
		if (enabled && gameObject.activeInHierarchy && draggablePanel != null) draggablePanel.Press(pressed);
	}

	void OnDrag(Vector2 delta)
	{
		if (enabled && gameObject.activeInHierarchy && draggablePanel != null) draggablePanel.Drag(delta);
	}
}
