using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 新手提示：主界面提示栏(PromptList)里的提示
/// </summary>
public class GuidePrompt
{
    /// 提示栏，提示栏销毁时置空
    public static GameObject PromptPanel;

    /// 下一场战斗里要提示的新技能(领主技能栏的第 1~3 个)，-1 为没有
    public static int battleShowNewSkill = -1;

    /// 当前的提示：提示名 -> 提示对象
    private static XMap<string, List<object>> mPrompts = new XMap<string, List<object>>();

    /// 提示：战队限时BOSS的战斗还没打完，可回到战斗窗口
    public static void PromptFTTimeBossWnd()
    {
        AddPrompt("限时BOSS", "WndClanTimeBossBattle");
    }

    /// 提示：战队有新的战报(count 为战报数)
    public static void PromptSpotEvent(int count)
    {
        AddPrompt("战队战报", count);
    }

    static void AddPrompt(string name, object obj)
    {
        List<object> list;
        if (!mPrompts.TryGetValue(name, out list))
        {
            list = new List<object>();
            mPrompts.Add(name, list);
        }
        list.Add(obj);
    }

    /// 清除所有提示
    public static void RemoveAll()
    {
        mPrompts.Clear();
    }
}
