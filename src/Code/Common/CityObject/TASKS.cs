/*
 * Holds static task state and sends two task requests. The in-progress tasks and the
 * task-to-building table are XMaps of plain objects that readers cast back to TaskData or
 * List<int>. Both requests are serialized under MAIN_G_TASK_EVENT_CITY.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 任务: 进行中的任务, 未建造建筑与解锁它的任务的对应(任务ID -> 建筑ID列表)
/// </summary>
public class TASKS
{
	//进行中的任务: 任务ID -> TaskData
	public static XMap<int, System.Object> m_taskData = new XMap<int, System.Object>();

	//任务ID -> List<int> 建筑ID
	public static XMap<int, System.Object> m_taskBuldingRelation = new XMap<int, System.Object>();

	/// <summary>
	/// 向服务器询问这些任务的状态
	/// </summary>
	public static void SendInquiryTask(CMD_G_TaskInquiry[] info)
	{
		// The whole array goes out as one message.
		byte[] sendData = Converter.Structs2Bytes(info);
		HandleGameNetMessage.SendNetData(sendData, CMD_GAME.MAIN_G_TASK_EVENT_CITY, CMD_GAME.SUB_G_TASK_COMPLETE_INQUIRY);
	}

	/// <summary>
	/// 某个NPC身上进行中的任务, 没有时为 null
	/// </summary>
	public static TaskData GetRoleTask(ENUM_RoleType eRoleType)
	{
		foreach (System.Object obj in m_taskData.Values)
		{
			// Entries that are not TaskData are skipped, and the first match in enumeration order
			// is returned.
			TaskData task = obj as TaskData;
			if (task != null && task.eRoleType == eRoleType)
			{
				return task;
			}
		}
		return null;
	}

	/// <summary>
	/// 找NPC交任务
	/// </summary>
	public static void SendTaskRole(ENUM_RoleType eRoleType)
	{
		CMD_G_TaskRole role = new CMD_G_TaskRole();
		role.dwUserID = PlayerInfo.m_dwGameID;
		role.iRoleType = (int)eRoleType;
		HandleGameNetMessage.SendNetData(Converter.Struct2Bytes<CMD_G_TaskRole>(role), CMD_GAME.MAIN_G_TASK_EVENT_CITY, CMD_GAME.SUB_G_TASK_ROLE);
	}
}
