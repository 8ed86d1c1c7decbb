/// <summary>
/// 领主职业
/// </summary>
public enum LordsProfession
{
	eNon = 0,
	Barbarians = 1,//蛮战
	FirePriest = 2,//火祭
	Hunter = 3,//猎魔
	Assassin = 4,//刺客
	/// <summary>
	/// Aliases reuse values 1 and 4, so one switch cannot list both names.
	/// </summary>
	Warrior = Barbarians, Archer = Assassin,//创建领主面板用的名字
}
