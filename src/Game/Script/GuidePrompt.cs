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

    /// 清除所有提示
    public static void RemoveAll()
    {
        mPrompts.Clear();
    }
}
