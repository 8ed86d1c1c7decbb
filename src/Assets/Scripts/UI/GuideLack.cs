using UnityEngine;

/// <summary>
/// 资源/条件不足的指引: ELackType 是不足的种类(LackRes.iType), InitIcon 按种类加载它的图标.
/// </summary>
public class GuideLack : MonoBehaviour
{
    public enum ELackType
    {
        ELT_RES = 0,        // 资源(金币, 钻石, ...)
        ELT_BUILD = 1,      // 建筑等级
        ELT_GRADE = 2,      // 等级(1 君主, 2 战队)
        ELT_ITEM = 3,       // 道具
        ELT_ELM = 4,        // 纹章
        ELT_ARMY = 5,       // 武将等级
        ELT_TALENT = 6,     // 天赋
    }

    /// 加载图标: 图集加载后设置sp的图标, 再调用onLoaded
    public static void InitIcon(UISprite sp, ELackType type, int id, AssetBundleLoader.DelegateAtlas onLoaded = null)
    {
        switch (type)
        {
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
                    if (type == ELackType.ELT_RES && CRes.dictIconName.TryGetValue(id, out icon))
                    {
                        s.spriteName = icon;
                    }
                    if (onLoaded != null) onLoaded(atlas, s);
                });
                break;
        }
    }
}
