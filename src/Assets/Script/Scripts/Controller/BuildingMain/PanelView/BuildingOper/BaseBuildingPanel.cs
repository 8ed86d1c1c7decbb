/*
 * Base for building windows that MasterWnd opens with a building ID as the parameter. InitDisplay
 * looks up the building, fills in the name and icon, then lets the subclass add its own parts
 * through ExtraDataInit. Later refreshes pass a building ID, and only the matching window redraws
 * and calls UpdateData. The class also formats and checks the cost of the next grade from the
 * building's upgrade record.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 建筑窗口的基类: 参数是建筑ID, 显示建筑名称、等级和图标; 收到这个建筑的刷新(UpdateDisplay(建筑ID))时重新显示.
/// </summary>
public class BaseBuildingPanel : MasterWnd
{
	public UILabel m_lbName;		//名称和等级
	public UISprite m_spIcon;		//建筑图标

	protected BuildingDataInfo m_Bulding;

	protected static void CreatePanel(string strPath, int iBuildingID)
	{
		MasterWnd.Create(strPath, iBuildingID);
	}

	protected override IEnumerator InitDisplay()
	{
		// A non-int parameter leaves m_Bulding null and ends setup with an error.
		if (mParam is int)
		{
			m_Bulding = BuildingManager.GetBuildingData((int)mParam);
		}
		if (m_Bulding == null)
		{
			Debug.LogError("no this building id = " + mParam);
			yield break;
		}
		ShowBuilding();
		ExtraDataInit();
	}

	/// <summary>
	/// 子类的显示
	/// </summary>
	protected virtual void ExtraDataInit()
	{
	}

	/// <summary>
	/// 建筑数据变了
	/// </summary>
	protected virtual void UpdateData()
	{
	}

	public override void UpdateDisplay(object obj = null)
	{
		if (m_Bulding == null)
		{
			return;
		}
		// A null refresh always applies; any other value is converted to int and must equal this
		// building's ID.
		if (obj != null && System.Convert.ToInt32(obj) != m_Bulding.iBuildingID)
		{
			return;
		}
		ShowBuilding();
		UpdateData();
	}

	void ShowBuilding()
	{
		if (m_lbName != null)
		{
			m_lbName.text = UILabelEx.Get(m_Bulding.strBuildingName) + " LV" + m_Bulding.iBuildingGrade;
		}
		if (m_spIcon != null)
		{
			// The atlas comes back through a callback, so the icon is checked again in case the
			// window closed in the meantime.
			m_Bulding.GetBuildingAtlas(delegate(object atlas)
			{
				if (m_spIcon != null)
				{
					m_spIcon.atlas = (UIAtlas)atlas;
				}
			}, -1);
		}
	}

	/// <summary>
	/// 升到下一级的需求
	/// </summary>
	protected string GetUpgradeNeedText()
	{
		G_BuildingUpgrade upgrade = m_Bulding.InfoBuildingUpgrade;
		string str = UILabelEx.Format("金币 {0}\n粮食 {1}\n工人 {2}\n时间 {3}",
		                              upgrade.iGold, upgrade.iFood, upgrade.iWorker, GlobalMethod.TimeToString(upgrade.iNeedTime));
		if (upgrade.iDiamond > 0)
		{
			str += UILabelEx.Format("\n钻石 {0}", upgrade.iDiamond);
		}
		// Slots with an item ID of 0 or less are left out of the text.
		int[] props = { upgrade.iProp1, upgrade.iProp2, upgrade.iProp3, upgrade.iProp4 };
		int[] nums = { upgrade.iPropNum1, upgrade.iPropNum2, upgrade.iPropNum3, upgrade.iPropNum4 };
		for (int i = 0; i < props.Length; i++)
		{
			if (props[i] > 0)
			{
				str += UILabelEx.Format("\n{0} {1}", UILabelEx.Get(Converter.Bytes2String(Item.GetBase(props[i]).szName)), nums[i]);
			}
		}
		return str;
	}

	/// <summary>
	/// 升到下一级的资源、道具够不够; 不够时显示缺少的(同 MasterData.CalcLackResource)
	/// </summary>
	protected bool CalcLackResource()
	{
		G_BuildingUpgrade upgrade = m_Bulding.InfoBuildingUpgrade;
		int iRes = (int)GuideLack.ELackType.ELT_RES, iItem = (int)GuideLack.ELackType.ELT_ITEM;
		// Resources use fixed IDs 1 to 4 (gold, diamond, worker, food), while items use their own
		// IDs. Returns false when something is short, and callers treat that as a stop.
		LackRes[] res = new LackRes[]
		{
			new LackRes(iRes, 1, upgrade.iGold), new LackRes(iRes, 2, upgrade.iDiamond), new LackRes(iRes, 3, upgrade.iWorker), new LackRes(iRes, 4, upgrade.iFood),
			new LackRes(iItem, upgrade.iProp1, upgrade.iPropNum1), new LackRes(iItem, upgrade.iProp2, upgrade.iPropNum2),
			new LackRes(iItem, upgrade.iProp3, upgrade.iPropNum3), new LackRes(iItem, upgrade.iProp4, upgrade.iPropNum4),
		};
		return MasterData.CalcLackResource(ref res, true);
	}
}
