/*
 * Manages the town's workers, but only when the current town is the player's own: on start it
 * spawns one permanent worker per worker count in the master info, then hands out building jobs
 * and worker events to idle workers. A worker counts as free when its main state is eNoJob, and
 * every lookup scans m_createdWorker in list order. Jobs and events that find no free worker are
 * parked in a FIFO queue and list, for workers to pull later through GetAndDeleteWorkTask and
 * GetAndDeleteSavedEvent. All state is static, so OnDestroy clears it, and a later town does not
 * inherit stale workers or pending work.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 城镇的工人管理: 进城时按空闲工人数生成工人, 派工人去建筑干活(建造、生产), 干完收回;
/// 工人事件(发生、超时、领奖); 没人接的任务和事件先存起来, 工人闲下来再做.
/// </summary>
public class WorkerMain : MonoBehaviour
{
	//场景里的工人
	public static List<Worker> m_createdWorker = new List<Worker>();

	//建筑类型 -> 工人生产时的状态
	public static XMap<int, int> m_buildingProductType = new XMap<int, int>()
	{
		{(int)E_BuildingType.图腾,		(int)E_WorkerMainState.eCreateBuild},
		{(int)E_BuildingType.民居,		(int)E_WorkerMainState.eProductOre},
		{(int)E_BuildingType.农田,		(int)E_WorkerMainState.eProductFood},
		{(int)E_BuildingType.淘金场,		(int)E_WorkerMainState.eProductOre},
		{(int)E_BuildingType.兵营,		(int)E_WorkerMainState.eCreateBuild},
		{(int)E_BuildingType.洞穴,		(int)E_WorkerMainState.eTrainPet},
		{(int)E_BuildingType.驯龙场,		(int)E_WorkerMainState.eTrainPet},
		{(int)E_BuildingType.科技馆,		(int)E_WorkerMainState.eCreateBuild},
		{(int)E_BuildingType.铁匠铺,		(int)E_WorkerMainState.eProductOre},
		{(int)E_BuildingType.集市,		(int)E_WorkerMainState.eCreateBuild},
		{(int)E_BuildingType.竞技场,		(int)E_WorkerMainState.eCreateBuild},
		{(int)E_BuildingType.副本,		(int)E_WorkerMainState.eCreateBuild},
		{(int)E_BuildingType.伐木场,		(int)E_WorkerMainState.eProductWood},
		{(int)E_BuildingType.采石场,		(int)E_WorkerMainState.eProductStone},
		{(int)E_BuildingType.采矿场,		(int)E_WorkerMainState.eProductOre},
		{(int)E_BuildingType.资源场,		(int)E_WorkerMainState.eProductOre},
		{(int)E_BuildingType.传送门,		(int)E_WorkerMainState.eCreateBuild},
		{(int)E_BuildingType.元素塔,		(int)E_WorkerMainState.eCreateBuild},
		{(int)E_BuildingType.造物主遗迹,	(int)E_WorkerMainState.eCreateBuild},
		{(int)E_BuildingType.附魔神殿,	(int)E_WorkerMainState.eCreateBuild},
		{(int)E_BuildingType.龙岛,		(int)E_WorkerMainState.eCreateBuild},
	};

	//工人回家的地点
	private static int m_iRandCampMapID = -1;

	//没人做的任务、事件
	private static Queue<WorkerTaskNode> m_workTasks = new Queue<WorkerTaskNode>();
	/// <summary>
	/// Pending event indexes in arrival order; 0 is never stored, because GetAndDeleteSavedEvent
	/// uses 0 to mean "none".
	/// </summary>
	private static List<int> m_savedEvents = new List<int>();

	void Start()
	{
		// Visiting another player's town creates no workers and does not pick a home spot.
		if (BuildingManager.GetTownType() != BuildingManager.TownType.Own)
		{
			return;
		}
		InitCampMapID();
		int iCount = TownMain.GetMasterInfo().iWorker;
		for (int i = 0; i < iCount; ++i)
		{
			Worker.CreateWorker(E_WorkerType.ePermanent);
		}
	}

	void OnDestroy()
	{
		// The lists are static and outlive this component, so without clearing they would still
		// hold destroyed workers and old tasks when the next town loads.
		m_createdWorker.Clear();
		m_workTasks.Clear();
		m_savedEvents.Clear();
	}

	#region 工作

	/// <summary>
	/// 空闲的工人数
	/// </summary>
	public static int iFreeWorkerCount
	{
		get
		{
			int iCount = 0;
			foreach (Worker worker in m_createdWorker)
			{
				// Null entries are skipped, so destroyed workers left in the list are never
				// counted.
				if (worker != null && worker.mainState == E_WorkerMainState.eNoJob)
				{
					++iCount;
				}
			}
			return iCount;
		}
	}

	/// <summary>
	/// 派 iWorkerCount 个工人去建筑(building 为空时在城里乱跑), 空闲工人不够时新来工人
	/// </summary>
	public static void StartWork(BuildingModel building, int iTotalWorker, int iWorkerCount, E_WorkerMainState eState, E_GoToWorkType eType = E_GoToWorkType.eNomal)
	{
		// For each worker needed, the first free worker is used; when none is free, a new
		// permanent worker is created and the callback sends it to the same building once its
		// object is loaded.
		for (int i = 0; i < iWorkerCount; ++i)
		{
			Worker worker = GetFreeWorker();
			if (worker != null)
			{
				worker.GoToBuilding(building, eState, eType);
			}
			else
			{
				Worker.CreateWorker(E_WorkerType.ePermanent, delegate(GameObject go)
				{
					go.GetComponent<Worker>().GoToBuilding(building, eState, eType);
				});
			}
		}
	}

	/// <summary>
	/// 建筑的活干完了, 在那干活的工人收工
	/// </summary>
	public static void RecoverWorker(int iBuildingID)
	{
		// Iterates over a copy, because changing a List inside a foreach over it throws, and
		// CompleteWork runs inside this loop.
		foreach (Worker worker in m_createdWorker.ToArray())
		{
			if (worker != null && worker.iBuildingID == iBuildingID)
			{
				worker.CompleteWork();
			}
		}
	}

	/// <summary>
	/// Returns the first eNoJob worker in list order, or null when every worker is busy or the list
	/// is empty.
	/// </summary>
	static Worker GetFreeWorker()
	{
		foreach (Worker worker in m_createdWorker)
		{
			if (worker != null && worker.mainState == E_WorkerMainState.eNoJob)
			{
				return worker;
			}
		}
		return null;
	}

	public static void SaveWorkTask(WorkerTaskNode taskNode)
	{
		// A node in eNoJob is dropped, since eNoJob is the "no task" marker that
		// GetAndDeleteWorkTask returns on an empty queue.
		if (taskNode.eState != E_WorkerMainState.eNoJob)
		{
			m_workTasks.Enqueue(taskNode);
		}
	}

	/// <summary>
	/// 取出一个存着的任务, 没有时 eState 为 eNoJob
	/// </summary>
	public static WorkerTaskNode GetAndDeleteWorkTask()
	{
		if (m_workTasks.Count == 0)
		{
			return new WorkerTaskNode();
		}
		return m_workTasks.Dequeue();
	}

	public static int iRandCampMapID
	{
		get
		{
			// Picks a home spot lazily on first read, so callers get a valid ID even if Start has
			// not run.
			if (m_iRandCampMapID == -1)
			{
				InitCampMapID();
			}
			return m_iRandCampMapID;
		}
	}

	/// <summary>
	/// 重新选工人回家的地点: 随机一个建好的民居, 没有时随机一个空格子
	/// </summary>
	public static void InitCampMapID()
	{
		List<int> camps = new List<int>();
		foreach (BuildingDataInfo data in BuildingManager.buildingDataList.Values)
		{
			// Only houses that are built (grade above 0) count; for example, with three built
			// houses, Random.Range(0, 3) picks index 0, 1 or 2, since the int overload excludes
			// the upper bound.
			if (data.iBuildingType == (int)E_BuildingType.民居 && data.iBuildingGrade > 0)
			{
				camps.Add(data.iBuildingID);
			}
		}
		m_iRandCampMapID = camps.Count > 0 ? camps[Random.Range(0, camps.Count)] : CityMap.RandEmptyBoxID();
	}

	#endregion

	#region 工人事件

	/// <summary>
	/// 工人事件发生: 交给一个空闲工人, 没有时先存起来
	/// </summary>
	public static void WorkerEventHappen(CMD_G_Event ce)
	{
		Worker worker = GetFreeWorker();
		if (worker == null)
		{
			SaveWorkerEvent(ce.iIndex);
			return;
		}
		// The event config is looked up by the server's event index, and the worker receives both
		// the config's event ID and that index.
		G_NormalEventProbability workEvent = new G_NormalEventProbability();
		ScriptInfo.GetWorkerEvent(ce.iIndex, ref workEvent);
		worker.RecvEvent(workEvent.iEventID, ce.iIndex);
	}

	public static void SaveWorkerEvent(int iEventIndex)
	{
		// Index 0 and duplicates are ignored, so one event is never queued twice.
		if (iEventIndex != 0 && !m_savedEvents.Contains(iEventIndex))
		{
			m_savedEvents.Add(iEventIndex);
		}
	}

	/// <summary>
	/// 取出一个存着的事件, 没有时返回 0
	/// </summary>
	public static int GetAndDeleteSavedEvent()
	{
		if (m_savedEvents.Count == 0)
		{
			return 0;
		}
		// Removes from the front, so saved events are handed out oldest first.
		int iEventIndex = m_savedEvents[0];
		m_savedEvents.RemoveAt(0);
		return iEventIndex;
	}

	public static Worker GetEventWorker(int iEventID)
	{
		foreach (Worker worker in m_createdWorker)
		{
			// Matches only workers still in eEvent, so a worker that already finished or timed out
			// its event is not found again.
			if (worker != null && worker.mainState == E_WorkerMainState.eEvent && worker.iEventID == iEventID)
			{
				return worker;
			}
		}
		return null;
	}

	public static void WokerEventTimeOut(int iEventID, int iEventIndex)
	{
		// The index is removed from the saved list as well, because an event that times out before
		// any worker took it must not be handed out later.
		m_savedEvents.Remove(iEventIndex);
		Worker worker = GetEventWorker(iEventID);
		if (worker != null)
		{
			worker.EventTimeOut();
		}
	}

	public static void WorkerGetEventAward(int iEventID)
	{
		Worker worker = GetEventWorker(iEventID);
		if (worker != null)
		{
			worker.StartHavest();
		}
	}

	#endregion

	#region 红包

	/// <summary>
	/// iCount 个拿了红包的工人回去干活
	/// </summary>
	public static void DeleteRedBag(int iCount)
	{
		foreach (Worker worker in m_createdWorker.ToArray())
		{
			// Stops after iCount workers in list order; zero or a negative count stops none.
			if (iCount <= 0)
			{
				break;
			}
			if (worker != null && worker.mainState == E_WorkerMainState.eRedBag)
			{
				worker.CompleteWork();
				--iCount;
			}
		}
	}

	public static void AllStopRedBag()
	{
		// Passing the total worker count is enough to end the red-bag state for every worker that
		// has it.
		DeleteRedBag(m_createdWorker.Count);
	}

	#endregion
}
