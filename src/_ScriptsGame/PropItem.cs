/*
 * Shows an icon and a count for a typed value. Items take their name and icon from item base data,
 * loading from the UICommon atlas when listed in m_costItemName and from the item icon atlas
 * otherwise. Any other value treats iID as a resource type, with its name from m_itemName and its
 * icon from GetIconName. Sprite names and sizes are set in asynchronous atlas callbacks, while the
 * label text is set at once.
 */
using UnityEngine;

/// <summary>
/// 资源/道具和数量的显示(图标 + 数量): SetInfoNew 按 G_NomalValue(类型, ID, 数量)显示.
/// </summary>
public class PropItem : MonoBehaviour {

	/// 资源名称(资源ID -> 名称)
	public static readonly XMap<int, string> m_itemName = new XMap<int, string>()
	{
		{(int)E_PropItemType.eGold, "金币"},
		{(int)E_PropItemType.eDiamond, "钻石"},
		{(int)E_PropItemType.eWorker, "工人"},
		{(int)E_PropItemType.eFood, "食物"},
		{(int)E_PropItemType.eStamina, "体力"},
		{(int)E_PropItemType.eTalent, "潜能"},
		{(int)E_PropItemType.eMasterXP, "经验"},
		{(int)E_PropItemType.ePrestige, "声望"},
		{(int)E_PropItemType.eCivil, "文明度"},
		{(int)E_PropItemType.eSoul, "灵魂点"},
	};

	/// 图标在 UICommon 图集中的道具(道具ID -> 图标)
	public static readonly XMap<int, string> m_costItemName = new XMap<int, string>();

	/// <summary>
	/// Looked up among the children on first SetInfoNew when not assigned.
	/// </summary>
	public UISprite m_propIconSprite;
	public UILabel m_labelNum;
	protected G_NomalValue m_value;

	/// 资源的图标(UICommon 图集)
	public static string GetIconName(E_PropItemType type)
	{
		switch (type)
		{
		case E_PropItemType.eGold: return "icon_jinbi";
		case E_PropItemType.eDiamond: return "icon_zuanshi";
		case E_PropItemType.eWorker: return "icon_gongren1";
		case E_PropItemType.eFood: return "icon_shiwu";
		case E_PropItemType.eStamina: return "icon_tili";
		case E_PropItemType.eTalent: return "icon_qianneng";
		case E_PropItemType.eMasterXP: return "txt_exp";
		case E_PropItemType.ePrestige: return "icon_shengwang";
		// Any type not listed, including eCivil and eSoul, which do have names, falls back to this
		// icon.
		default: return "icon_xiaolian";
		}
	}

	/// 图标大小(都为 0 时按图片原大小)
	protected void SetSpSize(int iX, int iY)
	{
		// MakePixelPerfect sizes the sprite to its source image; otherwise the given sizes go
		// straight into localScale.
		if (iX == 0 && iY == 0)
		{
			m_propIconSprite.MakePixelPerfect();
		}
		else
		{
			m_propIconSprite.cachedTransform.localScale = new Vector3(iX, iY, 1f);
		}
	}

	/// 显示: strIndex 为空时只显示数量, 否则显示 [名称]strIndex数量
	public void SetInfoNew(G_NomalValue gvalue, int iX = 0, int iY = 0, string strIndex = "", bool bName = true)
	{
		m_value = gvalue;
		if (m_propIconSprite == null)
		{
			m_propIconSprite = GetComponentInChildren<UISprite>();
		}
		if (m_labelNum == null)
		{
			m_labelNum = GetComponentInChildren<UILabel>();
		}

		string name;
		if ((ENUM_NOMAL_VALUE_TYPE)gvalue.iType == ENUM_NOMAL_VALUE_TYPE.VALUE_TYPE_ITEM)
		{
			G_ItemBase ibase = new G_ItemBase();
			ScriptInfo.GetItemBase(gvalue.iID, ref ibase);
			name = Converter.Bytes2String(ibase.szName);
			string icon;
			if (m_costItemName.TryGetValue(gvalue.iID, out icon))
			{
				AssetBundleLoader.LoadAtlas("Atlas/UI/UICommon", m_propIconSprite, delegate(UIAtlas atlas, UISprite sp) {
					sp.spriteName = icon;
					SetSpSize(iX, iY);
				});
			}
			else
			{
				AssetBundleLoader.LoadAtlas("DynamicPrefabs/Icon/ICOItem", m_propIconSprite, delegate(UIAtlas atlas, UISprite sp) {
					// The callback reads the icon name from the captured ibase when the atlas is
					// ready.
					sp.spriteName = Converter.Bytes2String(ibase.szIcon);
					SetSpSize(iX, iY);
				});
			}
		}
		else
		{
			// TryGetValue leaves name null for IDs not in the table.
			m_itemName.TryGetValue(gvalue.iID, out name);
			AssetBundleLoader.LoadAtlas("Atlas/UI/UICommon", m_propIconSprite, delegate(UIAtlas atlas, UISprite sp) {
				sp.spriteName = GetIconName((E_PropItemType)gvalue.iID);
				SetSpSize(iX, iY);
			});
		}

		// Example: iCount -500 with strIndex "x" gives the localized name, then "x", then the
		// formatted -500. With bName false the name is dropped and the absolute value 500 is
		// shown.
		if (strIndex == string.Empty)
		{
			m_labelNum.text = GlobalMethod.FormatValue(gvalue.iCount);
		}
		else if (bName)
		{
			m_labelNum.text = UILabelEx.Get(name) + strIndex + GlobalMethod.FormatValue(gvalue.iCount);
		}
		else
		{
			m_labelNum.text = strIndex + GlobalMethod.FormatValue(Mathf.Abs(gvalue.iCount));
		}
		// The depth is set on every call, before the asynchronous icon callbacks run.
		m_propIconSprite.depth = 10;
	}
}
