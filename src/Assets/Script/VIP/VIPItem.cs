/*
 * One VIP grade entry in a list. CreateItem loads the prefab with the grade as parameter. Ready
 * takes that grade, names the object after it and fills the icon and name from the VIP type table.
 * It adds a collider so the item can be clicked, and GetVipGrade gives the grade back to click
 * handlers.
 */
using UnityEngine;

/// <summary>
/// VIP 等级的一项(VIP 升级和 VIP 一览的列表里): 图标和名字
/// </summary>
public class VIPItem : MonoBehaviour
{
	public UISprite m_spIcon;
	public UILabel m_lbName;

	int m_iVipGrade;

	public static void CreateItem(GameObject parent, int iVipGrade, AssetBundleLoader.DelegateAdded onFinish)
	{
		AssetBundleLoader.AddChild(parent, "DynamicPrefabs/VIP/VIPItem", iVipGrade, onFinish);
	}

	void Ready(object param)
	{
		// The parameter must be the boxed int grade that CreateItem passes.
		m_iVipGrade = (int)param;
		this.name = "VIP" + m_iVipGrade;

		G_VipType vipType = new G_VipType();
		ScriptInfo.GetVipTypeInfo(m_iVipGrade, ref vipType);
		m_spIcon.spriteName = Converter.RealTrim(vipType.cPicName);
		m_lbName.text = UILabelEx.Get(Converter.RealTrim(vipType.cName));

		// The collider is sized to the widgets just filled in, so clicks reach the item.
		NGUITools.AddWidgetCollider(this.gameObject);
	}

	public int GetVipGrade()
	{
		return m_iVipGrade;
	}
}
