/*
 * Holds one building's table rows and its client state, which server messages change. The
 * constructor loads the building and type rows. RefreshInfo then loads the upgrade row for the
 * next grade and the product types for the current grade; SetGrade and ClearData call it again so
 * these rows follow iBuildingGrade. The state setters change mainState (and timers where needed)
 * and then call UpdateBuilding, which passes the state to buildingModel if the building is in the
 * scene. Timers are stored as absolute Time.realtimeSinceStartup end times.
 */
using UnityEngine;

/// <summary>
/// 一个建筑的数据: 表里的建筑信息, 服务器发来的等级、升级、生产、事件状态.
/// 状态改变时通知场景里的建筑(buildingModel)刷新显示.
/// </summary>
public class BuildingDataInfo
{
	/// <summary>
	/// 建筑图片序号: 0,1,2 建造中的三个阶段, 3 建成, 5 高亮
	/// </summary>
	public const int SKIN_CAN_BUILD	= 1;
	public const int SKIN_DONE		= 3;

	public static class MAIN_STATE
	{
		public const BuildingMainState NONE = BuildingMainState.eFree;
	}

	//文明等级(影响建筑解锁)
	private static int s_iCiviliGrade;

	public int iBuildingID;
	public int iBuildingType;
	public int iBuildingGrade;
	public string strBuildingName = string.Empty;

	public BuildingMainState mainState = BuildingMainState.eFree;
	public BuildingModel buildingModel;
	public int activityEffect;

	//收获、事件的奖励
	public AwardItemsInfo awardInfo;

	//事件
	public int iEventID;
	public int iEventIndex;
	/// <summary>
	/// Set together with iEventIndex, but only ClearData clears it; finishing or timing out an
	/// event leaves it as is.
	/// </summary>
	public int iEventSavedIndex;
	//头顶图标(可收获或事件)
	public string strEventIcon = string.Empty;

	private int m_iProductType;
	private int m_iProductTotalTime;
	/// <summary>
	/// Absolute end times in real time; 0 means none, and the left-time properties then give 0.
	/// </summary>
	private float m_fProductEndTime;
	private float m_fUpgradeEndTime;

	private G_Building m_building;
	private G_BuildingType m_buildingType;
	private G_BuildingUpgrade m_buildingUpgrade;
	private G_BuildTypeProductType m_allProductType;

	public BuildingDataInfo(int iBuildingID)
	{
		this.iBuildingID = iBuildingID;
		ScriptInfo.GetBuildingData(iBuildingID, ref m_building);
		iBuildingType = m_building.iBT;
		if (m_building.strName != null)
		{
			strBuildingName = Converter.Bytes2String(m_building.strName);
		}
		ScriptInfo.GetBuildingTypeData(iBuildingType, ref m_buildingType);
		// Grade is 0 here, so this loads the upgrade row for grade 1 and the product types for
		// grade 0.
		RefreshInfo();
	}

	#region 表数据

	public G_Building InfoBulding
	{
		get { return m_building; }
	}

	/// <summary>
	/// 升到下一级的需求
	/// </summary>
	public G_BuildingUpgrade InfoBuildingUpgrade
	{
		get { return m_buildingUpgrade; }
	}

	/// <summary>
	/// 当前等级能生产的产品类型
	/// </summary>
	public G_BuildTypeProductType InfoAllProductType
	{
		get { return m_allProductType; }
	}

	public bool bHasProductType
	{
		get { return m_allProductType.iNum > 0; }
	}

	public bool bMaxGrade
	{
		get { return iBuildingGrade >= m_buildingType.iMaxGrade; }
	}

	private void RefreshInfo()
	{
		m_buildingUpgrade = new G_BuildingUpgrade();
		// For example, grade 2 loads the upgrade row for grade 3 and the product types for grade
		// 2.
		ScriptInfo.GetBuildingUpgradeData(iBuildingType, iBuildingGrade + 1, ref m_buildingUpgrade);
		m_allProductType = new G_BuildTypeProductType();
		ScriptInfo.GetProductTypeByBuildType(iBuildingType, iBuildingGrade, ref m_allProductType);
	}

	/// <summary>
	/// 建筑ID对应的建筑类型
	/// </summary>
	public static int GetBuildingType(int iBuildingID)
	{
		G_Building building = new G_Building();
		ScriptInfo.GetBuildingData(iBuildingID, ref building);
		return building.iBT;
	}

	#endregion

	#region 解锁

