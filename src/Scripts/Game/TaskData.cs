/// <summary>
/// 一个进行中的任务: 任务ID, 交任务的NPC(没有时为 eAnyOne)
/// </summary>
public class TaskData
{
	public int iTaskID;
	public ENUM_RoleType eRoleType;
}
