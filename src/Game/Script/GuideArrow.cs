/*
 * Drives the tutorial arrow through an ordered list of steps. Each step names a target object path
 * and the message that completes it. Only one GuideMark exists at a time; Show removes the old
 * mark and attaches a new one to the current step's target, and Next advances when that mark
 * reports the expected message. Pause and Continue hide and re-show the arrow, and the step list,
 * index and mark are static and shared across calls.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 新手引导箭头：按顺序指向界面上的物体，目标响应引导的消息(点击)后指向下一个；
/// 窗口打开时暂停(Pause)，窗口就绪或关闭后继续(Continue)
/// </summary>
public class GuideArrow
{
    /// <summary>
    /// 引导的一步
    /// </summary>
    private class Step
    {
        public GuideStatus status;              //这一步完成后的状态，Final 为引导结束
        public string path;                     //目标物体的层级路径，空为等待一次 Continue(如等窗口关闭)
        public string func;                     //目标响应的消息
        public float fDistance;                 //箭头离目标的距离
        public GuideMark.ArrowLayout layout;    //箭头的方向
    }

    private static List<Step> m_steps = new List<Step>();
    private static int m_iIndex = -1;
    private static bool m_bPause = false;
    private static GuideMark m_mark;

    /// <summary>
    /// 清除所有步骤
    /// </summary>
    public static void Clear()
    {
        // The mark is removed first, so no arrow is left pointing at an old target after the steps
        // are gone.
        RemoveMark();
        m_steps.Clear();
        m_iIndex = -1;
    }

    /// <summary>
    /// 加入一步
    /// </summary>
    /// <param name="param">消息的参数(点击不带参数)</param>
    public static void Insert(GuideStatus status, string path, string func, object param, float fDistance, GuideMark.ArrowLayout layout)
    {
        Step step = new Step();
        step.status = status;
        step.path = path;
        step.func = func;
        step.fDistance = fDistance;
        step.layout = layout;
        m_steps.Add(step);
    }

    /// <summary>
    /// 准备从第一步开始，下次 Continue 时显示
    /// </summary>
    public static void Ready()
    {
        // Unlike Launch, this does not show anything; the first arrow appears on the next
        // Continue.
        m_iIndex = 0;
    }

    /// <summary>
    /// 从第 index 步开始并显示
    /// </summary>
    public static void Launch(int index)
    {
        m_iIndex = index;
        m_bPause = false;
        Show();
    }

    /// <summary>
    /// 暂停：隐藏箭头
    /// </summary>
    public static void Pause()
    {
        m_bPause = true;
        RemoveMark();
    }

    /// <summary>
    /// 继续：显示当前一步
    /// </summary>
    public static void Continue()
    {
        m_bPause = false;
        Show();
    }

    /// <summary>
    /// 目标响应了消息：是当前一步的消息则进入下一步
    /// </summary>
    public static void Next(GuideMark mark, string func)
    {
        // Ignores reports from a mark that is no longer current, from an index outside the list,
        // or with a message other than the step's func; for example, a stale mark's click does
        // nothing.
        if (mark != m_mark || m_iIndex < 0 || m_iIndex >= m_steps.Count || m_steps[m_iIndex].func != func)
        {
            return;
        }
        RemoveMark();
        // A Final step ends the whole guide and clears all steps, instead of advancing.
        if (m_steps[m_iIndex].status == GuideStatus.Final)
        {
            Clear();
            return;
        }
        ++m_iIndex;
        Show();
    }

    private static void Show()
    {
        RemoveMark();
        if (m_bPause || m_iIndex < 0 || m_iIndex >= m_steps.Count)
        {
            return;
        }
        Step step = m_steps[m_iIndex];
        // An empty path only advances the index and shows nothing, so the following step appears
        // on the next Continue.
        if (string.IsNullOrEmpty(step.path))
        {
            ++m_iIndex;
            return;
        }
        GameObject target = GameObject.Find(step.path);
        // If the target is not in the scene yet, no mark is made and the index stays, so a later
        // Continue or Launch tries to find it again.
        if (null != target)
        {
            m_mark = GuideMark.Create(target, step.layout, step.fDistance);
        }
    }

    private static void RemoveMark()
    {
        if (null != m_mark)
        {
            m_mark.Remove();
        }
        m_mark = null;
    }
}
