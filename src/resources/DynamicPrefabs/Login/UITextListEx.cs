/*
 * Appends each paragraph to a UILabel, joined by line breaks, and keeps at most maxEntries by
 * dropping the oldest. Colour codes are stripped unless the label supports encoding.
 */
using UnityEngine;
using System.Collections.Generic;

//公告、记录的文字列表：逐段加入同一物体上的UILabel
public class UITextListEx : MonoBehaviour
{
    public UILabel textLabel;
    public int maxEntries = 50;
    List<string> mParagraphs = new List<string>();

    public void Add(string text)
    {
        if (textLabel == null) textLabel = GetComponent<UILabel>();
        mParagraphs.Add(DeleteKeyWord(text, textLabel));
        // Only one entry is removed per Add, so lowering maxEntries later shrinks the list by one
        // per call.
        if (mParagraphs.Count > maxEntries) mParagraphs.RemoveAt(0);
        textLabel.text = string.Join("\n", mParagraphs.ToArray());
    }

    //去掉标签显示不了的颜色关键字
    public static string DeleteKeyWord(string text, UILabel label)
    {
        if (text == null) return "";
        return (label != null && label.supportEncoding) ? text : NGUITools.StripSymbols(text);
    }
}
