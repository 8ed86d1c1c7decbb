/*
 * Keeps the list of prompts shown in the main screen's prompt panel. Each prompt kind maps to the
 * objects that raised it. Adding an object that is already present does nothing, and a kind is
 * dropped once its list is empty. Every change rebuilds the panel's label text with one line per
 * kind.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 新手提示：主界面提示栏(PromptList)里的提示。某类事件发生在某个对象上(建筑、工人...)时加一条，
/// 玩家处理了该对象(RefreshPrompt)时去掉
/// </summary>
public class GuidePrompt
{
    /// 提示栏，提示栏销毁时置空
    public static GameObject PromptPanel;

    /// 进入战斗后要展示的新技能(技能栏序号，从1开始)，-1 为没有
    public static int battleShowNewSkill = -1;

    /// 当前的提示：提示名 -> 提示对象
    private static XMap<string, List<object>> mPrompts = new XMap<string, List<object>>();

    private const string SPOT_EVENT = "战队战报";
    private const string FT_TIME_BOSS = "限时BOSS";

    /// <summary>
    /// 加一条提示
    /// </summary>
    private static void AddPrompt(string kind, object target)
    {
        // The kind's list is created on first use; Contains uses Equals, so a boxed building ID
        // added twice is kept only once.
        List<object> targets;
        if (!mPrompts.TryGetValue(kind, out targets))
        {
            targets = new List<object>();
            mPrompts.Add(kind, targets);
        }
        if (!targets.Contains(target))
        {
            targets.Add(target);
        }
        UpdatePanel();
    }

    /// <summary>
    /// 提示已处理：去掉 kind 类在 target 上的提示，target 为空时去掉 kind 类的全部提示
    /// </summary>
    public static void RefreshPrompt(string kind, object target = null)
    {
        List<object> targets;
        if (!mPrompts.TryGetValue(kind, out targets))
        {
            return;
        }
        // A null target clears the whole kind, which PromptSpotEvent relies on to replace its
        // count.
        if (target == null)
        {
            targets.Clear();
        }
        else
        {
            targets.Remove(target);
        }
        // Removing the empty list keeps UpdatePanel from showing a line with a count of zero.
        if (targets.Count == 0)
        {
            mPrompts.Remove(kind);
        }
        UpdatePanel();
    }

    /// <summary>
    /// 战队有 iCount 条新战报(资源点争夺)，0 为没有
    /// </summary>
    public static void PromptSpotEvent(int iCount)
    {
        // The single stored object is the report count itself; for example, PromptSpotEvent(3)
        // clears the old entry and stores 3, and the panel then shows "战队战报 x3".
        RefreshPrompt(SPOT_EVENT);
        if (iCount > 0)
        {
            AddPrompt(SPOT_EVENT, iCount);
        }
    }

    /// <summary>
    /// 建筑可以收获（点了收获后 BuildingModel 以建筑ID去掉）
    /// </summary>
    public static void PromptHarvest(BuildingDataInfo building)
    {
        AddPrompt("收获了!", building.iBuildingID);
    }

    /// <summary>
    /// 工人遇到事件（处理后 Worker 去掉）
    /// </summary>
    public static void PromptWorkerEvent(Worker worker)
    {
        AddPrompt("工人事件", worker);
    }

    /// <summary>
    /// 战队限时BOSS的战斗还没打完，可回到战斗窗口
    /// </summary>
    public static void PromptFTTimeBossWnd()
    {
        AddPrompt(FT_TIME_BOSS, "WndClanTimeBossBattle");
    }

    /// <summary>
    /// 清除所有提示
    /// </summary>
    public static void RemoveAll()
    {
        mPrompts.Clear();
        UpdatePanel();
    }

    /// <summary>
    /// 提示栏逐行显示提示：提示名和个数
    /// </summary>
    private static void UpdatePanel()
    {
        // No panel means no display update, but the prompts are still kept and appear on the next
        // change after a panel is assigned.
        if (PromptPanel == null)
        {
            return;
        }
        UILabel label = PromptPanel.GetComponentInChildren<UILabel>();
        if (label == null)
        {
            return;
        }
        List<string> lines = new List<string>();
        foreach (string kind in mPrompts.Keys)
        {
            int iCount = mPrompts[kind].Count;
            // For spot events the count is read from the stored value, not from the list length,
            // which is always 1.
            if (kind == SPOT_EVENT)
            {
                iCount = (int)mPrompts[kind][0];
            }
            // A count of 1 shows only the kind name; for example, two harvestable buildings show
            // "收获了! x2".
            lines.Add(iCount > 1 ? UILabelEx.Format("{0} x{1}", kind, iCount) : kind);
        }
        label.text = string.Join("\n", lines.ToArray());
    }
}
