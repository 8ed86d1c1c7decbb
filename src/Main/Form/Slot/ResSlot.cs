/*
 * Slot holding a resource ID and count; a click toggles the press state and shows a resource
 * tooltip.
 */
using UnityEngine;

/** 资源格子: 对象是CRes(G_Resource) */
public class ResSlot : Slot<CRes, G_Resource>
{
    public override string strObj { get { return "DynamicPrefabs/UIUnit/CRes"; } }

    /// 放入资源(资源ID, 数量)
    public CRes AddObj(int id, int count = 0)
    {
        return AddObj(new G_Resource() { iID = id, iCount = count });
    }

    // 点击: 按下格子, 显示资源提示
    protected override void OnClick()
    {
        base.OnClick();
        BaseTip.Hide(null);
        if (this.Obj != null)
        {
            this.Obj.ToolTip(Unit.goTemp);
        }
    }

    /// 在parent下加载资源格子, 放入资源(id, count)
    public static void Create(GameObject parent, int id, int count, DelegateCreated onCreated = null)
    {
        // The slot itself reuses the ItemSlot prefab path, while the object inside comes from the
        // CRes prefab that strObj returns.
        Create<ResSlot>(parent, new G_Resource() { iID = id, iCount = count }, "DynamicPrefabs/UIUnit/ItemSlot", onCreated);
    }
}
