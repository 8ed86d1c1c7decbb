/*
 * Attaches a tutorial arrow to a target object. It adds itself as a component on the target, so it
 * receives the target's click, and adds the arrow prefab as a child placed by layout and distance.
 * A click is forwarded to GuideArrow.Next as "OnClick"; Remove deletes both the arrow and this
 * component.
 */
using UnityEngine;

/// <summary>
/// 新手引导的箭头标记：挂在引导的目标物体上，显示指向它的箭头；目标被点击时引导进入下一步
/// </summary>
public class GuideMark : MonoBehaviour
{
    public const string PATH = "DynamicPrefabs/Guide/GuideArrow";

    /// <summary>
    /// 箭头的方向
    /// </summary>
    public enum ArrowLayout
    {
        Hori,       //从左边水平指向目标
        Vert,       //从上方竖直指向目标
    }

    private GameObject m_arrow;

    public static GuideMark Create(GameObject target, ArrowLayout layout, float fDistance)
    {
        GuideMark mark = target.AddComponent<GuideMark>();
        mark.m_arrow = AssetBundleLoader.AddChild(target, PATH);
        if (null != mark.m_arrow)
        {
            if (layout == ArrowLayout.Hori)
            {
                // Hori puts the arrow fDistance to the left with no rotation; Vert puts it
                // fDistance above and rotates it -90 degrees. Both use z = -1.
                mark.m_arrow.transform.localPosition = new Vector3(-fDistance, 0f, -1f);
                mark.m_arrow.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            }
            else
            {
                mark.m_arrow.transform.localPosition = new Vector3(0f, fDistance, -1f);
                mark.m_arrow.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
            }
        }
        return mark;
    }

    /// <summary>
    /// 目标被点击
    /// </summary>
    void OnClick()
    {
        // The message name must equal the step's func for GuideArrow to advance.
        GuideArrow.Next(this, "OnClick");
    }

    /// <summary>
    /// 移除箭头
    /// </summary>
    public void Remove()
    {
        if (null != m_arrow)
        {
            Destroy(m_arrow);
        }
        // The component is removed along with the arrow, so the target no longer forwards clicks.
        Destroy(this);
    }
}
