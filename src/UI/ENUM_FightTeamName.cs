using UnityEngine;

/// <summary>
/// Numbered 1 to 48 by position, with only the first value explicit; inserting a member renumbers
/// every later one.
/// </summary>
public enum ENUM_FightTeamFail
{
	FT_NO_GRADE = 1,			//无阵战任务等级不足以创建战阵
	FT_NO_GOLD,					//无阵战元宝不足
	FT_NAME_INVALID,			//战队名称非法
	FT_HAS_EXIST,				//战队有重复
	FT_NO_FIND,					//战队没有找到
	FT_FULL,					//战队已满，无法加入
	FT_HAVE_FT,					//玩家已有战队
	FT_NO_PLAY,					//不能挑战自己队伍
	FT_BOSS_ELITE,				//精英阵战中的Boss不能删除
	FT_ELITE_DUP,				//精英阵战中的怪物不能和Boss同位置
	FT_MEMBER_INVALID,			//战队成员非法，找回问题，两次请求战队信息和操作成员之间队伍发生变化
	FT_NO_FOOD,					//无阵战粮食不足
	FT_NO_DIAMOND,				//无阵战钻石不足
	FT_CANNOT_FIRE,				//有默认阵容不能解雇
	FT_NO_ITEM,					//无阵战物品不足(研究院)
	/// <summary>
	/// Success codes share this numbering: FT_UP_GRADE_SUC is 16 and FT_SUMMON_SUC 25.
	/// </summary>
	FT_UP_GRADE_SUC,            //升级成功
	FT_DATA_ERROR,              //数据错误
	FT_NO_NUM,                  //次数不足
	FT_NO_BOSS,                 //没有boss
	FT_SCIENCE_UP_GRADE_SUC,    //研究院升级成功
	FT_SCIENCE_UP_GRADE_FAIL,   //研究院升级失败
	FT_NO_SCIENCE,              //没有此研究项目
	FT_GRADE_FAIL,				//研究项目等级不足
	FT_NO_CONTRIB,				//贡献度不足
	FT_SUMMON_SUC,			//召唤成功
	FT_SUMMON_NO_NUM,		//没有足够的次数
	FT_SUMMON_NO_BOSS,		//没有足够的boss
	FT_SUMMON_NO_FREE,		//不是免费时间
	FT_SUMMON_REWARD,		//还没有奖励
	FT_SUMMON_REWARD_SUC,	//求助奖励成功
	FT_SUMMON_REWARD_MAX,	//领取的求助奖励次数到达最大次数
    FT_SUMMON_HELP_SUC,		//求助成功
	FT_SUMMON_MAX,		//求助次数到达最大
	FT_NO_SUMMON,		//没有求助记录
	FT_SUMMON_LEAVE_SUC,		//求助记录删除成功
	FT_NO_BAG_ROOM,				//背包空间不足
	FT_NO_SUMMON_NEMBER,		//没有合适的求助人员
	FT_SUMMON_WIN,				//求助成功
	FT_SCIENCE_OBJ_OWN,			//化身，大象，天神已经存在
	FT_NO_VIP,					//vip等级不够
	FT_LEAVE_TIME,				//冷却时间不够
	FT_NO_PASS_BOSS,           //预备Boss没有全部击杀
	FT_SCIENCE_MAX,				//研究院等级已满
	FT_CS_FIGHT,				//请求切磋失败，玩家不在线，离线状态，
	FT_UPGRADE_EXP_INVIT,		//升级需要先击杀BOSS
	FT_SUMMON_ALREADY_EXIT,		//召唤法阵已存在
	FT_SUMMON_OVER,				//召唤的BOSS已被击杀，等待领奖
	FT_SUMMON_REWARD_ALREADY_SEND,	//奖励已发放
}
