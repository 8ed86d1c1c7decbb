/*
 * Builds one product entry in a production window from a prefab loaded as a child of the parent
 * window. The entry is filled inside the load callback with the product's time and cost, read from
 * script tables. It compares the cost with the player's current resources to set bCanProduct.
 * Normal products send their clicks to the parent's ClickProduct. Pet cave products take their
 * costs by building grade. Both variants pass the finished object to onCreated.
 */
using UnityEngine;

/// <summary>
/// 生产窗口里的一个产品: 生产时间和花费; 资源够时才能生产(bCanProduct).
/// 普通产品的点击发给所在窗口的 ClickProduct(产品物体).
/// </summary>
public class ProductItemNew : MonoBehaviour
{
	public const string PATH = "DynamicPrefabs/BuildingPanel/ProductItemNew";

	public UILabel m_lbTime;	//生产时间
	public UILabel m_lbCost;	//花费

	private int m_iProductID;
	private bool m_bCanProduct;

	public int iProductID
	{
		get { return m_iProductID; }
	}

	public bool bCanProduct
	{
		get { return m_bCanProduct; }
	}

	/// <summary>
	/// 普通建筑的产品
	/// </summary>
	public static void CreateNomal(int iProductID, BuildingDataInfo building, GameObject parent, AssetBundleLoader.DelegateAdded onCreated)
	{
		AssetBundleLoader.AddChild(parent, PATH, null, delegate(GameObject go)
		{
			G_BuildingProductInfo info = new G_BuildingProductInfo();
			ScriptInfo.GetProductInfo(iProductID, ref info);
			CMD_G_MasterData master = TownMain.GetMasterInfo();

			ProductItemNew item = go.GetComponent<ProductItemNew>();
			item.name = iProductID.ToString();
			item.m_iProductID = iProductID;
			// Costs are compared as absolute values, so a table cost stored as negative still
			// counts as a cost; for example, 100 gold against iGold -120 gives false. Every one of
			// the four resources must be covered.
			item.m_bCanProduct = master.iGold >= Mathf.Abs(info.iGold) && master.iFood >= Mathf.Abs(info.iFood) &&
			                     master.iWorker >= Mathf.Abs(info.iWorkerCount) && master.iStamina >= Mathf.Abs(info.iStamina);
			item.Show(info.iTime, UILabelEx.Format("金币 {0} 粮食 {1} 工人 {2}", Mathf.Abs(info.iGold), Mathf.Abs(info.iFood), Mathf.Abs(info.iWorkerCount)));

			// The click is registered on the item object and sent to the parent window, so the
			// window's ClickProduct receives the product object. Its name is the product ID.
			GlobalMethod.RegistObjectMessage(go, parent, "ClickProduct", UIButtonMessage.Trigger.OnClick, true);
			if (onCreated != null)
			{
				onCreated(go);
			}
		});
	}

	/// <summary>
	/// 洞穴(训练神兽)的产品, 花费按建筑等级
	/// </summary>
	public static void CreatePetCave(int iProductID, BuildingDataInfo building, GameObject parent, AssetBundleLoader.DelegateAdded onCreated)
	{
		AssetBundleLoader.AddChild(parent, PATH, null, delegate(GameObject go)
		{
			G_PetCave info = new G_PetCave();
			// Costs are looked up by product and by the building's current grade, so the same
			// product can cost more at a higher cave grade.
			ScriptInfo.GetPetCave(iProductID, building.iBuildingGrade, ref info);
			CMD_G_MasterData master = TownMain.GetMasterInfo();

			ProductItemNew item = go.GetComponent<ProductItemNew>();
			item.name = iProductID.ToString();
			item.m_iProductID = iProductID;
			// This check uses diamonds where the normal variant uses food. The label likewise
			// shows gold, diamonds and workers.
			item.m_bCanProduct = master.iGold >= Mathf.Abs(info.iCostGold) && master.iDiamond >= Mathf.Abs(info.iCostDiamond) &&
			                     master.iWorker >= Mathf.Abs(info.iCostWorker) && master.iStamina >= Mathf.Abs(info.iCostPower);
			item.Show(info.iCostTime, UILabelEx.Format("金币 {0} 钻石 {1} 工人 {2}", Mathf.Abs(info.iCostGold), Mathf.Abs(info.iCostDiamond), Mathf.Abs(info.iCostWorker)));

			if (onCreated != null)
			{
				onCreated(go);
			}
		});
	}

	/// <summary>
	/// Fills whichever labels exist; each label is skipped when null, so a prefab without one still
	/// works.
	/// </summary>
	void Show(int iTime, string strCost)
	{
		if (m_lbTime != null)
		{
			m_lbTime.text = GlobalMethod.TimeToString(iTime);
		}
		if (m_lbCost != null)
		{
			m_lbCost.text = strCost;
		}
	}
}
