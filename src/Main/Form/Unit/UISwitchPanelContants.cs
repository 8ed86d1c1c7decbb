using UnityEngine;

/** 可翻页面板中的内容: 挂在格子上, 拖动格子时由面板翻页; 容器开始拖动对象时关闭它(enabled = false) */
public class UISwitchPanelContants : MonoBehaviour
{
}
