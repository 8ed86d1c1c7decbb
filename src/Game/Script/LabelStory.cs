/*
 * Types out a text on a label one character at a time, at a set interval, and can finish it at
 * once.
 */
using UnityEngine;

/// <summary>
/// 剧情文字：逐字显示一段文字
/// </summary>
public class LabelStory : MonoBehaviour
{
    public UILabel mLabel;              //显示文字的标签

    private string mText = string.Empty;    //整段文字
    private int mCount = 0;                 //已显示的字数
    private float mInterval = 0.05f;        //每字间隔(秒)
    private float mTime = 0f;

    void Update()
    {
        if (IsEnd())
        {
            return;
        }
        mTime += Time.deltaTime;
        // Several characters can appear in one frame; with interval 0.05 and a 0.12 s frame, two
        // characters are added and 0.02 s carries over.
        while (mTime >= mInterval && mCount < mText.Length)
        {
            mTime -= mInterval;
            ++mCount;
        }
        mLabel.text = mText.Substring(0, mCount);
    }

    /// 开始逐字显示一段文字
    public void SetText(string text, float interval)
    {
        // A null text becomes empty, which IsEnd treats as already finished.
        mText = text ?? string.Empty;
        mInterval = interval;
        mCount = 0;
        mTime = 0f;
        mLabel.text = string.Empty;
    }

    /// 立即显示整段文字
    public void DisplayText()
    {
        mCount = mText.Length;
        mLabel.text = mText;
    }

    /// 整段文字是否已显示完
    public bool IsEnd()
    {
        return mCount >= mText.Length;
    }
}
