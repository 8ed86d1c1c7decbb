using UnityEngine;

/// <summary>
/// 任务列表界面
/// </summary>
public class TaskListPanel : MasterWnd
{
    /// <summary>
    /// 回到城镇后继续任务引导(EventNetMsg 在别的场景追踪城镇任务时先回城镇)
    /// </summary>
    public static bool m_bHasGuide = false;
}
