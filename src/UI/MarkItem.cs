using UnityEngine;

/// <summary>
/// 可以被点选的标记项(点击时通知 ClickMark).
/// </summary>
public class MarkItem : MonoBehaviour
{
}
