/*
 * Drives how one town building looks on the map and what happens when it is clicked. Start looks
 * up the building's data record from BuildingManager by m_iBuildingID and links the record back to
 * this component. It then wires up the UI children of a matching panel and creates the head icon
 * and timer bar asynchronously. When both of those are ready, InitBuilding picks the skin atlas
 * and passes the record's main state to SetStateSprite. In the player's own town, SetStateSprite
 * runs one UpdateXxxStatus handler, which toggles the head icon, timer, grade label, worker
 * effect, wheat, fire and shine; in visit modes only the icons for speed-up, increase or plunder
 * stay visible. OnClick branches on the same town type and either opens panels or sends network
 * messages.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingModel : MonoBehaviour
{
	/// <summary>
	/// Start sets this to the integer value of m_iBuildingID. InitBuilding uses it as the CityMap
	/// node ID for m_productPosition.
	/// </summary>
	public int m_iMapID;
	/// <summary>
	/// Must be set before Start runs, because it is the key for BuildingManager.GetBuildingData.
	/// InitPanel also compares it with the four farmland IDs to decide whether to adjust Z.
	/// </summary>
	public E_BuildingID m_iBuildingID;
	
	/// <summary>
	/// The map node's position after CityMap.AdjustZ, filled in InitBuilding.
	/// </summary>
	public Vector3 m_productPosition;
	
	/// <summary>
	/// Copied from the data record in Start. SetActivityEffect spawns its animation only when this
	/// equals 41.
	/// </summary>
	public int activityEffect;
	
	//头部建筑状态
	private GameObject m_objState;

	//进度条
	private GameObject m_objTime;
	
	//建筑内部容器
	private GameObject m_objCentor;
	
	/// <summary>
	/// The panel's "LV" child, which holds the grade label. SetGrade toggles it, and the visit-mode
	/// setup hides it.
	/// </summary>
	private GameObject	m_objLV;
	
	/// <summary>
	/// The sprite under "Skin/Sprite". InitPanel clears its atlas, so the first SetSkin always
	/// counts as a change.
	/// </summary>
	private UISprite m_spBuildingSkin;

	/// <summary>
	/// Stays null until the BuildingHeadState.Create callback runs. Until then SetHead returns
	/// without doing anything.
	/// </summary>
	private BuildingHeadState	m_headState;
	
	/// <summary>
	/// Stays null until the TimeSlider.Create callback runs. Until then SetTimeSlider does nothing.
	/// </summary>
	private TimeSlider m_timeSlider;
	
	private UILabel m_lbGrade;
	
	/// <summary>
	/// Optional "WorkingEffect" child. SetWorkerEffect checks it for null, so buildings without one
	/// are fine.
	/// </summary>
	private Transform m_workingEffect;
	
	private GameObject m_objSmoke;
	
	/// <summary>
	/// A non-null value means the shine is running. SetShinning uses it both as the guard and as
	/// the handle to destroy.
	/// </summary>
	private SpriteShining m_spriteShining;
	
	/// <summary>
	/// Assigned only inside the fire-creation callback. SetFire(false) destroys the fire's
	/// GameObject and clears this field.
	/// </summary>
	private EffectFire m_effectFire;
	
	/// <summary>
	/// Optional "Wheat" child. SetWheat is called for building type 2 and ignores a missing child.
	/// </summary>
	private GameObject m_objwheat;

	/// <summary>
	/// Optional "Effect" child, toggled by grade in UpdateFreeStatus.
	/// </summary>
	private GameObject m_objEffect;
	
	/// <summary>
	/// Cached in InitPanel. Everything that uses it runs after InitPanel.
	/// </summary>
	private Transform m_tranself;

	/// <summary>
	/// Set to 0 when the construction timer starts; 1 to 3 mark which construction-stage atlas is
	/// showing. BuildingTimeTicket reloads the atlas only when the stage changes, not every second.
	/// </summary>
	private int	m_iCreateStep;
	
	/// <summary>
	/// Kept as object and cast to BuildingDataInfo at each use. The buildingData property gives a
	/// typed view of it.
	/// </summary>
	public object m_buildingData;
	
	#region 加速、增产、掠夺

	/// <summary>
	/// Set by SetBuildingSpeed. In KindVisit mode OnClick checks it to refuse a second speed-up
	/// request.
	/// </summary>
	private bool mIsSpeed;
	/// <summary>
	/// Set by SetBuildingIncrease. It blocks a repeat production-increase request while visiting.
	/// </summary>
	private bool mIsIncrease;
	/// <summary>
	/// Set by SetBuildingPlunder. In SpiteVisit mode OnClick checks it to refuse a second plunder.
	/// </summary>
	private bool mIsPlunder;

	#endregion

	//-----------------------------------------------------------
	#region 初始化

	void Awake()
	{

	}

	/// <summary>
	/// If no data record exists, Start logs and returns before any UI is wired, so the building
	/// stays inert.
	/// </summary>
	void Start()
	{
		#region 属性初始化

		m_buildingData = BuildingManager.GetBuildingData((int)m_iBuildingID);
		if (null == m_buildingData)
		{
			Debug.LogError("no this building id = !" + m_iBuildingID);
			return;
		}
		((BuildingDataInfo)m_buildingData).buildingModel = this;
		
		activityEffect = ((BuildingDataInfo)m_buildingData).activityEffect;
		m_iMapID = (int)m_iBuildingID;

		#endregion

		#region 初始化各控件

		// InitPanel must come first: it sets m_tranself, m_objLV, m_objState, m_objTime,
		// m_objCentor and m_spBuildingSkin, which the later init calls read.
		InitPanel();
		InitGrade();
		InitWorkingEffect();
		SetActivityEffect();
		InitEffect();
		SetShinning(false);
		InitWheat();
		// Runs last. InitBuilding is deferred until both asynchronously created widgets exist.
		AddChildren();

		#endregion
	}

	/// <summary>
	/// Both callbacks share the captured counter. Whichever finishes second brings it to 0 and
	/// calls InitBuilding, so InitBuilding runs once, in either completion order, and only after
	/// both widgets exist.
	/// </summary>
	void AddChildren()
	{
		int count = 2;
		///初始化头部状态
		BuildingHeadState.Create(m_objState, "bt_kexinjian", true, delegate(GameObject go)
		{
			// Assigned before SetHead so that SetHead does not take its early return.
			m_headState = go.GetComponent<BuildingHeadState>();

			//注册响应事件
			GlobalMethod.RegistObjectMessage(go, gameObject, "OnClick", UIButtonMessage.Trigger.OnClick, true);

			SetHead(false);
			count--;
			if (0 == count)
			{
				InitBuilding();
			}
		});

		TimeSlider.Create(m_objTime, 1, 1, delegate(GameObject go)
		{
			m_timeSlider = go.GetComponent<TimeSlider>();

			// m_timeSlider is already assigned, so this call really hides the new slider.
			SetTimeSlider(false);
			count--;
			if (0 == count)
			{
				InitBuilding();
			}
		});
	}

	#endregion

	#region 通用显示逻辑
	
	//建筑升级定时器刷新
	private void BuildingTimeTicket()
	{
		// Construction has finished. Atlas index 3 is applied, and CancelInvoke with no arguments
		// stops every pending Invoke on this component, including this repeating tick.
		if (((BuildingDataInfo)m_buildingData).iUpGradeTimeLeft <= 0)
		{
			((BuildingDataInfo)m_buildingData).GetBuildingAtlas(delegate(object atlas)
			{
				SetSkin((UIAtlas)atlas, Color.white);
			}, 3);
			CancelInvoke();
			return;
		}
		// The integer casts to float before dividing, so the ratio is not truncated. The value is
		// the fraction of time elapsed. For example, iNeedTime 100 and 30 seconds left give 1 -
		// 0.3 = 0.7, which selects atlas 1 and step 2.
		float leftPercent = 1 - (float)((BuildingDataInfo)m_buildingData).iUpGradeTimeLeft / ((BuildingDataInfo)m_buildingData).InfoBuildingUpgrade.iNeedTime;

		// Below 0.6 elapsed loads atlas index 0 (step 1), 0.6 up to 0.8 loads index 1 (step 2),
		// and 0.8 or more loads index 2 (step 3).
		if (leftPercent < 0.6)
		{
			if (m_iCreateStep != 1)
			{
				((BuildingDataInfo)m_buildingData).GetBuildingAtlas(delegate(object atlas)
				{
					SetSkin((UIAtlas)atlas, Color.white);
				}, 0);
				m_iCreateStep = 1;
			}

		}
		else if (leftPercent < 0.8)
		{
			if (m_iCreateStep != 2)
			{
				((BuildingDataInfo)m_buildingData).GetBuildingAtlas(delegate(object atlas)
				{
					SetSkin((UIAtlas)atlas, Color.white);
				}, 1);
				m_iCreateStep = 2;
			}
		}
		else
		{
			if (m_iCreateStep != 3)
			{
				((BuildingDataInfo)m_buildingData).GetBuildingAtlas(delegate(object atlas)
				{
					SetSkin((UIAtlas)atlas, Color.white);
				}, 2);
				m_iCreateStep = 3;
			}
		}
	}
	
	protected virtual void ClickWhenFree()
	{
		// Grade 0 means the building has never been built, so the build panel opens whatever the
		// building's type.
		if (((BuildingDataInfo)m_buildingData).iBuildingGrade == 0)
		{
			//打开建造界面
			BuildingBuildPanel.Create(((BuildingDataInfo)m_buildingData).iBuildingID);
		}
		else if (((BuildingDataInfo)m_buildingData).InfoBulding.iBT == 107)
		{
			ClanRelicView.ClickRelic();	//造物主遗迹: 战队遗迹
		}
		else if (((BuildingDataInfo)m_buildingData).InfoBulding.iBT == 105)
		{
			ResourceGrabNetMsg.OpenMap();	//传送门: 资源争夺的资源点
		}
		else if (((BuildingDataInfo)m_buildingData).iBuildingType == (int)E_BuildingType.副本)
		{
			DuplicateScenario.Create(((BuildingDataInfo)m_buildingData).iBuildingID);	//副本: 选关卡、扫荡
		}
		else
		{
			//打开功能界面
			BuildingFunctionPanel.Create(((BuildingDataInfo)m_buildingData).iBuildingID);
		}
		// Runs after every free-state branch, once the panel or view has been requested.
		WorkerMain.RecoverWorker((int)m_iBuildingID);
	}
	
	protected virtual void ClickWhenCanHarvest()
	{
		E_BuildingType eType = (E_BuildingType)((BuildingDataInfo)m_buildingData).iBuildingType;
		// Only resource fields and caves need bag space. SearchEmptySlot returning 0 means there
		// is none, so the player gets an error toast and no harvest message is sent.
		if (eType == E_BuildingType.资源场 || eType == E_BuildingType.洞穴)
		{
			int iTmpNull = MasterItem.SearchEmptySlot(100);
			if (iTmpNull == 0)
			{
				Toast.Error<int>(GSTR.dictErrorInfo, 4);
				return;
			}
		}
		//发送收获消息
		BuildingManager.SendHavestMsg((int)m_iBuildingID);
		
		// Refreshes the guide prompt for this building.
		GuidePrompt.RefreshPrompt("收获了!", ((BuildingDataInfo)m_buildingData).iBuildingID);
	}
	
	
	protected virtual void ClickWhenUpgrade()
	{
		//打开加速界面
		UpgradeSpeedPanel.Create((int)m_iBuildingID);
	}
	
	protected virtual void ClickWhenProducting()
	{
		//打开加速界面
		ProductSpeedPanel.Create((int)m_iBuildingID);
	}

	protected virtual void ClickWhenEvent()
	{
		//发送消息
		EventNetMsg.SendApplyEventAward(((BuildingDataInfo)m_buildingData).iEventIndex, 0, 1);
		// Refreshes the guide prompt for this building after the award request is sent.
		GuidePrompt.RefreshPrompt("建筑事件", ((BuildingDataInfo)m_buildingData).iBuildingID);
	}
	
	public virtual void UpdateFreeStatus()
	{
		// The worker is recovered before anything else, whatever the building type.
		WorkerMain.RecoverWorker((int)m_iBuildingID);

		// Every building type other than 1 passes this test. The idle icon then also needs a
		// product type, the unlock, and a grade above 0. Otherwise the head is left as it was.
		if (((BuildingDataInfo)m_buildingData).iBuildingType != 1 || //民居
		    ((BuildingDataInfo)m_buildingData).iBuildingType == 5) { //特殊建筑
			//无收获建筑头顶显示空闲标志
			if (((BuildingDataInfo)m_buildingData).bHasProductType && ((BuildingDataInfo)m_buildingData).BeUnlocked() &&
			    ((BuildingDataInfo)m_buildingData).iBuildingGrade > 0)
			{
				SetHeadState(true, "bt_kongxian");
			}
		}
		
		// The grade label and the optional "Effect" child appear only after the building has been
		// built at least once.
		if (((BuildingDataInfo)m_buildingData).iBuildingGrade > 0)
		{
			SetGrade(true);
			SetEffect(true);
		}
		else
		{
			SetGrade(false);
			SetEffect(false);
		}
		
		// For the building whose type is 105, the head and timer come from the player's resource
		// spots rather than from this building's own state.
		if(((BuildingDataInfo)m_buildingData).iBuildingType == 105 &&((BuildingDataInfo)m_buildingData).iBuildingGrade >0 )
		{
			DoorUpdateState();
		}
	}

	public void DoorUpdateState()
	{
		// Scans the player's spots. Any idle spot wins, then any full spot, then the producing
		// spot with the least time left.
		ResourceSpotData emptySpot = null;
		ResourceSpotData productingSpot = null; //找到还要最少时间的
		ResourceSpotData fullSpot = null;
		List<ResourceSpotData> mySpots = ResourceSpotData.GetMySpot();
		foreach(ResourceSpotData data in mySpots)
		{
			ENUM_RES_SPOT_STATUS eType = data.GetStatus();
			if(eType == ENUM_RES_SPOT_STATUS.SPOT_IDLE)
			{
				emptySpot = data;
			}
			else if(eType == ENUM_RES_SPOT_STATUS.SPOT_PRODUCTING)
			{
				//产量没满
				if(productingSpot == null || data.GetProductLeftTime() < productingSpot.GetProductLeftTime() )
				{
					productingSpot = data;
				}
			}
			else if(eType ==ENUM_RES_SPOT_STATUS.SPOT_FULL)
			{
				fullSpot = data;
			}
		}

		if(emptySpot != null)
		{
			SetHeadState(true, "bt_kongxian");
			SetTimeSlider(false);
		}
		else if(fullSpot != null)
		{
			SetHeadState(true, "icon_shiqu");
			SetTimeSlider(false);
		}
		else if(productingSpot !=null)
		{
			SetHeadState(false);
			// Only the remaining time is passed, so the bar's total stays at its default of 1.
			SetTimeSlider(true, productingSpot.GetProductLeftTime());
		}
		else
		{
			SetHeadState(false);
			SetTimeSlider(false);
		}
		
		//工人在挖矿状态
		SetWorkerEffect(true);
	}
	
	public static void SDoorUpdateState()
	{
		// A static entry point for code that has no model reference. The model field is null until
		// that building's Start has linked it.
		BuildingModel model = BuildingManager.GetBuildingData(105).buildingModel;
		if(model!= null)
		{
			model.DoorUpdateState();
		}
	}
	
	protected virtual void UpdateHarvestedStatus()
	{
		// Award items spawn at the building's position before the head is hidden and the record is
		// set free.
		BuildingGetHarvestAward();
		SetHeadState(false);
		SetWorkerEffect(false);
		
		// Farmland (type 2) hides its wheat once harvested.
		if (((BuildingDataInfo)m_buildingData).iBuildingType == 2)//农田
		{
			SetWheat(false);
		}
		((BuildingDataInfo)m_buildingData).SetBuldingFree();
	}
	
	protected virtual void UpdateEventedStatus()
	{
		// Event completion reuses the harvest award spawn and also puts out any event fire.
		BuildingGetHarvestAward();
		SetHeadState(false);
		SetFire(false);
		((BuildingDataInfo)m_buildingData).SetBuldingFree();
	}
	
	protected virtual void UpdateEventTimeoutStatus()
	{
		// Unlike UpdateEventedStatus, a timed-out event spawns no award items.
		SetHeadState(false);
		SetFire(false);
		((BuildingDataInfo)m_buildingData).SetBuldingFree();
	}
	
	protected virtual void UpdateHarvestStatus()
	{
		SetTimeSlider(false);
		// The head shows the record's event-icon sprite name here too.
		SetHeadState(true, ((BuildingDataInfo)m_buildingData).strEventIcon);
		SetWorkerEffect(false);
		//建筑产物完成恢复工人正常状态
		WorkerMain.RecoverWorker((int)m_iBuildingID);
		
		if (((BuildingDataInfo)m_buildingData).iBuildingType == 2)//农田
		{
			SetWheat(true);
		}
		SetGrade(true);
	}
	
	protected virtual void UpdateUpgradingStatus()
	{
		// The bar shows remaining and total upgrade time from the record.
		SetTimeSlider(true, ((BuildingDataInfo)m_buildingData).iUpGradeTimeLeft, ((BuildingDataInfo)m_buildingData).InfoBuildingUpgrade.iNeedTime);
		SetShinning(false);
		SetHeadState(false);
		
		// Grade 0 means first construction. The step reset forces the first tick to load an atlas,
		// and the tick then repeats every second until construction ends.
		if (((BuildingDataInfo)m_buildingData).iBuildingGrade == 0)
		{
			//定时器
			m_iCreateStep = 0;
			InvokeRepeating("BuildingTimeTicket", 1.0f,1.0f);
		}
		
		SetGrade(true);
	}
	
	protected virtual void UpdateUpgradedStatus()
	{
		// Grade 1 right after an upgrade means construction has just finished. The stage ticker is
		// stopped and the normal atlas is loaded.
		if (((BuildingDataInfo)m_buildingData).iBuildingGrade == 1)
		{
			//建造状态程序定时器移除
			CancelInvoke();
			UpdateAtlas();
		}

		SetTimeSlider(false);
		// The upgrade effect is spawned inside the panel's "Centor" container.
		EffectBuildingUpgrade.Create(m_objCentor);
		((BuildingDataInfo)m_buildingData).SetBuldingFree();
	}
	
	protected virtual void UpdateProductingStatus()
	{
		SetHeadState(false);
		// The total comes from GetTotalProductTime, so the bar reflects the full production
		// length.
		SetTimeSlider(true, ((BuildingDataInfo)m_buildingData).iProductTimeLeft, ((BuildingDataInfo)m_buildingData).GetTotalProductTime());
		
		//工人在生产状态
		SetWorkerEffect(true);
		
		if (((BuildingDataInfo)m_buildingData).iBuildingType == 2)//农田
		{
			SetWheat(true);
		}
		
		SetGrade(true);

	}
	
	protected virtual void UpdateEventStatus()
	{
		// Fire appears only for event IDs in CityResourceInfo.m_fireEventID; the head icon is
		// always set.
		SetBuildingEvent(((BuildingDataInfo)m_buildingData).iEventID, ((BuildingDataInfo)m_buildingData).iEventIndex);
		SetGrade(true);
	}

	/// <summary>
	/// Besides direct clicks, the head icon forwards its clicks here through the message registered
	/// in AddChildren.
	/// </summary>
	public void OnClick()
	{
		//主人进入城镇
		if (BuildingManager.GetTownType() == BuildingManager.TownType.Own)
		{
			// Releasing after dragging the map must not count as a building click.
			if (ScenceMoveScript.m_bDrag)
			{
				return;
			}

			// 如果还没有解锁
			if (((BuildingDataInfo)m_buildingData).mainState == BuildingMainState.eFree)
			{
				// Filled through ref by CheckBuildingOpenOr for the VIP name in the toast.
				int vip = 0;

				// 如果能解锁
				if (((BuildingDataInfo)m_buildingData).BeUnlockedVip())
				{
					// 解锁判断vip
					if (!VIPMain.CheckBuildingOpenOr(((BuildingDataInfo)m_buildingData).iBuildingID, ref vip))
					{
						Toast.Show("需要VIP[ff0000]"+VIPMain.GetVipName(vip)+"[-]才能开启", null, "DynamicPrefabs/UIToast/Toast");
						AudioMain.PlaySoundAudio(AudioMain.AUDIO_NAME_CLICKBUILDING, AudioMain.STYLE.New);
						return;
					}
				}
				else
				{
					//否则判断等级，点击的时候如果没成功弹出弹窗提示条件不满足
					if (((BuildingDataInfo)m_buildingData).iBuildingGrade > 0)
						TipExt();
					return;
				}
			}
			
			AudioMain.PlaySoundAudio(AudioMain.AUDIO_NAME_CLICKBUILDING, AudioMain.STYLE.New); //播放音效
			
			BuildingMarkMain.UpdateSelectedBuilding(this); //标记头顶效果
			
			// The same main states are handled by the UpdateXxxStatus methods; any other state is
			// logged.
			switch (((BuildingDataInfo)m_buildingData).mainState)
			{
			case BuildingMainState.eFree:
				ClickWhenFree();
				break;
			case BuildingMainState.eHavest:
				ClickWhenCanHarvest();
				break;
			case BuildingMainState.eUpGrading:
				ClickWhenUpgrade(); //打开加速消费窗口
				break;
			case BuildingMainState.eProducting:
				ClickWhenProducting();
				break;
			case BuildingMainState.eEvent:
				ClickWhenEvent();
				break;
			default:
				Debug.LogError(((BuildingDataInfo)m_buildingData).mainState);
				break;
			}
		}
		else if (BuildingManager.GetTownType() == BuildingManager.TownType.KindVisit) //串门
		{
			// Visitors cannot act on unbuilt buildings.
			if (((BuildingDataInfo)m_buildingData).iBuildingGrade <= 0)
			{
				return;
			}
			//加速
			if (((BuildingDataInfo)m_buildingData).mainState == BuildingMainState.eUpGrading)
			{
				if (mIsSpeed)
				{
					Toast.Show("该建筑已经被加速！", null, "DynamicPrefabs/UIToast/Toast");
					return;
				}
				
				// The message structs are declared without new, so C# requires every field to be
				// assigned before Struct2Bytes receives them. A new field in the struct has to be
				// assigned here as well.
				CMD_G_BuildingSpeedUp msg;
				msg.dwUserID = TownMain.GetMasterInfo().dwUserID;
				msg.iBuildID = ((BuildingDataInfo)m_buildingData).iBuildingID;
				byte[] bytes = Converter.Struct2Bytes(msg);
				HandleGameNetMessage.SendNetData(bytes, CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_SPEEDUP_PRODUCT);
			}
			//增产
			else if (((BuildingDataInfo)m_buildingData).mainState == BuildingMainState.eProducting)
			{
				if (mIsIncrease)
				{
					Toast.Show("该建筑已经被增产！", null, "DynamicPrefabs/UIToast/Toast");
					return;
				}
				
				// Only types 2 and 3 accept a production increase; other producing buildings get a
				// toast instead.
				if (((BuildingDataInfo)m_buildingData).iBuildingType == 2 || ((BuildingDataInfo)m_buildingData).iBuildingType == 3)
				{
					CMD_G_BuildingAddition msg;
					msg.dwUserID = TownMain.GetMasterInfo().dwUserID;
					msg.iBuildID = ((BuildingDataInfo)m_buildingData).iBuildingID;
					byte[] bytes = Converter.Struct2Bytes(msg);
					HandleGameNetMessage.SendNetData(bytes, CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_ADD_PRODUCT);
				}
				else
				{
					Toast.Show("该建筑无法被加速和增产！", null, "DynamicPrefabs/UIToast/Toast");
				}
			}
			else
			{
				Toast.Show("该建筑未处于建造或生产状态！", null, "DynamicPrefabs/UIToast/Toast");
			}
		}
		else if (BuildingManager.GetTownType() == BuildingManager.TownType.SpiteVisit) //攻打
		{
			if (((BuildingDataInfo)m_buildingData).iBuildingGrade <= 0)
			{
				return;
			}

			if (mIsPlunder)
			{
				Toast.Show("该建筑已经被掠夺！", null, "DynamicPrefabs/UIToast/Toast");
				return;
			}
			
			// Only types 2, 3 and 100 can be plundered. The target user comes from the stored
			// result of entering the other player's town.
			if (((BuildingDataInfo)m_buildingData).iBuildingType == 2 || ((BuildingDataInfo)m_buildingData).iBuildingType == 3 || ((BuildingDataInfo)m_buildingData).iBuildingType ==100)
			{
				CMD_G_EnterTown_Others_Suc enterTownOthers = (CMD_G_EnterTown_Others_Suc)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.EnterOtherSuc];
				CMD_G_SeekPlunderApply msg;
				msg.dwUserID = TownMain.GetMasterInfo().dwUserID;
				msg.dwDstUserID = enterTownOthers.dwUserID;
				msg.iBuildID = ((BuildingDataInfo)m_buildingData).iBuildingID;
				msg.iBuildType = ((BuildingDataInfo)m_buildingData).iBuildingType;
				byte[] bytes = Converter.Struct2Bytes(msg);
				HandleGameNetMessage.SendNetData(bytes, CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_PLUNDER_APPLY);

				// The visited player's name, level and occupation are passed to the battle header
				// after the request is sent.
				VisitNetMsg.SetBattleHeadInfo(enterTownOthers.cUserName, enterTownOthers.iLevel, enterTownOthers.iOccupation);
			}
			else
			{
				Toast.Show("该建筑不能被掠夺！", null, "DynamicPrefabs/UIToast/Toast");
			}
		}
		else if (BuildingManager.GetTownType() == BuildingManager.TownType.OnlyLook) //查看
		{
			// In look-only mode a click on a built building only explains how to start plundering.
			if (((BuildingDataInfo)m_buildingData).iBuildingGrade <= 0)
			{
				return;
			}

			Toast.Show("当前状态不能掠夺,请点击掠夺按钮进入掠夺状态！", null, "DynamicPrefabs/UIToast/Toast");
		}
	}
	
	private void TipExt()
	{
		#region 弹出窗提示解锁条件
		CMD_G_MasterData masterInfo = TownMain.GetMasterInfo();
		G_Building building = ((BuildingDataInfo)m_buildingData).InfoBulding;
		
		// Types 106 and 109 show a guide dialog when the player's grade is below the building's
		// requirement. Type 107 checks team prerequisites. Other types show a toast.
		if (building.iBT == 106)
		{
			if (masterInfo.iGrade < building.iMasterGrade)
			{
				string name = "智者";
				string skin = "DynamicPrefabs/Bust/bsx_yinshi";
				string text = "您的实力还没达到" + building.iMasterGrade +"级，无法进入此幻境，赶紧提升您的实力吧!";
				
				GuideDialog.Param dlgP = new GuideDialog.Param();
				dlgP.dlgList = new List<GuideDialog.Dialog>();
				dlgP.dlgList.Add(GuideDialog.CreateDialog(name, skin, text));
				GuideDialog.Show(dlgP);
			}
		}
		else if(building.iBT == 107)
		{
			G_FunctionOpen functionOpen = new G_FunctionOpen();
			// Fills functionOpen through ref; its iOpenGrade is the player grade needed to join a
			// team.
			ScriptInfo.GetFunctionOpenByType(10, ref functionOpen);
			int bossOpenGrade = FightTeamStructs.GetBossOpenGrade();
			
			// The null check on ClanData.MyData comes before the index, so a player without a team
			// never reaches the cast. Any one failed condition shows the dialog.
			if (masterInfo.iGrade < functionOpen.iOpenGrade || ClanData.MyData == null || ((CMD_G_FightTeamBase)ClanData.MyData[ClanData.SDIC.INFO]).iGrade < bossOpenGrade)
			{
				string name = "智者";
				string skin = "DynamicPrefabs/Bust/bsx_yinshi";
				string text = "在你" + functionOpen.iOpenGrade + "级的时候可加入战队，当战队等级达到" + bossOpenGrade +"级即可进入此建筑，赶紧加入战队，提升战队等级吧!";
				GuideDialog.Param dlgP = new GuideDialog.Param();
				dlgP.dlgList = new List<GuideDialog.Dialog>();
				dlgP.dlgList.Add(GuideDialog.CreateDialog(name, skin, text));
				GuideDialog.Show(dlgP);
			}
		}
		else if(building.iBT == 109)
		{
			if (masterInfo.iGrade < building.iMasterGrade)
			{
				string name = "智者";
				string skin = "DynamicPrefabs/Bust/bsx_yinshi";
				string text = "您的实力还没达到" + building.iMasterGrade +"级，无法进入龙岛，赶紧提升您的实力吧!";
				
				GuideDialog.Param dlgP = new GuideDialog.Param();
				dlgP.dlgList = new List<GuideDialog.Dialog>();
				dlgP.dlgList.Add(GuideDialog.CreateDialog(name, skin, text));
				GuideDialog.Show(dlgP);
			}
		}
		else
		{
			if (masterInfo.iGrade < ((BuildingDataInfo)m_buildingData).InfoBulding.iMasterGrade)
			{
				Toast.Show("需要领主等级达到 [ff0000]" + ((BuildingDataInfo)m_buildingData).InfoBulding.iMasterGrade +"[-] 级开启", null, "DynamicPrefabs/UIToast/Toast");
				return;
			}
		}
		#endregion
	}
	#endregion
	
	public void SetStateSprite(BuildingMainState eState)
	{
		// Own town runs exactly one status handler. The other town types repeat InitPanel's
		// visit-mode visibility, with SpiteVisit also setting the battle icon.
		BuildingHeadState headState = m_objState.GetComponent<BuildingHeadState>();

		if (BuildingManager.GetTownType() == BuildingManager.TownType.Own)
		{
			switch (eState)
			{
			case BuildingMainState.eFree:
				UpdateFreeStatus();
				break;
			case BuildingMainState.eHavested:
				UpdateHarvestedStatus();
				break;
			case BuildingMainState.eEvented:
				UpdateEventedStatus();
				break;
			case BuildingMainState.eEventTimeOut:
				UpdateEventTimeoutStatus();
				break;
			case BuildingMainState.eHavest:
				UpdateHarvestStatus();
				break;
			case BuildingMainState.eUpGrading:
				UpdateUpgradingStatus();
				break;
			case BuildingMainState.eUpGraded:
				UpdateUpgradedStatus();
				break;
			case BuildingMainState.eProducting:
				UpdateProductingStatus();
				break;
			case BuildingMainState.eEvent:
				UpdateEventStatus();
				break;
			default:
				Debug.LogError(((BuildingDataInfo)m_buildingData).mainState);
				break;
			}
		}
		else
		{
			if (((BuildingDataInfo)m_buildingData).iBuildingID == 12 ||
			    ((BuildingDataInfo)m_buildingData).iBuildingID == 105)
			{
				GameObject objEffect = m_tranself.FindChild("Effect").gameObject;
				// In visit modes an unbuilt building with ID 12 or 105 has its "Effect" child
				// hidden.
				if (((BuildingDataInfo)m_buildingData).iBuildingGrade <= 0 && objEffect != null)
				{
					objEffect.SetActive(false);
				}
			}

			if (BuildingManager.GetTownType() == BuildingManager.TownType.KindVisit)
			{
				m_objCentor.SetActive(false);
				m_objState.SetActive(false);
				m_objTime.SetActive(false);
				m_objLV.SetActive(false);

				// Hiding everything first means only the icons matching the visitor's possible
				// actions end up visible.
				if (((BuildingDataInfo)m_buildingData).mainState == BuildingMainState.eUpGrading)
				{
					m_objState.SetActive(true);
					m_objTime.SetActive(true);
				}
				
				if (((BuildingDataInfo)m_buildingData).iBuildingType == 2 || ((BuildingDataInfo)m_buildingData).iBuildingType == 3)
				{
					if (((BuildingDataInfo)m_buildingData).mainState == BuildingMainState.eProducting)
					{
						m_objState.SetActive(true);
					}
				}
			}
			else if (BuildingManager.GetTownType() == BuildingManager.TownType.SpiteVisit)
			{
				m_objState.SetActive(false);
				m_objCentor.SetActive(false);
				m_objTime.SetActive(false);
				m_objLV.SetActive(false);

				if (((BuildingDataInfo)m_buildingData).iBuildingType == 100 || ((BuildingDataInfo)m_buildingData).iBuildingType == 2 || ((BuildingDataInfo)m_buildingData).iBuildingType == 3)
				{
					// Buildings in BuildingManager.m_PlunderList do not show the battle icon.
					// m_headState can still be null if this runs before the head widget exists.
					if (((BuildingDataInfo)m_buildingData).iBuildingGrade > 0 && !BuildingManager.m_PlunderList.Contains(((BuildingDataInfo)m_buildingData).iBuildingID))
					{
						m_objState.SetActive(true);
						if (null != m_headState)
						{
							m_headState.Init("bt_zhandou");
						}
					}
				}
			}
			else if (BuildingManager.GetTownType() == BuildingManager.TownType.OnlyLook)
			{
				m_objState.SetActive(false);
				m_objCentor.SetActive(false);
				m_objTime.SetActive(false);
				m_objLV.SetActive(false);
			}

		}
		
	}
	
	public void InitBuilding()
	{
		// Relies on Start having set m_iMapID, and on CityMap holding a node with that ID.
		m_productPosition = CityMap.AdjustZ(CityMap.GetNodeByID(m_iMapID).position);
		
		UpdateAtlas();
		
		// Runs after UpdateAtlas so that the state handlers can override the skin set here.
		SetStateSprite(((BuildingDataInfo)m_buildingData).mainState);
	}
	
	public void SetBuildingEvent(int iEventID, int iEventIndex)
	{
		if (CityResourceInfo.m_fireEventID.Contains(iEventID))
		{
			SetFire(true);
		}
		
		SetHeadState(true, ((BuildingDataInfo)m_buildingData).strEventIcon);
	}
	
	private void BuildingGetHarvestAward()
	{
		// Spawns the record's award items at this building's local position.
		AwardItem.CreateManyAwardItems(transform.localPosition, ((BuildingDataInfo)m_buildingData).awardInfo);
	}
	
	private void BuildingGetEventAward()
	{
		// Builds an award-event message from the record's award info and the saved event index,
		// then hands it to EventAwardPanel.
		AwardItemsInfo award = ((BuildingDataInfo)m_buildingData).awardInfo;
		AwardItem.CreateManyAwardItems(transform.localPosition, ((BuildingDataInfo)m_buildingData).awardInfo);
		
		CMD_G_AwardEvent temp = new CMD_G_AwardEvent();
		temp.iAwardID = 0;
		temp.iCiviliNum = award.iCivi;
		temp.iFood = award.iFood;
		temp.iGold = award.iGold;
		temp.dwUserID = PlayerInfo.m_dwGameID;
		temp.iIndex = ((BuildingDataInfo)m_buildingData).iEventSavedIndex;
		temp.iProp1 = award.iProp1;
		temp.iProp2 = award.iProp2;
		temp.et = 1; //建筑事件
		EventAwardPanel.Create(temp);
	}
	
	public void SetBeSelected(bool bSelected)
	{
		if (bSelected)
		{
			// Selecting adds a SpriteBlink component that blinks the building skin.
			SpriteBlink blink = gameObject.AddComponent<SpriteBlink>();
			blink.AddSprite(m_spBuildingSkin);
		}
		else
		{
			// Deselecting destroys the blink component and resets the scale to one.
			Destroy(GetComponent<SpriteBlink>());
			transform.localScale = Vector3.one;
		}
	}
	
	public BuildingDataInfo buildingData
	{
		get
		{
			// A typed accessor for the record that is otherwise stored as object.
			return (BuildingDataInfo)m_buildingData;
		}
	}
	
	#region 图片加载

	public void UpdateAtlas()
	{
		// Built buildings get an atlas. Type 100 uses index 5 only when its function-open entry
		// has iTaskID 0 and the player's grade meets it, otherwise index 1; every other type
		// passes -1.
		if (((BuildingDataInfo)m_buildingData).iBuildingGrade > 0)
		{
			if (((BuildingDataInfo)m_buildingData).iBuildingType == 100)
			{
				CMD_G_FunctionOpen functionOpen = PlayerData.MyData.GetData<CMD_G_FunctionOpen>(20, 301);// 战术训练
				CMD_G_MasterData masterData = TownMain.GetMasterInfo();
				if (functionOpen.iTaskID == 0 && masterData.iGrade >= functionOpen.iGrade)
				{
					((BuildingDataInfo)m_buildingData).GetBuildingAtlas(delegate(object atlas)
					{
						SetSkin((UIAtlas)atlas, Color.white);
					}, 5);
				}
				else
				{
					((BuildingDataInfo)m_buildingData).GetBuildingAtlas(delegate(object atlas)
					                                                    {
						SetSkin((UIAtlas)atlas, Color.white);
					}, 1);
				}
			}
			else
			{
				((BuildingDataInfo)m_buildingData).GetBuildingAtlas(delegate(object atlas)
				{
					SetSkin((UIAtlas)atlas, Color.white);
				}, -1);
			}
		}
		else
		{
			//开启，但是没能建造（资源不足）
			if (((BuildingDataInfo)m_buildingData).BeUnlockedVip())
			{
				if (VIPMain.CheckBuildingOpenOr(((BuildingDataInfo)m_buildingData).iBuildingID)) {
					SetCanBuild();
				}
				else {
					SetVIPCanBuild();
				}
			}
			else
			{
				SetSkin(null, new Color32(140, 140, 140, 255));
				ClearState();
			}
		}
	}

	#endregion

	#region 建筑头顶状态

	private void SetHeadState(bool bActive, string strIcon = "", bool bHideBack = false)
	{
		// Only forwards to SetHead, so both names behave the same.
		SetHead(bActive, strIcon, bHideBack);
	}
	
	/// <summary>
	/// 建筑状态通知未解锁或未建造
	/// </summary>
	public void SetCanBuild()
	{
		// The head shows the same icon that AddChildren creates it with, here with the back
		// hidden, together with atlas index 1, the shine and the grade label.
		SetHeadState(true, "bt_kexinjian", true);
		((BuildingDataInfo)m_buildingData).GetBuildingAtlas(delegate(object atlas)
		{
			SetSkin((UIAtlas)atlas, Color.white);
		}, 1);
		SetShinning(true);
		SetGrade(true);
	}

	public void SetVIPCanBuild()
	{
		SetHeadState(false);
		SetGrade(false);
		// Sets the sprite name, size and colour directly in the load callback, without going
		// through SetSkin.
		AssetBundleLoader.LoadAtlas("Atlas/UI/TownItem", m_spBuildingSkin, delegate(UIAtlas atlas, UISprite sp) 
		        {
					sp.spriteName = "mupaijianzq";
					sp.MakePixelPerfect();
					sp.color = Color.white;
				});
	}
	
	/// <summary>
	/// 状态变为开启未解锁
	/// </summary>
	private void ClearState()
	{
		// Hides the head, timer, grade and fire, and the wheat for farmland. The skin is left as
		// it is.
		SetHead(false);
		SetTimeSlider(false);
		SetGrade(false);
		SetFire(false);
		if (((BuildingDataInfo)m_buildingData).iBuildingType == 2)//农田
		{
			SetWheat(false);
		}
	}
	
	public static void ClearAllState()
	{
		//遍历释放所有建筑的模型
		foreach(BuildingDataInfo buildingData in BuildingManager.buildingDataList.Values)
		{
			if (!buildingData.CanUpdateDisplay())
			{
				continue;
			}
			
			buildingData.buildingModel.ClearState();
		}
		foreach(BuildingDataInfo data in BuildingManager.m_OtherBuildingDataList.Values)
		{
			if(!data.CanUpdateDisplay())
			{
				continue;
			}
			data.buildingModel.ClearState();
		}
	}
	#endregion
	
	#region 建筑特效

	void InitEffect()
	{
		// The "Effect" child is optional; without it SetEffect does nothing.
		Transform t = transform.FindChild("Effect");
		if (t != null)
		{
			m_objEffect = t.gameObject;
		}
	}
	
	private void SetEffect(bool bActive)
	{
		// SetActive is called only when the state actually changes.
		if (null != m_objEffect && m_objEffect.activeSelf != bActive)
		{
			m_objEffect.SetActive(bActive);
		}
	}

	#endregion

	#region 工人效果
	
	void InitWorkingEffect()
	{
		// The field is looked up once, then hidden. A missing child leaves it null, and
		// SetWorkerEffect then ignores it.
		if (null == m_workingEffect)
		{
			m_workingEffect = transform.FindChild("WorkingEffect");
			SetWorkerEffect(false);
		}
	}

	/// <summary>
	/// 根据建筑设置活动特效
	/// flag 为了城镇界面开关特效
	/// </summary>
	public void SetActivityEffect(bool flag = true)
	{
		// The lookup happens before the flag test, so the removal path can find an effect created
		// earlier under the name "ActivityEffect".
		Transform t = transform.FindChild("ActivityEffect");
		if (flag)
		{
			// The animation is only created for activityEffect 41, and is named "ActivityEffect"
			// so that a later call with flag false can find and destroy it.
			if (activityEffect == 41)
			{
				GlobalMethod.CreateEffectAnimation(gameObject, "DynamicPrefabs/UIEffects/ui_4002", "4002_", false, 1, "ActivityEffect");
			}
		}
		else
		{
			if (t != null)
			{
				Destroy(t.gameObject);
			}
		}
	}
	
	private void SetWorkerEffect(bool bActive)
	{
		if (null != m_workingEffect && m_workingEffect.gameObject.activeSelf != bActive)
		{
			m_workingEffect.gameObject.SetActive(bActive);
		}
	}

	#endregion

	#region 等级设置

	private void InitGrade()
	{
		// Requires m_objLV to contain "NameLv" and "NameLv/lbGrade"; either lookup throws if the
		// child is missing.
		GameObject go = m_objLV.transform.FindChild("NameLv").gameObject;
		go.name = "NameLv";
		go.transform.localPosition = new Vector3(0, 0, -1);
		m_lbGrade = m_objLV.transform.FindChild("NameLv/lbGrade").GetComponent<UILabel>();
		SetGrade(false);
	}
	
	private void SetGrade(bool bActive)
	{
		// Only the player's own town shows grades. In visit modes the containers are hidden
		// elsewhere.
		if (BuildingManager.GetTownType() == BuildingManager.TownType.Own)
		{
			if (null == m_objLV)
			{
				return;
			}
			
			if (bActive != m_objLV.activeSelf)
			{
				m_objLV.SetActive(bActive);
			}
			
			if (bActive)
			{
				// A building whose max-grade flag is set at grade 1 shows no grade.
				if (((BuildingDataInfo)m_buildingData).bMaxGrade && ((BuildingDataInfo)m_buildingData).iBuildingGrade == 1)
				{
					m_objLV.SetActive(false);
				}
				else
				{
					// The grade is padded to three characters, so grade 7 becomes "  7" and grade
					// 12 becomes " 12".
					m_lbGrade.text = ((BuildingDataInfo)m_buildingData).iBuildingGrade.ToString().PadLeft(3, ' ');
				}
			}
		}
	}
	
	#endregion

	private void InitPanel()
	{
		m_tranself = transform;
		// The UI panel sits two levels up, under "PanelUI Building", and is matched by this
		// GameObject's name. Renaming either one breaks the lookup.
		Transform panel = m_tranself.parent.parent.FindChild("PanelUI Building/" + name);
		Vector3 temp = m_tranself.localPosition;
		// Every building except the four farmland IDs has its Z adjusted by CityMap.
		if (m_iBuildingID != E_BuildingID.农田 && 
		    m_iBuildingID != E_BuildingID.农田2 &&
		    m_iBuildingID != E_BuildingID.农田3 &&
		    m_iBuildingID != E_BuildingID.农田4)
		{
			m_tranself.localPosition = CityMap.AdjustZ(temp);
		}
		// temp was copied before the adjustment, so the panel gets the building's original x and y
		// with z set to 0.
		temp.z = 0;
		panel.localPosition = temp;
		m_objCentor = panel.FindChild("Centor").gameObject;
		m_objState = panel.FindChild("Head").gameObject;
		m_objTime = panel.FindChild("Time").gameObject;
		m_objLV = panel.FindChild("LV").gameObject;
		#region 添加压感控件
		// The "Colliders" child gets a press effect that scales the whole building to 1.1 over
		// 0.05 seconds.
		UIButtonScale bs = m_tranself.FindChild("Colliders").gameObject.AddComponent<UIButtonScale>();
		bs.hover = Vector3.one;
		bs.pressed = new Vector3(1.1f, 1.1f, 1f);
		bs.duration = 0.05f;
		bs.tweenTarget = m_tranself;
		#endregion
		m_spBuildingSkin = m_tranself.FindChild("Skin/Sprite").GetComponent<UISprite>();
		// Cleared so that SetSkin sees a change and calls MakePixelPerfect on the first real
		// atlas.
		m_spBuildingSkin.atlas = null;


		#region 串门，掠夺初始化

		// This runs before the head widget exists, so only GameObject visibility is set here. The
		// head icon is chosen later by SetStateSprite and SetHead.
		if (BuildingManager.GetTownType() != BuildingManager.TownType.Own)
		{
			if (((BuildingDataInfo)m_buildingData).iBuildingID == 12 ||
			    ((BuildingDataInfo)m_buildingData).iBuildingID == 105)
			{
				GameObject objEffect = m_tranself.FindChild("Effect").gameObject;
				if (((BuildingDataInfo)m_buildingData).iBuildingGrade <= 0 && objEffect != null)
				{
					objEffect.SetActive(false);
				}
			}

			BuildingHeadState headState = m_objState.GetComponent<BuildingHeadState>();
			if (BuildingManager.GetTownType() == BuildingManager.TownType.KindVisit)
			{
				m_objCentor.SetActive(false);
				m_objState.SetActive(false);
				m_objTime.SetActive(false);
				m_objLV.SetActive(false);

				if (((BuildingDataInfo)m_buildingData).mainState == BuildingMainState.eUpGrading)
				{
					m_objState.SetActive(true);
					m_objTime.SetActive(true);
				}
				
				if (((BuildingDataInfo)m_buildingData).iBuildingType == 2 || ((BuildingDataInfo)m_buildingData).iBuildingType == 3)
				{
					if (((BuildingDataInfo)m_buildingData).mainState == BuildingMainState.eProducting)
					{
						m_objState.SetActive(true);
					}
				}
			}
			else if (BuildingManager.GetTownType() == BuildingManager.TownType.SpiteVisit)
			{
				m_objState.SetActive(false);
				m_objCentor.SetActive(false);
				m_objTime.SetActive(false);
				m_objLV.SetActive(false);

				if (((BuildingDataInfo)m_buildingData).iBuildingType == 100 || ((BuildingDataInfo)m_buildingData).iBuildingType == 2 || ((BuildingDataInfo)m_buildingData).iBuildingType == 3)
				{
					if (((BuildingDataInfo)m_buildingData).iBuildingGrade > 0 && !BuildingManager.m_PlunderList.Contains(((BuildingDataInfo)m_buildingData).iBuildingID))
					{
						m_objState.SetActive(true);
					}
				}
			}
			else if (BuildingManager.GetTownType() == BuildingManager.TownType.OnlyLook)
			{
				m_objState.SetActive(false);
				m_objCentor.SetActive(false);
				m_objTime.SetActive(false);
				m_objLV.SetActive(false);
			}
		}

		#endregion
		
	}
	
	#region 计时条
	
	private void InitTimeSlider()
	{
		// Creates the slider only when none exists, then hides it in the callback.
		if (null == m_timeSlider)
		{
			TimeSlider.Create(m_objTime, 1, 1, delegate(GameObject go){
				m_timeSlider = go.GetComponent<TimeSlider>();
				SetTimeSlider(false);
			});
		}
	}
	
	private void SetTimeSlider(bool bActive, int iCur = 1, int iTotal = 1)
	{
		// Calls made before the slider exists are dropped, not queued.
		if (null == m_timeSlider)
		{
			return;
		}
		if (bActive)
		{
			// The value is set before activation, so the bar never shows a stale value.
			m_timeSlider.SetValue(iCur, iTotal);
		}
		if (m_timeSlider.gameObject.activeSelf != bActive)
		{
			m_timeSlider.gameObject.SetActive(bActive);
		}
	}
	
	#endregion
	
	#region 建筑头顶状态

	private void InitHead()
	{
		// Creates the head widget the same way AddChildren does, but without triggering
		// InitBuilding.
		if (null == m_headState)
		{
			BuildingHeadState.Create(m_objState, "bt_kexinjian", true, delegate(GameObject go)
			{
				m_headState = go.GetComponent<BuildingHeadState>();
				
				//注册响应事件
				GlobalMethod.RegistObjectMessage(go, gameObject, "OnClick", UIButtonMessage.Trigger.OnClick, true);
				
				SetHead(false);
			});
		}
	}
	
	private void SetHead(bool bActive, string strIcon = "", bool bHideBack = false)
	{
		if (null == m_headState)
		{
			return;
		}

		// Only the own-town branch honours bActive and strIcon. The visit branches pick a fixed
		// icon from the record's state and type, and leave visibility to SetActive calls
		// elsewhere.
		if (BuildingManager.GetTownType() == BuildingManager.TownType.Own)
		{
			if (bActive != m_headState.gameObject.activeSelf)
			{
				m_headState.gameObject.SetActive(bActive);
			}
			if (bActive)
			{
				m_headState.Init(strIcon, bHideBack);
			}
		}
		else if (BuildingManager.GetTownType() == BuildingManager.TownType.KindVisit)
		{
			if (((BuildingDataInfo)m_buildingData).mainState == BuildingMainState.eUpGrading)
			{
				m_headState.Init("bt_chutou");
			}

			if (((BuildingDataInfo)m_buildingData).iBuildingType == 2 || ((BuildingDataInfo)m_buildingData).iBuildingType == 3)
			{
				if (((BuildingDataInfo)m_buildingData).mainState == BuildingMainState.eProducting)
				{
					m_headState.Init("icon_zhaohuo");
				}
			}
		}
		else if (BuildingManager.GetTownType() == BuildingManager.TownType.SpiteVisit)
		{
			if (((BuildingDataInfo)m_buildingData).iBuildingType == 100 || ((BuildingDataInfo)m_buildingData).iBuildingType == 2 || ((BuildingDataInfo)m_buildingData).iBuildingType == 3)
			{
				m_headState.Init("bt_zhandou");
			}
		}
		else if (BuildingManager.GetTownType() == BuildingManager.TownType.OnlyLook)
		{
			// In look-only mode any head update hides all four panel containers.
			m_objState.SetActive(false);
			m_objCentor.SetActive(false);
			m_objTime.SetActive(false);
			m_objLV.SetActive(false);
		}
	}
	
	#endregion
	
	private void SetSkin(UIAtlas atlas, Color cColor)
	{
		// The atlas is reassigned and the sprite resized only when the atlas changes, which avoids
		// redundant MakePixelPerfect calls during repeated ticks.
		if (m_spBuildingSkin.atlas != atlas)
		{
			m_spBuildingSkin.atlas = atlas;
			if (null != atlas)
			{
				m_spBuildingSkin.MakePixelPerfect();
			}
		}

		
		// The colour is applied only together with a non-null atlas.
		if (null != atlas)
		{
			m_spBuildingSkin.color = cColor;
		}
	}
	
	#region 建筑特效

	private void SetShinning(bool bActive)
	{
		if (bActive)
		{
			// The shine is built from the current skin atlas and the atlas at index 5. The guard
			// is set only in the load callback.
			if (null == m_spriteShining)
			{
				((BuildingDataInfo)m_buildingData).GetBuildingAtlas(delegate(object atlas)
				{
					m_spriteShining = SpriteShining.StartShining(m_spBuildingSkin.gameObject, 
					                                             m_spBuildingSkin.atlas, 
					                                             (UIAtlas)atlas,
					                                             0);
				}, 5);
			}
		}
		else
		{
			if (null != m_spriteShining)
			{
				// Destroys the shine component and clears the handle, so the next
				// SetShinning(true) creates a new one.
				Destroy(m_spriteShining);
				m_spriteShining = null;
			}
		}
	}
	
	private void SetFire(bool bActive)
	{
		if (bActive)
		{
			// The fire is created under the panel's "Centor" container, and the handle is stored
			// when creation completes.
			if (null == m_effectFire)
			{
				EffectFire.BuildingCreateFire(5, m_objCentor.transform, delegate(GameObject go){
					m_effectFire = go.GetComponent<EffectFire>();
				});
			}
		}
		else
		{
			if (null != m_effectFire)
			{
				// Destroys the whole fire GameObject, not just the component.
				Destroy(m_effectFire.gameObject);
				m_effectFire = null;
			}
		}
	}
	
	private void SetWheat(bool bActive)
	{
		// The wheat child is optional; a missing one is ignored.
		if (null != m_objwheat)
		{
			m_objwheat.SetActive(bActive);
		}
	}
	
	private void InitWheat()
	{
		if (null == m_objwheat)
		{
			// Looks the child up once and starts it hidden.
			Transform temp = transform.FindChild("Wheat");
			if (null != temp)
			{
				m_objwheat = temp.gameObject;
				SetWheat(false);
			}
		}
	}
	
	public void StartTotemImageEffect()
	{
		EffectBuildingUpgrade.Create(m_objCentor);
		SetShinning(true);
		// Three seconds later EndTotemImageEffect turns the shine off and reloads the atlas. A
		// no-argument CancelInvoke on this component in the meantime, such as from
		// BuildingTimeTicket, also cancels this call.
		Invoke("EndTotemImageEffect", 3);
	}
	
	private void EndTotemImageEffect()
	{
		SetShinning(false);
		UpdateAtlas();
	}
	#endregion

	#region 加速，增产，掠夺

	public void SetBuildingSpeed(bool bSpeed)
	{
		// Records the flag that OnClick checks and hides the head container.
		mIsSpeed = bSpeed;

		m_objState.SetActive(false);
	}

	public void SetBuildingIncrease(bool bIncrease)
	{
		// Records the flag that blocks a second production-increase request and hides the head
		// container.
		mIsIncrease = bIncrease;

		m_objState.SetActive(false);
	}

	public void SetBuildingPlunder(bool bPlunder)
	{
		// Records the flag that blocks a second plunder request and hides the head container.
		mIsPlunder = bPlunder;

		m_objState.SetActive(false);
	}

	#endregion
}
