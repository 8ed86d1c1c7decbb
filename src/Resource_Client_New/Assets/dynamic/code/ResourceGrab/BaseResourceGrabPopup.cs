using UnityEngine;

/// <summary>
/// 资源争夺弹出界面的基类
/// </summary>
public class BaseResourceGrabPopup : BaseWnd
{
    /// <summary>
    /// 用界面当前的数据刷新显示
    /// </summary>
    public virtual void UpdateDisplayIn()
    {
    }
}
