/*
 * Task callback delegates and plain records of task progress.
 */
using UnityEngine;
using System.Runtime;

/// <summary>
/// Callers invoking through this type may leave out bOpenWnd, which then arrives as false.
/// </summary>
public delegate void TaskGuideFun(object info, bool bOpenWnd = false);
public delegate void TaskMsgReciveFun(E_TaskMsgType eTaskType, object param);

public struct TaskRecode
{
    public int iTaskType;
    public int iTargetType;
    public int iTargetGrade;
}

public struct TaskDuplicate
{
    public int worldID;
    public int sceneID;
    public int difficulty;
    public int totalTimes;
    public int currentTimes;
}

public struct SubTaskInfo
{
    public int iSubID;
    public int iType;
    public int iDoneTime;
    public int iTotalTime;
}
