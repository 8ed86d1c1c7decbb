using UnityEngine;

/// <summary>
/// 战队成员容器(出战/防守阵容中的一格), 放一个 ClanMember
/// </summary>
public class ClanMemberSlot : Slot<ClanMember, CLI_ClanMember>
{
}
