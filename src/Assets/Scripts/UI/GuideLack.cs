/*
 * Shows a row of lacking requirements and loads an icon suited to each kind. Ready takes a LackRes
 * array, creates one centred IconValue per entry and makes the background close the panel.
 * InitIcon picks the atlas by lack kind and calls onLoaded after that atlas loads.
 */
using UnityEngine;

/// <summary>
/// 资源/条件不足的提示面板(MessageBox.ShowLackPanel): 列出缺少的各项; ELackType 是不足的种类(LackRes.iType), InitIcon 按种类加载图标.
/// </summary>
public class GuideLack : MonoBehaviour
{
    const float ICON_WIDTH = 80f;

    public GameObject goItems;  // 缺少的各项

    public enum ELackType
    {
        ELT_RES = 0,        // 资源(金币, 钻石, ...)
        ELT_BUILD = 1,      // 建筑等级
        ELT_ELM = 2,        // 纹章
        ELT_ITEM = 3,       // 道具
        ELT_GRADE = 4,      // 等级(1 君主, 2 战队)
        ELT_ARMY = 5,       // 武将等级
        ELT_TALENT = 6,     // 天赋
    }

    // MessageBox.ShowLackPanel 加载面板后: 每项缺少的资源/道具一个 IconValue, 点背景关闭
    void Ready(object param)
    {
        LackRes[] reses = (LackRes[])param;
        BaseWnd.InitCollider(gameObject, "OnClose", true);
        for (int i = 0; i < reses.Length; i++)
        {
            // Centres the row: 3 entries give x = -80, 0, 80, and 2 give -40, 40. x is declared
            // inside the loop, so each callback keeps its own value.
            float x = (i - (reses.Length - 1) / 2f) * ICON_WIDTH;
            IconValue.Create(goItems, (ELackType)reses[i].iType, reses[i].iID, reses[i].iCount, delegate(GameObject go)
            {
                go.transform.localPosition = new Vector3(x, 0f, 0f);
            });
        }
    }

    void OnClose()
    {
        Destroy(gameObject);
    }

    /// 加载图标: 图集加载后设置sp的图标, 再调用onLoaded
    public static void InitIcon(UISprite sp, ELackType type, int id, AssetBundleLoader.DelegateAtlas onLoaded = null)
    {
        switch (type)
        {
            // Items and emblems share the item icon atlas and take the sprite name from the item's
            // szIcon.
            case ELackType.ELT_ITEM:
            case ELackType.ELT_ELM:
                {
                    G_ItemBase itBase = Item.GetBase(id);
                    AssetBundleLoader.LoadAtlas("DynamicPrefabs/Icon/ICOItem", sp, delegate(UIAtlas atlas, UISprite s)
                    {
                        s.spriteName = Converter.Bytes2String(itBase.szIcon);
                        if (onLoaded != null) onLoaded(atlas, s);
                    });
                }
                break;
            case ELackType.ELT_ARMY:
                {
                    G_Army army = new G_Army();
                    ScriptInfo.GetArmyBase(id, ref army);
                    // Loads the unit's avatar atlas and leaves spriteName unchanged.
                    AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + Converter.RealTrim(ref army.cResource), sp, delegate(UIAtlas atlas, UISprite s)
                    {
                        if (onLoaded != null) onLoaded(atlas, s);
                    });
                }
                break;
            default:
                AssetBundleLoader.LoadAtlas("Atlas/UI/UICommon", sp, delegate(UIAtlas atlas, UISprite s)
                {
                    string icon;
                    // Resource IDs missing from CRes.dictIconName, and the ELT_BUILD and
                    // ELT_TALENT kinds, get the common atlas with spriteName unchanged.
                    if (type == ELackType.ELT_RES && CRes.dictIconName.TryGetValue(id, out icon))
                    {
                        s.spriteName = icon;
                    }
                    else if (type == ELackType.ELT_GRADE)
                    {
                        s.spriteName = CRes.dictIconName[10];   // 等级(君主, 战队): 经验的图标
                    }
                    if (onLoaded != null) onLoaded(atlas, s);
                });
                break;
        }
    }
}
