/*
 * Toggle goes through the virtual GetPressed, so a subclass that overrides it keeps its own
 * pressed record. Turning a unit on calls Toggle(false) on the previously pressed unit. OnDestroy
 * clears the record only when this unit holds it.
 */
using UnityEngine;

/** 界面单元的基类: 同一时刻只有一个单元处于按下状态(goPressed); 提示框、拖动中的对象放在临时面板(goTemp)中 */
public class Unit : MonoBehaviour
{
    static GameObject mTemp;
    static Unit mPressed;
    Transform mTrans;

    /// 临时面板: 提示框、拖动中的对象的父物体
    public static GameObject goTemp
    {
        get { return mTemp; }
    }

    /// 当前按下的单元
    public static Unit goPressed
    {
        get { return mPressed; }
        protected set { mPressed = value; }
    }

    /// 本类单元的按下记录(派生类可以有自己的一份)
    public virtual Unit GetPressed
    {
        get { return goPressed; }
        protected set { goPressed = value; }
    }

    public Transform cachedTransform
    {
        get
        {
            if (mTrans == null)
            {
                mTrans = transform;
            }
            return mTrans;
        }
    }

    /// 切换按下状态: 按下时放开之前按下的单元
    public virtual void Toggle(bool bToggle)
    {
        Unit prev = GetPressed;
        if (bToggle)
        {
            // Pressing the unit that is already pressed keeps it pressed and releases nothing.
            if (prev != null && prev != this)
            {
                prev.Toggle(false);
            }
            GetPressed = this;
        }
        else if (prev == this)
        {
            GetPressed = null;
        }
    }

    // 销毁时(随窗口关掉)放开按下记录, 同 BaseSlot.DestroyPooled
    void OnDestroy()
    {
        if (GetPressed == this) GetPressed = null;
    }

    /// 在窗口下建立临时面板
    public static void CreateSubPanel(GameObject parent)
    {
        // Each call replaces the static temp panel reference; the previous panel is not destroyed
        // here.
        mTemp = NGUITools.AddChild(parent);
        mTemp.name = "Temp";
        mTemp.AddComponent<UIPanel>();
        mTemp.transform.localPosition = new Vector3(0f, 0f, -100f);
    }
}
