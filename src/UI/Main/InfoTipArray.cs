using UnityEngine;

/// <summary>
/// 布阵窗口的说明面板(按下"详情"按钮时显示).
/// </summary>
public class InfoTipArray : MonoBehaviour
{
}
