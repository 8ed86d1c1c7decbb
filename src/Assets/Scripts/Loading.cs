/*
 * LoadLevel records the target scene name in NextLevelName and then switches with
 * Application.LoadLevel. PreloadSceneMusic loads a clip from Resources by scene name.
 */
using UnityEngine;

/// <summary>
/// 切换场景
/// </summary>
public class Loading
{
    public static string NextLevelName = string.Empty;

    public static void LoadLevel(string strLevel)
    {
        NextLevelName = strLevel;
        Application.LoadLevel(strLevel);
    }

    /// <summary>
    /// 预载场景音乐
    /// </summary>
    public static AudioClip PreloadSceneMusic(string strLevel)
    {
        // The as cast yields null when no AudioClip exists at Music/<scene>.
        return Resources.Load("Music/" + strLevel, typeof(AudioClip)) as AudioClip;
    }
}
