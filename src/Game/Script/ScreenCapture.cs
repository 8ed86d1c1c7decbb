using UnityEngine;

/// <summary>
/// 截屏：截屏进行中时 CaptureFlag 为 true，此时不切换场景
/// </summary>
public class ScreenCapture
{
    public static bool CaptureFlag = false;
}
