/// <summary>
/// 探访列表的人数(好友, 随机玩家各 VISIT_MAX 个, 同 C_SeekData.lFriend/lRandPlayer)
/// </summary>
public enum VisitCount
{
	VISIT_MAX = 5,
}
