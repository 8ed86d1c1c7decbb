/*
 * Turns game events into scripted story dialogue. Events such as task changes, battle start or end
 * and the opening sequence are mapped to a condition plus numeric keys, and a script block
 * matching them is looked up and shown. The chapter text is read once from the data path and
 * cached in static fields. It is then scanned for blocks between "<--" and "-->" whose
 * "@condition" line carries the same numbers, and any further "@" lines in the block must pass
 * CheckCond. CreateStory turns a block's "role:text" lines into GuideDialog entries and shows
 * them, while the event methods hand lookup and display to GuideStoryChapter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;
using Engine;
using PVP;


/// <summary>
///  游戏剧情数据
/// </summary>
public class GuideStory
{
    //当前章节
    private static string currChapter;
    //当前剧本的内容
    private static string storyContent;


    /// <summary>
    /// 剧本的触发条件
    /// </summary>
    public enum Cond
    {
        /// <summary>
        /// none is 0 and each trigger is a distinct power of two, so the values can be combined as
        /// bit flags; FinishBattle uses none as its starting value before a result is mapped.
        /// </summary>
        none,
        触发任务 = 0x0001,
        接受任务 = 0x0002,
        进行任务 = 0x0004,
        达成任务 = 0x0008,
        提交任务 = 0x0010,
        战斗开始 = 0x0020,
        战斗胜利 = 0x0040,  //该触发条件以及以下相关条件用于检测战斗事件。
        战斗失败 = 0x0080,  //如果是剧情关卡，及时RetVal返回的是Battle的Key，
        战斗平局 = 0x0100,  //但是剧本的关卡检测只能用DungeonID
        片头动画 = 0x0200,
        开场对话 = 0x0400,
    }
    //剧情条件字典
    public static readonly Dictionary<string, object> dictCond = new Dictionary<string, object>{ { "触发任务", (int)Cond.触发任务 }, { "接受任务", (int)Cond.接受任务 }, { "进行任务", (int)Cond.进行任务 }, { "达成任务", (int)Cond.达成任务 }, { "提交任务", (int)Cond.提交任务 }, { "战斗开始", (int)Cond.战斗开始 }, { "战斗胜利", (int)Cond.战斗胜利 }, { "战斗失败", (int)Cond.战斗失败 }, { "战斗平局", (int)Cond.战斗平局 }, { "片头动画", (int)Cond.片头动画 }, { "开场对话", (int)Cond.开场对话 } };
    //剧情目标字典
    public static readonly Dictionary<string, object> dictTodo = new Dictionary<string, object>{ { "引导任务", 1 }, { "提示任务", 2 }, { "引导执行任务", 3 }, { "提示执行任务", 4 }, { "引导完成任务", 5 }, { "提示完成任务", 6 }, { "引导领取任务", 7 }, { "提示领取任务", 8 }, { "启动战斗", 9 }, { "开启功能", 10 }, { "开场战斗动画", 11 }, { "创建角色", 12 }, { "进入副本", 13 } };

    /// <summary>
    /// 读取一个章节文件
    /// </summary>
    /// <param name="strChatper"> 章节文件名字</param>
    /// <returns>"Chapter-"+ID</returns>
    public static string ReadChatperByName(string strChatper)
    {
        // Once any chapter text is cached it is returned as is, whatever name is passed; only an
        // empty cache leads to a file read.
        if (storyContent == null || storyContent == string.Empty)
        {
            // Chapters live in the data path's story folder with a .bytes extension, e.g.
            // "Chapter-1" reads ".../story/Chapter-1.bytes".
            string strPath = UpdateScene.GetDataPath() + "/story/";

            if (currChapter != strChatper || string.IsNullOrEmpty(storyContent))
            {
                currChapter = strChatper;

                // When AssetBundleLoader.Singleton is set, the file's bytes are passed through
                // CLZF2.DllDecompress and decoded as UTF-8; otherwise the file is read as plain
                // text.
                if (AssetBundleLoader.Singleton)
                {
                    storyContent = Encoding.UTF8.GetString(CLZF2.DllDecompress(File.ReadAllBytes(strPath + strChatper + ".bytes")));
                }
                else
                {
                    storyContent = File.ReadAllText(strPath + strChatper + ".bytes");
                }
            }
        }
        return storyContent;
    }

    /// <summary>
    /// 根据剧本文本数据，初始化剧本数据
    /// </summary>
    /// <param name="cond">触发条件</param>
    /// <param name="strData">剧本文本</param>
    public static void CreateStory(Cond cond, string strData)
    {
        // CR and LF are both separators and empty entries are removed, so blank lines vanish and
        // CRLF and LF files parse the same.
        string[] array = strData.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

        GuideDialog.Param param = new GuideDialog.Param();
        param.dlgList = new List<GuideDialog.Dialog>();

        for (int i = 0; i < array.Length; ++i)
        {
            // "@" lines are the block's trigger conditions, already matched during lookup, and a
            // "$" line ends the dialogue part so everything after it is ignored.
            if (array[i].StartsWith("@"))
            {
                //条件行，跳过
            }
            else if (array[i].StartsWith("$"))
            {
                //战后事件，对话到此结束
                break;
            }
            else
            {
                //读取对话信息
                string[] divi = array[i].Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                // The split drops empty pieces, so a line without text on both sides of ':' fails
                // here and the method returns without showing anything, discarding dialogues
                // parsed so far; only the piece after the first ':' is kept, e.g. "A:x:y" yields
                // text "x".
                if (divi.Length < 2)
                {
                    Debug.LogError("Story: Parse Script Error.");
                    return;
                }
                else
                {
                    string strRole = divi[0];
                    // "%player" becomes the name from the character creation panel while
                    // PlayerData.MyData is still null, otherwise the town master's name.
                    string strDlg = divi[1].Replace("%player", PlayerData.MyData == null?CreateLordsPanel.RoleName:TownMain.MasterName);
                    string strSprite = string.Empty;
                    // The protagonist role "主角" takes the player's name and a bust sprite chosen
                    // by occupation, e.g. occupation 2 gives "DynamicPrefabs/Bust/bsx_2".
                    if (strRole == "主角")
                    {
                        strRole = PlayerData.MyData == null?CreateLordsPanel.RoleName:TownMain.MasterName;
                        strSprite = "DynamicPrefabs/Bust/bsx_" + (PlayerData.MyData == null?CreateLordsPanel.RoleOccupation:TownMain.MasterInfo.iOccupation);
                    }
                    else
                    {
                        // Other roles may be written "name|sprite": "Guide|npc01" gives role
                        // "Guide" and sprite "DynamicPrefabs/Bust/npc01"; without a '|' part no
                        // sprite is set.
                        string[] roleDivi = strRole.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        strRole = roleDivi[0];
                        if (roleDivi.Length > 1)
                        {
                            strSprite = "DynamicPrefabs/Bust/" + roleDivi[1];
                        }
                        else
                        {
                            strSprite = string.Empty;
                        }
                    }
                    param.dlgList.Add(GuideDialog.CreateDialog(strRole, strSprite, strDlg, null));
                }
            }
        }
        // 特殊处理
        if (cond == Cond.战斗开始)
        {
            param.after = GuideDialog.AfterDlg.StartBattle;
        }
        GuideDialog.Show(param, cond == Cond.战斗开始);
    }

    /// <summary>
    /// 任务状态变化时，触发相关剧情
    /// </summary>
    /// <param name="taskID"></param>
    public static void ToggleTask(int taskID)
    {
        // Each event method follows this pattern: an empty Param is filled for the condition and
        // keys, and a story is shown only when a script matched; otherwise the event passes
        // silently.
        GuideDialog.Param param = new GuideDialog.Param();
        if (GuideStoryChapter.FindStroyScript(ref param, Cond.触发任务, taskID))
        {
            GuideStoryChapter.CreateStory(Cond.触发任务, param);
        }
    }

    /// <summary>
    /// 点击任务面板领取任务时，触发相关剧情
    /// </summary>
    /// <param name="taskID"></param>
    public static bool AcceptTask(int taskID)
    {
        GuideDialog.Param param = new GuideDialog.Param();
        // The result is returned so the caller learns whether accepting the task opened a story.
        bool bRet = GuideStoryChapter.FindStroyScript(ref param, Cond.接受任务, taskID);

        if (bRet)
        {
            GuideStoryChapter.CreateStory(Cond.接受任务, param);
        }
        return bRet;
    }

    /// <summary>
    /// 子任务目标完成时，触发相关剧情
    /// </summary>
    /// <param name="subTaskID"></param>
    public static void AccomplishSubTask(int subTaskID)
    {
        GuideDialog.Param param = new GuideDialog.Param();
        if (GuideStoryChapter.FindStroyScript(ref param, Cond.达成任务, subTaskID))
        {
            GuideStoryChapter.CreateStory(Cond.达成任务, param);
        }
    }

    /// <summary>
    /// 点击任务面板提交任务时，触发相关剧情
    /// 
    /// </summary>
    /// <param name="taskID"></param>
    public static void FinishTask(int taskID)
    {
        GuideDialog.Param param = new GuideDialog.Param();
        if (GuideStoryChapter.FindStroyScript(ref param, Cond.提交任务, taskID))
        {
            GuideStoryChapter.CreateStory(Cond.提交任务, param);
        }
    }

    /// <summary>
    /// 战斗开始事件
    /// 
    /// </summary>
    /// <param name="WorldID"></param>
    /// <param name="DungeonID"></param>
    public static void StartBattle(int WorldID, int DungeonID)
    {
        GuideDialog.Param param = new GuideDialog.Param();
        // Script keys are one higher than the IDs passed in, e.g. WorldID 0 and DungeonID 2 are
        // looked up as "1 3"; with no matching script the battle is loaded at once.
        if (GuideStoryChapter.FindStroyScript(ref param, Cond.战斗开始, WorldID + 1, DungeonID + 1))
        {
            GuideStoryChapter.CreateStory(Cond.战斗开始, param);
        }
        else
        {
            DuplicateMessage.LoadBattle();
        }
    }

    /// <summary>
    /// 战斗结束事件，获取战斗事件用于查找剧情
    /// </summary>
    /// <param name="WorldID"></param>
    /// <param name="DungeonID"></param>
    /// <param name="Result"></param>
    public static void FinishBattle(int WorldID, int DungeonID, int Result)
    {
        Cond cond = Cond.none;
        // Result 2 maps to victory, 1 to defeat and 3 to draw; any other value returns without a
        // lookup.
        switch (Result)
        {
            case 2:
                {
                    cond = Cond.战斗胜利;
                }
                break;
            case 1:
                {
                    cond = Cond.战斗失败;
                }
                break;
            case 3:
                {
                    cond = Cond.战斗平局;
                }
                break;
            default:
                {
                    return;
                }
        }
        GuideDialog.Param param = new GuideDialog.Param();
        if (GuideStoryChapter.FindStroyScript(ref param, cond, WorldID + 1, DungeonID + 1))
        {
            GuideStoryChapter.CreateStory(cond, param);
        }
    }

    /// <summary>
    /// 主城开场活动事件
    /// </summary>
    /// <param name="step"></param>
    public static void OpeningDialog(int step)
    {
        GuideDialog.Param param = new GuideDialog.Param();
        if (GuideStoryChapter.FindStroyScript(ref param, Cond.开场对话, step))
        {
            GuideStoryChapter.CreateStory(Cond.开场对话, param);
        }
    }


    //类内部公用函数，查找满足条件的对话字符串
    public static bool FindStroyScript(out string strDlg, Cond cond, params int[] val)
    {
        // The values are joined for the log, e.g. 战斗开始 with {1, 3} logs "战斗开始 1 3".
        string strText = string.Empty;
        foreach (int i in val)
        {
            strText += " " + i;
        }
        Debug.Log(cond.ToString() + strText);

        // Lookups always read "Chapter-1", which ReadChatperByName caches after the first call.
        string strTest = GuideStory.ReadChatperByName("Chapter-1");

        strDlg = null;

        int start = 0;
        int end = 0;
        bool bFind = false;

        strDlg = null;
        while (true)
        {
            // start is a position in the whole text; each pass takes the next block between "<--"
            // and "-->" and the search stops when either marker is missing.
            start = strTest.IndexOf("<--", start);
            if (start < 0)  break;


            start += "<--".Length;
            end = strTest.IndexOf("-->", start);
            if (end < 0)    break;

            string subString = strTest.Substring(start, end - start).Trim();

            // start is reused here as a position inside the block and is set back to end before
            // the next pass; the enum name forms the tag, e.g. "@战斗开始".
            start = subString.IndexOf("@" + cond);
            if (start >= 0)
            {
                // The condition line must be followed by a newline inside the trimmed block,
                // otherwise condEnd is -1 and Substring throws.
                int condEnd = subString.IndexOf("\n", start);
                string condLine = subString.Substring(start, condEnd - start).Trim();
                string[] condArray = condLine.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                // The line must carry exactly as many numbers as val, compared in order: "@战斗开始 1
                // 3" matches {1, 3} but not {1} or {3, 1}; a non-numeric token makes Int32.Parse
                // throw.
                if (val.Length == condArray.Length - 1)
                {
                    bFind = true;
                    for (int j = 1; j < condArray.Length; ++j)
                    {
                        int iTest = Int32.Parse(condArray[j]);

                        if (val[j - 1] != iTest)
                        {
                            bFind = false;
                            break;
                        }
                    }
                    if (bFind)
                    {
                        string[] array = subString.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                        if (array != null)
                        {
                            int[] _val;
                            string _str;

                            // Lines from index 1 on are checked, so the block's first line is
                            // exempt; every other "@" line, including the matched one if it is not
                            // first, must pass CheckCond, and its name is looked up in dictCond,
                            // where an unknown name throws KeyNotFoundException.
                            for (int i = 1; i < array.Length; ++i)
                            {
                                if (array[i].StartsWith("@"))
                                {
                                    condArray = array[i].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                    _val = new int[condArray.Length - 1];

                                    _str = string.Empty;
                                    for (int j = 1; j < condArray.Length; ++j)
                                    {
                                        _val[j - 1] = Int32.Parse(condArray[j]);
                                        _str += " " + _val[j - 1];
                                    }

                                    if (!GuideStory.CheckCond((int)GuideStory.dictCond[condArray[0].Substring(1)], _val))
                                    {
                                        bFind = false;
                                        break;
                                    }
                                }
                            }

                            // A failed extra condition moves on to the next block instead of
                            // ending the search.
                            if (!bFind)
                            {
                                start = end;
                                continue;
                            }
                            // The whole block is returned, condition lines included; CreateStory
                            // skips "@" lines and stops at "$".
                            strDlg = subString;
                            
                            return true;
                        }
                    }
                }
            }
            start = end;
        }
        // No matching block leaves strDlg null.
        return false;
    }

    //类外部公用函数
    //剧情判断条件
    public static bool CheckCond(int cond, int[] val)
    {
        // Only 进行任务 with exactly one value can succeed, returning whether that task ID is a key of
        // TASKS.m_taskData; every other condition, and null or other-length values, give false.
        switch ((Cond)cond)
        {
            case Cond.进行任务:
                {
                    if (val != null && val.Length == 1)
                        return TASKS.m_taskData.ContainsKey(val[0]);    //该任务处于进行状态
                }
                break;
            default:
                {
                    break;
                }
        }

        return false;
    }

    /// <summary>
    /// 剧本的单元:对话和动作
    /// </summary>
    public struct Dialog
    {
        public string Role;             ///< 角色
        public string Content;          ///< 对话内容
    }
}