	/// <summary>
	/// 领主等级和文明等级满足(不算VIP)
	/// </summary>
	public bool BeUnlockedVip()
	{
		// Needs both the lord's grade and the shared civilization grade to meet the building's
		// requirements.
		return TownMain.GetMasterInfo().iGrade >= m_building.iMasterGrade && s_iCiviliGrade >= m_building.iCivilGrade;
	}

	/// <summary>
	/// 建筑已开启(含VIP条件)
	/// </summary>
	public bool BeUnlocked()
	{
		// The && skips the VIP check unless the grade conditions pass.
		return BeUnlockedVip() && VIPMain.CheckBuildingOpenOr(iBuildingID);
	}

	/// <summary>
	/// 文明等级; bUpdate 为 true 时是升级了: 放烟花, 刷新建筑(可能有新建筑开启)
	/// </summary>
	public static void SetCiviliGrade(int iGrade, bool bUpdate)
	{
		s_iCiviliGrade = iGrade;
		if (bUpdate)
		{
			// Only an upgrade (bUpdate) plays the effect and reskins the buildings, since a higher
			// civilization grade can unlock new ones; the first set is silent.
			FxCivilUpgrade.SummonFx(BaseWnd.GetLayer(BaseWnd.LAYER_TOAST), 0, 50, 200, 200, 1);
			UpdateAllBuildingSkin(BuildingManager.buildingDataList);
		}
	}

	#endregion

	#region 时间

	public int iUpGradeTimeLeft
	{
		// With an end time of 100.2 and a current time of 95.5, this gives Ceil(4.7) = 5. Once the
		// end time has passed, or when none is set, it gives 0.
		get { return Mathf.Max(0, Mathf.CeilToInt(m_fUpgradeEndTime - Time.realtimeSinceStartup)); }
	}

	public int iProductTimeLeft
	{
		get { return Mathf.Max(0, Mathf.CeilToInt(m_fProductEndTime - Time.realtimeSinceStartup)); }
	}

	public int GetTotalProductTime()
	{
		return m_iProductTotalTime;
	}

	#endregion

	#region 状态

	public void SetGrade(int iGrade, bool bUpdate)
	{
		iBuildingGrade = iGrade;
		RefreshInfo();
		// An upgrade sets eUpGraded. Without bUpdate, a building in the scene gets its atlas and
		// state sprite refreshed, and one not in the scene changes only its data.
		if (bUpdate)
		{
			mainState = BuildingMainState.eUpGraded;
			UpdateBuilding();
		}
		else if (CanUpdateDisplay())
		{
			buildingModel.UpdateAtlas();
			UpdateBuilding();
		}
	}

	public void SetUpgradeTime(int iTime)
	{
		// iTime is in seconds from now and is turned into an absolute end time.
		m_fUpgradeEndTime = Time.realtimeSinceStartup + iTime;
		mainState = BuildingMainState.eUpGrading;
		UpdateBuilding();
	}

	public void SetProductType(int iProductType)
	{
		m_iProductType = iProductType;
	}

	/// <summary>
	/// 开始生产, iProductType 为 0 时用申请时的产品, iTime 为 0 时用表里的生产时间
	/// </summary>
	public void SetBuildingProduct(int iProductType, int iTime = 0)
	{
		if (iProductType != 0)
		{
			m_iProductType = iProductType;
		}
		G_BuildingProductInfo info = new G_BuildingProductInfo();
		ScriptInfo.GetProductInfo(m_iProductType, ref info);
		// With a table time of 600 and iTime 240, 240 s are left out of a total of 600. With iTime
		// 900, the total becomes 900, so the total is never less than the time left.
		int iLeft = iTime > 0 ? iTime : info.iTime;
		m_iProductTotalTime = Mathf.Max(info.iTime, iLeft);
		m_fProductEndTime = Time.realtimeSinceStartup + iLeft;
		mainState = BuildingMainState.eProducting;
		UpdateBuilding();
	}

	public void SetBuildingCanHavest()
	{
		// Zeroing the end time makes iProductTimeLeft 0 right away.
		m_fProductEndTime = 0;
		strEventIcon = BuildingDefine.GetTypeDefine(iBuildingType).strHarvestIcon;
		mainState = BuildingMainState.eHavest;
		UpdateBuilding();
	}

	public void SetBuildingHavestSuc(ref AwardItemsInfo award)
	{
		awardInfo = award;
		// The product type is cleared, so SetBuildingProduct(0) afterwards would look up type 0; a
		// type has to be given through SetProductType or a nonzero argument.
		m_iProductType = 0;
		mainState = BuildingMainState.eHavested;
		UpdateBuilding();
	}

