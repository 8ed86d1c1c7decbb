/// <summary>
/// 一个进行中的任务: 交任务的NPC(没有时为 eAnyOne)
/// </summary>
public class TaskData
{
	public ENUM_RoleType eRoleType;
}
