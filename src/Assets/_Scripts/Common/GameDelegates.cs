/// <summary>
/// Two callback types that return nothing: one receives a MyPopupList and the other takes no
/// arguments.
/// </summary>
public delegate void PopupListInit(MyPopupList popuplist);

public delegate void TurntableEndFun();
