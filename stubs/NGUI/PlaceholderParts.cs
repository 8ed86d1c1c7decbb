// Stands in for NGUI: its components, which a placeholder object may add where the prefab held them.
[assembly: UnityEngine.PlaceholderParts(typeof(UIWidget), typeof(UITweener), typeof(UIAtlas), typeof(UIButton), typeof(UIButtonMessage),
	typeof(UIButtonScale), typeof(UICamera), typeof(UICheckbox), typeof(UIDragObject), typeof(UIDragPanelContents), typeof(UIDraggablePanel),
	typeof(UIEventListener), typeof(UIFont), typeof(UIGrid), typeof(UIImageButton), typeof(UIInput), typeof(UIPanel), typeof(UIPopupList),
	typeof(UIScrollBar), typeof(UISlider), typeof(UITable), typeof(NGUIDebug))]
