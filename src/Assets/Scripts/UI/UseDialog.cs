/*
 * Shows a dialog for choosing how many of a bag slot's item to use. Show reads the slot's item
 * data and instantiates the prefab under Unit.goTemp. Its callback calls Init, which fills the
 * name and the held count and wires the two buttons. OK checks the typed amount against that
 * count, sends the item data with iCount set to the amount through MasterMessage "SendUseItem",
 * then destroys the dialog. Cancel only destroys it.
 */
using UnityEngine;

/// <summary>
/// 使用道具的数量对话框: 选择使用背包格子中道具的数量, 确定时发出使用请求.
/// </summary>
public class UseDialog : MonoBehaviour
{
    public const string PATH = "DynamicPrefabs/UIDialog/UseDialog";

    public UILabel lbName;
    public UIInput inputAmount;
    public GameObject btnOK;
    public GameObject btnCancel;

    CMD_G_ItemData mData;

    public static void Show(BagSlot slot)
    {
        // No dialog opens when the slot, its object or the temporary parent is missing.
        if (slot == null || slot.Obj == null || Unit.goTemp == null)
            return;
        CMD_G_ItemData data = slot.Obj.Data;
        AssetBundleLoader.AddChild(Unit.goTemp, PATH, null, delegate(GameObject go)
        {
            go.GetComponent<UseDialog>().Init(data);
        });
    }

    void Init(CMD_G_ItemData data)
    {
        mData = data;
        BaseWnd.InitCollider(gameObject, string.Empty, true);
        G_ItemBase itBase = Item.GetBase(data.iID);
        lbName.text = Item.ColorName(ref itBase);
        inputAmount.text = data.iCount.ToString();
        UIEventListener.Get(btnOK).onClick = OnButtonOK;
        UIEventListener.Get(btnCancel).onClick = delegate(GameObject go) { Destroy(gameObject); };
    }

    void OnButtonOK(GameObject go)
    {
        int amount;
        // Only whole numbers from 1 to iCount pass. With 5 held, "0", "6" or "abc" show the toast
        // and keep the dialog open.
        if (!int.TryParse(inputAmount.text, out amount) || amount <= 0 || amount > mData.iCount)
        {
            Toast.Show(UILabelEx.Format("请输入1到{0}之间的数量", mData.iCount));
            return;
        }
        CMD_G_ItemData useData = mData;
        useData.iCount = amount;
        MasterMessage.Send("SendUseItem", useData);
        Destroy(gameObject);
    }
}
