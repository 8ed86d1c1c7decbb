/*
 * Shows a toast with a sub-task's name and description, looked up by sub-task ID.
 */
using UnityEngine;

/// <summary>
/// 任务列表中的子任务
/// </summary>
public class SubTaskItem : MonoBehaviour
{
    /// <summary>
    /// 告诉玩家子任务要去哪里做：子任务的名字和说明
    /// </summary>
    /// <param name="iSubTaskID">子任务ID</param>
    public static void FindDestination(int iSubTaskID)
    {
        G_TaskSubTask subTask = new G_TaskSubTask();
        // A zero return from the lookup means no such sub-task, so a "no trackable task" toast is
        // shown instead.
        if (0 == ScriptInfo.GetSubTaskInfo(iSubTaskID, ref subTask))
        {
            Toast.Show(UILabelEx.Get("当前没有可追踪任务！"));
            return;
        }
        // The name and description are byte arrays in the table and are converted to strings
        // before formatting.
        Toast.Show(UILabelEx.Format("{0}：{1}", ChatInput.BytesToString(subTask.cTaskName), ChatInput.BytesToString(subTask.cTaskDesc)));
    }
}