	public void SetBuildingEvent(int iEventID, int iEventIndex)
	{
		this.iEventID = iEventID;
		this.iEventIndex = iEventIndex;
		iEventSavedIndex = iEventIndex;
		G_Event gEvent = new G_Event();
		ScriptInfo.GetEvent(iEventID, ref gEvent);
		// A missing icon gives the bare prefix "icon_".
		strEventIcon = "icon_" + (gEvent.cIcon != null ? Converter.Bytes2String(gEvent.cIcon) : string.Empty);
		mainState = BuildingMainState.eEvent;
		UpdateBuilding();
	}

	public void SetEventComplete(ref AwardItemsInfo award)
	{
		awardInfo = award;
		iEventID = 0;
		mainState = BuildingMainState.eEvented;
		UpdateBuilding();
	}

	public void SetBuildingEventTimeOut(int iEventID)
	{
		// A timeout for an event other than the current one is ignored, so an old message cannot
		// clear a newer event.
		if (this.iEventID != iEventID)
		{
			return;
		}
		this.iEventID = 0;
		mainState = BuildingMainState.eEventTimeOut;
		UpdateBuilding();
	}

	public void SetBuldingFree()
	{
		mainState = BuildingMainState.eFree;
		UpdateBuilding();
	}

	public void ClearData()
	{
		// Only data is reset: UpdateBuilding is not called and buildingModel is kept.
		iBuildingGrade = 0;
		mainState = BuildingMainState.eFree;
		iEventID = 0;
		iEventIndex = 0;
		iEventSavedIndex = 0;
		strEventIcon = string.Empty;
		activityEffect = 0;
		m_iProductType = 0;
		m_iProductTotalTime = 0;
		m_fProductEndTime = 0;
		m_fUpgradeEndTime = 0;
		RefreshInfo();
	}

	#endregion

	#region 串门: 加速、增产、掠夺

	public void SetBuildingSpeed(bool bSpeed)
	{
		if (CanUpdateDisplay())
		{
			buildingModel.SetBuildingSpeed(bSpeed);
		}
	}

	public void SetBuildingIncrease(bool bIncrease)
	{
		if (CanUpdateDisplay())
		{
			buildingModel.SetBuildingIncrease(bIncrease);
		}
	}

	public void SetBuildingPlunder(bool bPlunder)
	{
		if (CanUpdateDisplay())
		{
			buildingModel.SetBuildingPlunder(bPlunder);
		}
	}

	#endregion

	#region 显示

	/// <summary>
	/// 建筑在场景中(可以刷新显示)
	/// </summary>
	public bool CanUpdateDisplay()
	{
		return buildingModel != null;
	}

	/// <summary>
	/// 按当前状态刷新场景里的建筑; 不在场景时, 一次性的状态直接回到空闲
	/// </summary>
	public void UpdateBuilding()
	{
		// When the building is not in the scene, one-time result states go back to eFree right
		// away. Ongoing states such as producing, upgrading, harvestable or event are kept.
		if (CanUpdateDisplay())
		{
			buildingModel.SetStateSprite(mainState);
		}
		else if (mainState == BuildingMainState.eHavested || mainState == BuildingMainState.eEvented ||
		         mainState == BuildingMainState.eEventTimeOut || mainState == BuildingMainState.eUpGraded)
		{
			mainState = BuildingMainState.eFree;
		}
	}

	public static void UpdateAllBuildingSkin(XMap<int, System.Object> buildMap)
	{
		// Each value is cast to BuildingDataInfo, so the map must hold only that type.
		foreach (BuildingDataInfo data in buildMap.Values)
		{
			if (data.CanUpdateDisplay())
			{
				data.buildingModel.UpdateAtlas();
			}
		}
	}

	/// <summary>
	/// 加载建筑图集, iIndex 小于 0 时按是否建成
	/// </summary>
	public void GetBuildingAtlas(CallBackFun fun, int iIndex)
	{
		if (iIndex < 0)
		{
			// Grade 0 gives skin 1 (can build); any higher grade gives skin 3 (built).
			iIndex = iBuildingGrade > 0 ? SKIN_DONE : SKIN_CAN_BUILD;
		}
		BuildingManager.GetBuildingAtlas(iBuildingType, iIndex, fun);
	}

	/// <summary>
	/// 加载某建筑类型的图集
	/// </summary>
	public static void GetBuildingAtalas(int iBuildingType, CallBackFun fun, int iIndex = -1)
	{
		// The default of -1 picks the built skin.
		BuildingManager.GetBuildingAtlas(iBuildingType, iIndex < 0 ? SKIN_DONE : iIndex, fun);
	}

	#endregion
}
