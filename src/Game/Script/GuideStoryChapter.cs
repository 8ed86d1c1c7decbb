/*
 * Finds a story script whose trigger matches a condition and prepares its dialog text. The
 * condition lines are dropped and the text is cut off at the post-event marker; the text is then
 * passed back to GuideStory to play.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PVP
{
    /// <summary>
    /// 剧情章节：在章节剧本中查找满足触发条件的剧情，并播放
    /// </summary>
    public class GuideStoryChapter
    {
        /// <summary>
        /// 查找满足条件的剧情，param.content 为剧情的文本(去掉条件行，到战后事件“$”为止)
        /// </summary>
        /// <param name="param">找到的剧情</param>
        /// <param name="cond">触发条件</param>
        /// <param name="val">条件的参数</param>
        /// <returns>是否找到</returns>
        public static bool FindStroyScript(ref GuideDialog.Param param, GuideStory.Cond cond, params int[] val)
        {
            string strDlg;
            if (!GuideStory.FindStroyScript(out strDlg, cond, val))
            {
                return false;
            }

            List<string> lines = new List<string>();
            // Splits on both CR and LF and drops empty entries, so CRLF text gives no blank lines.
            foreach (string line in strDlg.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // For example, "@cond", "A: hi", "$after" yields only "A: hi": "@" lines are
                // skipped and a "$" line ends the text.
                if (line.StartsWith("@"))
                {
                    continue;
                }
                if (line.StartsWith("$"))
                {
                    break;
                }
                lines.Add(line.Trim());
            }
            param.content = string.Join("\n", lines.ToArray());
            return true;
        }

        /// <summary>
        /// 播放找到的剧情对话
        /// </summary>
        /// <param name="cond">触发条件</param>
        /// <param name="param">FindStroyScript 找到的剧情</param>
        public static void CreateStory(GuideStory.Cond cond, GuideDialog.Param param)
        {
            // Only the filtered content is passed on, so FindStroyScript must have filled param
            // first.
            GuideStory.CreateStory(cond, param.content);
        }
    }
}
