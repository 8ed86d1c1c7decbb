/*
 * Keys join the state name and the item name, as in "LeftData/hero", and counts add up per key.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 加载计数：每个加载项先 AddInit 登记要加载的数目，加载完成时 SetFinishNum 记上完成的数目，
/// 全部登记的项都完成后 IsInitFinish 为真（战斗界面等全部图集加载完才开始战斗）。
/// </summary>
public class InitState
{
    private Dictionary<string, int> m_dictTotal = new Dictionary<string, int>();
    private Dictionary<string, int> m_dictFinish = new Dictionary<string, int>();

    static string Key(BattleInitState state, string name)
    {
        return state.ToString() + "/" + name;
    }

    /// <summary>
    /// 登记 num 个要加载的项
    /// </summary>
    public void AddInit(BattleInitState state, string name, int num)
    {
        string key = Key(state, name);
        int total;
        m_dictTotal.TryGetValue(key, out total);
        m_dictTotal[key] = total + num;
        // Creates the finish entry so IsInitFinish can index it. An AddInit after completion
        // raises the total and makes IsInitFinish false again.
        if (!m_dictFinish.ContainsKey(key))
            m_dictFinish[key] = 0;
    }

    /// <summary>
    /// 记上完成的 num 个
    /// </summary>
    public void SetFinishNum(BattleInitState state, string name, int num)
    {
        string key = Key(state, name);
        // A completion reported before its AddInit is dropped, so registration has to come first.
        if (!m_dictTotal.ContainsKey(key))
        {
            Debug.LogWarning("InitState: 未登记的加载项 " + key);
            return;
        }
        m_dictFinish[key] = m_dictFinish[key] + num;
    }

    /// <summary>
    /// 登记的项是否都已完成
    /// </summary>
    public bool IsInitFinish()
    {
        foreach (KeyValuePair<string, int> kv in m_dictTotal)
        {
            // Example: AddInit of 2, then one SetFinishNum of 1, gives false; a second
            // SetFinishNum of 1 gives true. With nothing registered, the result is true.
            if (m_dictFinish[kv.Key] < kv.Value)
                return false;
        }
        return true;
    }
}
