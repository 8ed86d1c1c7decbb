/// <summary>
/// Defines the numeric codes the client uses for failure reasons, statuses, ranking lists, platform
/// and channel identifiers, building, task and worker kinds, and small UI states. The file holds
/// only int-based enums, with no methods or shared state. Many enums start at 1 or set explicit
/// values with gaps, and several declare aliases that share a value, so a member's number comes
/// from these initializers and not only from its position. Inserting a member without an explicit
/// value shifts every later implicit value in that enum.
/// </summary>
public enum ENUM_ProductBuildSpeedUpFail
{
    /// <summary>
    /// PBSUF_NO_DIAMOD is 0 and the next two are 1 and 2; with no success member, a zeroed value of
    /// this type reads as the no-diamond failure.
    /// </summary>
    PBSUF_NO_DIAMOD,   ///还没有钻石数目
    PBSUF_NO_PRODUCTING_BUILD,  ///没有正在生产的建筑
    PBSUF_CAN_NOT_PRODUCT_BUILD,
};
/// <summary>
/// Counting starts at 1, so PF_IN_PRODUCT is 2 and PE_NO_GOLD is 11; zero names no member, so a
/// default-initialized value of this type matches none of them.
/// </summary>
public enum ENUM_ProductFail
{
    PF_IN_EVENT = 1,                    //建筑繁忙
    PF_IN_PRODUCT,                      //资源正在生产
    PF_IN_NEED_WAIT,                    //请先领取资源
    PF_NO_WORKER,                       //没有可用工人
    PF_ERR_PRODUCT_TYPE,                //不会生产此类型资源
    PF_NO_STAMINA,                      //体力不足
    PF_BUILDING_UPGRADE,                //建筑正在升级
    PF_BUINGING_EVENT,                  //正被占领，不可生产
    PF_BAG_NO_SPACE,                    //背包已满
    PE_NO_DIAMOD,                       //没有钻石
    PE_NO_GOLD,                          //金币不够
};
/// <summary>
/// -1 and 0 are fixed and the rest count up from 0, so EPE_NO_GOLD is 1 and EPE_MAX_SLOT is 4.
/// </summary>
public enum ENUM_PunchEquipFail
{
    EPE_DATA_ERROR = -1,
    EPE_SUCCESS = 0,
    EPE_NO_GOLD,
    EPE_NO_DIAMOND,
    EPE_NO_ITEM,
    EPE_MAX_SLOT,
};
public enum ENUM_RANKING_LIST_TYPE
{
    GRADE,      			//角色等级排行榜
    POWER,					//角色战力排行榜
    RANKING,				//角色竞技排行榜
    WIN,					//角色连胜排行榜
    TEAM,					//战队排行榜
    FLAG,				//角色战旗排行榜
    PLUNDER,				//角色掠夺排行榜
    /// <summary>
    /// MAX equals the number of list types before it: GRADE is 0 and PLUNDER is 6, so MAX is 7. A
    /// list type added above MAX raises it by one; one added below it is left out of that count.
    /// </summary>
    MAX,
};
public enum ENUM_RESCUE
{
    /// <summary>
    /// Starts at 1, so RESCUE_TIMES is 5 and zero names no reason.
    /// </summary>
    RESCUE_DATA = 1,                    //数据异常
    RESCUE_RES,                         //资源点被占领，不能救援
    RESCUE_USER,                        //不能救援自己
    RESCUE_HOSTAGE,                     //您已不是人质
    RESCUE_TIMES,                       //剩余次数不足
};
public enum ENUM_RESCUE_TYPE
{
    RESCUE_FIGHT = 1,                   //救援方式，拼战力
    RESCUE_MONEY,                       //救援方式，拼钻石
};
public enum ENUM_RES_SPOT_DEPEND_LOSE
{
    SPOT_DEPEND_LOSE_TEAM       = 0,        //丢失资源点，无队伍
    SPOT_DEPEND_LOSE_SPOT       = 1,        //丢失资源点，占领失败
    SPOT_DEPEAD_LOSE_USER_DEPEND = 2,       //丢失资源点，派遣到竞技场或者守城部队
    SPOT_DEPEAD_LOSE_TEAMLEADER = 3,        //丢失资源点，非队长
    SPOT_DEPEND_LOSE_USER_IN_TEAM = 4,      //亡灵国度的人丢失资源点
};
public enum ENUM_RES_SPOT_GIVEUP_FAIL
{
    SPOT_GIVEUP_LOSE_TEAMLEADER             = 0,        //放弃资源点，非队长
    SPOT_GIVEUP_LOSE_NO_TEAM                = 1,        //放弃资源点，无队伍
    /// <summary>
    /// Takes the value after 1, so it is 2.
    /// </summary>
    SPOT_GIVEUP_LOSE_SPOT,                              //丢失资源点，占领失败
};
public enum ENUM_RES_SPOT_OCCUPY_CHANGE
{
    SPOT_OCCUPY_CHANGE_LOSE_TIMEOUT      = 1,       //失去占领，超时
    SPOT_OCCUPY_CHANGE_LOSE_PLAYER       = 2,       //失去占领，玩家放弃
};
public enum ENUM_RES_SPOT_OCCUPY_LOST
{
    OCCUPY_LOST_LEVEL                        = 0,   //丢失资源点,禁止互殴
    OCCUPY_LOST_TEAMLEADER                   = 1,   //丢失资源点,非队长
    OCCUPY_LOST_PROTECTTIME                  = 2,   //丢失资源点,新手保护
    OCCUPY_LOST_FULLLIMIT                    = 3,   //丢失资源点,粮食满限制
    OCCUPY_LOST_RESLESS                      = 4,   //丢失资源点,资源点资源不足
    OCCUPY_LOST_OCCUPY                       = 5,   //丢失资源点,资源点被占领
    OCCUPY_LOST_GRADE                        = 6,   //丢失资源点,等级不足
    OCCUPY_LOST_DIAMOD                       = 7,   //丢失资源点,钻石不足
    OCCUPY_LOST_RESTYPE_ERR                  = 8,   //丢失资源点,类型不符
};
public enum ENUM_RES_SPOT_PRODUCT_LOSE
{
    /// <summary>
    /// Values skip 1: 0, then 2 and 3, so casting 1 to this type gives a value with no named
    /// member.
    /// </summary>
    SPOT_PRODUCT_LOSE_TEAM                   = 0,   //生产资源，报错
    SPOT_PRODUCT_LOSE_USER_NOT_IN_TEAM       = 2,   //生产资源，无从下手
    SPOT_PRODUCT_LOSE_RES_NOT_FIND           = 3,   //生产资源，资源不足
};
public enum ENUM_RES_SPOT_STATUS
{
    /// <summary>
    /// SPOT_IDLE is 0, so a field of this type that was never set reads as idle.
    /// </summary>
    SPOT_IDLE,                                       //空闲
    SPOT_PRODUCTING,                                 //生产
    SPOT_FULL,                                       //产满资源
};
public enum ENUM_RaidFail
{
    /// <summary>
    /// RAID_STOP is 0 and the others count up, ending with RAID_DATA at 5.
    /// </summary>
    RAID_STOP = 0,
    RAID_STAMINA,
    RAID_BAG,
    RAID_STATUS,
    RAID_TIME,
    RAID_DATA       //找不到相应副本
}; // 扫荡的错误类型定义
public enum ENUM_RaidSpeed
{
    RAIDSPEED_DIAMOD  = 0,
    RAIDSPEED_BAG     = 1,
    RAIDSPEED_STAMINA = 2,
}; //加速扫荡错误类型
public enum ENUM_RankSalaryFail
{
    /// <summary>
    /// Same pattern as the other -1/0 enums: ERR_NO_RANK is 1 and ERR_HAS_REQ is 2.
    /// </summary>
    ERR_DATA_ERROR = -1,
    ERR_SUCCESS = 0,
    ERR_NO_RANK,
    ERR_HAS_REQ,
};
public enum ENUM_RegionUnlockFail
{ // 开启与解锁地区的错误信息值
    /// <summary>
    /// Zero here is the already-unlocked case rather than a plain success, so a default value of
    /// this type reads as ERU_REGION_UNLOCK; the rest run 1 to 5, ending with ERU_DIAMOD_LACK.
    /// </summary>
    ERU_REGION_UNLOCK = 0,      // 地区已解锁(已开放)
    ERU_NO_REGION,              // 无此地区
    ERU_NO_LINK_REGION,         // 前置地区未解锁(未开放)
    ERU_MASTER_LEVEL,           // 玩家等级不足
    ERU_GLOD_LACK,              // 金币不足
    ERU_DIAMOD_LACK,            // 钻石不足
};
public enum ENUM_ResetSkillFail
{
    ERS_DATA_ERROR = -1,
    ERS_SUCCESS = 0,
    ERS_NO_SKILL,
};
public enum ENUM_RoleType
{
    /// <summary>
    /// eAnyOne is 0, the no-role state, which is also what an unset field holds; the four roles
    /// take 1 to 4.
    /// </summary>
    eAnyOne = 0,        //玩家没有选择角色
    eSage,          //贤者
    eBusinessman,   //商人
    eSaintess,      //圣女
    eBlacksmith,    //铁匠
};
public enum ENUM_SDKAPP
{
    /// <summary>
    /// Every value is written out, running 0 to 24 with no gaps, so reordering lines changes no
    /// number. Common here is 1 while ENUM_VANDORID.Common is 0, so casting one Common to the other
    /// enum does not land on the other Common.
    /// </summary>
    PC = 0,        // PC
    Common = 1,    // Other platform
    UC = 2,        // UC_Android
    DownJoy = 3,   // 当乐
    MI = 4,        // 小米
    WDJ = 5,       // 豌豆荚
    DU = 6,        // 多酷 
    Baifu = 7,     // 百度
    QiHoo = 8,     // 奇虎360
    BR = 9,        // 博瑞
    JiuYi = 10,    // 久奕
    VG = 11,       // VG
    ZH = 12,       // 掌讯
    //以上是联运版本
    DianJin = 13,  // 点金
    Fgwan    = 14, // 飞流
    Cooguo   = 15, // 酷果
    YYH      = 16, // 拇指游戏
    TTDT     = 17, // 天天动听
    PipaW    = 18, // 琵琶网
    IFeng    = 19, // 凤凰
    MM       = 20, // 移动基地
    Unicom   = 21, // 10010联通
    iapppay  = 22, // 爱贝
    haima    = 23, // 海马
    ZH_iapppay = 24, // 联运版本掌讯爱贝
};
public enum ENUM_SEEK_FIGHTING
{
    SEEK_FIGHTING_DATA = 1,     //数据异常
    SEEK_FIGHTING_USER,         //没有可以对战的人
};
public enum ENUM_SeekGivePresentFail
{
    /// <summary>
    /// Starts at 1 with the success value ESP_PRESENT_SUC, and the failures take 2 to 4;
    /// ESG_SEEKED_PRESENT_FULL carries the ESG prefix of the next enum but belongs to this one,
    /// with value 4.
    /// </summary>
    ESP_PRESENT_SUC = 1,        //好感度成功
    ESP_PRESENT_ERROR,          //数据异常
    ESP_RES_LESS,               //资源不足
    ESG_SEEKED_PRESENT_FULL,    //不能再赠送更多好感度资源
};
public enum ENUM_SeekGoodWillFail
{
    /// <summary>
    /// Starts at 1, so ESG_DATA_ERROR is 5.
    /// </summary>
    ESG_NO_SEEK_TIMES = 1,      //寻访气泡剩余次数不足
    ESG_NO_SEEKED_TIMES,        //被访气泡剩余次数不足
    ESG_NO_SEEKED_SAME,         //被访好感度请求中出现重复玩家
    ESG_USERID_ERROR,           //被访玩家id错误
    ESG_DATA_ERROR,             //数据异常
};
public enum ENUM_ServerState
{      //爆满 	火   	新 	流畅	繁忙
    /// <summary>
    /// Starts at 1, so SERVER_STATE_BUSY is 5 and zero names no state.
    /// </summary>
    SERVER_STATE_MAINTAIN = 1,	//维护
    SERVER_STATE_HOT,		    //爆满
    SERVER_STATE_NEW,		    //新
    SERVER_STATE_SMOOTH,	    //流畅
    SERVER_STATE_BUSY,		    //繁忙
};
public enum ENUM_SignRewardFail
{
    ESR_DATA_ERROR = -1,
    ESR_SUCCESS = 0,
    ESR_NO_SLOT,
    ESR_RECIEVED,
    ESR_EXPIRED,
};
public enum ENUM_SmithingEquipFail
{
    /// <summary>
    /// ESE_NO_GOLD to ESE_COOLDOWN take 1 to 5. NO_GOLD, NO_DIAMOND and NO_ITEM have the same
    /// numbers as in ENUM_PunchEquipFail, but the two are separate types and need a cast to
    /// compare.
    /// </summary>
    ESE_DATA_ERROR = -1,
    ESE_SUCCESS = 0,
    ESE_NO_GOLD,
    ESE_NO_DIAMOND,
    ESE_NO_ITEM,
    ESE_MAX_LEVEL,
    ESE_COOLDOWN,
};
public enum ENUM_SpotActivityStatus
{
	/// <summary>
	/// eClose is 0, so an unset field reads as closed; eWaiting is 1 and eOpen is 2.
	/// </summary>
	eClose = 0,   //未开启
	eWaiting,     //尚未开启
	eOpen,        //开启状态
};
public enum ENUM_TaskRequestFail
{
    /// <summary>
    /// Shares the ERU_ prefix with ENUM_RegionUnlockFail but restarts at 0, so ERU_BAG_FULL_TASK
    /// and ERU_REGION_UNLOCK are both 0 while naming different cases; the _TASK suffix keeps the
    /// names apart.
    /// </summary>
    ERU_BAG_FULL_TASK = 0,      // 背包已满
    ERU_DIAMOD_LACK_TASK,       // 钻石不足
    ERU_UNCOMPLETED_TASK,       // 客户端任务条件判断失败
};
public enum ENUM_TeamDuplicate
{//战斗相关
	/// <summary>
	/// Result codes run from 0 to 28 in declaration order, ending with
	/// TEAMDUPLICATE_AUTOMATCH_FALSE at 28; inserting a code anywhere in this run shifts every
	/// later one.
	/// </summary>
	TEAMDUPLICATE_CREATE_SUC = 0,			//创建成功
	TEAMDUPLICATE_CREATE_FAIL ,				//创建失败
	TEAMDUPLICATE_CREATE_NOFREE ,			//玩家已在队伍中
	TEAMDUPLICATE_ADD_SUC ,					//加入队伍成功
	TEAMDUPLICATE_ADD_FAIL ,				//加入队伍失败
	TEAMDUPLICATE_ADD_NOFREE ,				//玩家已在队伍中
	TEAMDUPLICATE_STATUS_FREE ,				//通知其他队员
	TEAMDUPLICATE_STATUS_READY ,			//准备
	TEAMDUPLICATE_STATUS_FAIL ,				//代表进入副本失败
	TEAMDUPLICATE_STATUS_SUC ,				//进入副本
	TEAMDUPLICATE_FASTADD_SUC ,				//快速加入队伍成功
	TEAMDUPLICATE_FASTADD_FAIL ,			//快速加入队伍失败
	TEAMDUPLICATE_FASTADD_NOFREE ,			//玩家已在队伍中
	TEAMDUPLICATE_CHANGEPOS_FAIL ,			//调整位置失败
	TEAMDUPLICATE_CHANGEPOS_SUC ,			//调整位置成功
	TEAMDUPLICATE_CHANGEROOM_FAIL ,			//切换房间失败
	TEAMDUPLICATE_CHANGEROOM_SUC ,			//切换房间成功
	TEAMDUPLICATE_CHANGEROOM_SCENE ,		//该房间没有此场景
	TEAMDUPLICATE_LEAVE_FAIL ,				//玩家几乎失败
	TEAMDUPLICATE_LEAVE_SUC ,				//玩家退出成功
	TEAMDUPLICATE_INVAIT_SUC ,				//邀请成功
	TEAMDUPLICATE_INVAIT_FAIL ,				//邀请失败
	TEAMDUPLICATE_INVAIT_FIREND ,			//该玩家不是你的好友
	TEAMDUPLICATE_INVAIT_TEAM ,				//已在队伍中
	TEAMDUPLICATE_BEGIN_SCENE ,				//该场景副本准备失败
	TEAMDUPLICATE_BEGIN_STAMINA ,			//体力不足
	TEAMDUPLICATE_BEGIN_STATUS ,			//有队员未准备
	TEAMDUPLICATE_AUTOMATCH_TRUE ,			//自动匹配成功
	TEAMDUPLICATE_AUTOMATCH_FALSE ,			//自动匹配失败
	//无效数据
	TEAMDUPLICATE_DIFFICULTY = 2,
	TEAMDUPLICATE_SCENENUM = 40,//最大场景数为40
	TEAMDUPLICATE_PLAYERCOUNT = 40//最大人数为40
};
public enum ENUM_ThrowFail
{
    ETF_DATA_ERROR = 1,     //相关数据异常
    ETF_TIMES_LESS,         //抈次数不足    
    ETF_HAVE_CHEST,         //已经存在抈物箱
    ETF_HAVE_EVENT,         //已经存在天降事件
    ETF_LEVEL_LESS,         //等级不足
};
public enum ENUM_TopChallenge
{
    /// <summary>
    /// TOPCHALLENGE_TIME is 1 and the rest count up to TOPCHANLLENGE_ME at 7.
    /// </summary>
    TOPCHALLENGE_TIME = 1,  //比试时间过早，关闭此页面
    TOPCHALLENGE_MAX_NUM,   //每日挑战达到上限
    TOPCHALLENGE_DATA,      //技术页面
    TOPCHANLLENGE_USERID,   //MSG发送ID无效
    TOPCHALLENGE_DIAMOND,   //钻石不足
    TOPCHANLLENGE_PAY,      //重置支付失败
    TOPCHANLLENGE_ME,       //挑战自己
};
public enum ENUM_TowerMsgType
{
    TOWER = 1,          //爬塔竞猜
    ARENA,              //竞技场竞猜
};
public enum ENUM_TowerPassApplyFail
{
    /// <summary>
    /// Twelve codes from 1 to 12, ending with ETPF_BAG_FULL.
    /// </summary>
    ETPF_INI_DATA_ERROR = 1,  //数据异常
    ETPF_PRE_NO_PASS,        //前置通天塔未通过
    ETPF_NO_GRADE,           //君主等级不够
    ETPF_BEGIN_HAS_PASS,     //该次通天塔已通过
    ETPF_NO_SLOTAWARD,       //该通天塔无可发放物品
    ETPF_CPID_INVALID,       //抽奖池无效
    ETPF_TREASURE_INVALID,   //物品ID错误
    ETPF_USETYPE_INVALID,    //物品类型错误
    ETPF_CREC_RES_FAIL,      //获取信息错误
    ETPF_HAVE_TREASURE,      //已获得宝物
    ETPF_PASS_LOSE,           //没通过
    ETPF_BAG_FULL,            //背包已满
};
public enum ENUM_TowerRecodeType
{
    /// <summary>
    /// The four win/lose outcomes take 1 to 4 and I_OCCUPY_SUC is 5.
    /// </summary>
    I_OCCUPY_O_SUC = 1,  //我占领敌人成功
    I_OCCUPY_O_FAIL,    //我占领敌人失败
    O_OCCUPY_I_SUC,     //敌人占领我成功
    O_OCCUPY_I_FAIL,    //敌人占领我失败
    I_OCCUPY_SUC,      //占领空位
};
public enum ENUM_UpgradeBuildSpeedUpFail
{
    /// <summary>
    /// UBSF_NO_DIAMOD is 0 and there is no success member, so a zeroed value of this type reads as
    /// that failure.
    /// </summary>
    UBSF_NO_DIAMOD,//钻石数目不够
    UBSF_NO_UPGRADING_BUILD,//没有正在升级的建筑。
};
public enum ENUM_UpgradeBuildingFail
{
    /// <summary>
    /// Explicit restarts leave 3 and 9 unused: the first two are 1 and 2, CBF_WORKER_LACK_FAIL
    /// restarts at 4 and runs to CBF_DB_NET_FAIL at 8, and CBF_TOP_GRADE_FAIL restarts at 10 and
    /// runs to CBF_TASK_FAIL at 17. A member added after CBF_DB_NET_FAIL takes 9 without moving the
    /// rest.
    /// </summary>
    CBF_CIVILI_GRADE_LOW_FAIL = 1,        // 文明等级不足
    CBF_MASTER_GRADE_LOW_FAIL,            // 君主等级不足
    CBF_WORKER_LACK_FAIL = 4,             // 工人数不足
    CBF_DIAMOD_LACK_FAIL,				  // 钻石不足
    CBF_FOOD_LACK_FAIL,					  // 粮食不足
    CBF_GOLD_LACK_FAIL,					  // 金币不足
    CBF_DB_NET_FAIL,					  // 操作数据库失败
    CBF_TOP_GRADE_FAIL = 10,			  // 已经最高级  
    CBF_UPGRADING_FAIL,		              // 正在升级  
    CBF_PRODUCTING_FAIL,		          // 正在生产  
    CBF_EVENTING_FAIL,		              // 事件占用  
    CBF_PROP_LACK_FAIL,                   // 材料不足
    CBF_TOTEM_FAIL,		                  // 操作图重原因
    CBF_MASTER_FAIL,                      // 君主功能还没开放
    CBF_TASK_FAIL                         // 任务系统错误类型
};
public enum ENUM_UseItemFail
{
    /// <summary>
    /// EUI_NO_EXIST starts the implicit run at 1 and EUI_ELM_NO_GRADE ends it at 37; members marked
    /// unused still hold their slots, so removing one would renumber everything after it.
    /// </summary>
    EUI_DATA_ERROR = -1,
    EUI_SUCCESS = 0,
    EUI_NO_EXIST,
    EUI_ERR_INFO,
    EUI_UNUSABLE,
    EUI_NO_SLOT,
    EUI_NO_COUNT,
    EUI_CANNOT_USE,
    EUI_CANNOT_EQUIP,
    EUI_MAX_HP, /* unused */
    EUI_MAX_MP, /* unused */
    EUI_NO_PRIORITY,
    EUI_NO_TYPE,
    EUI_NO_INBAG,
    EUI_NO_GOLD,
    EUI_NO_SELL,
    EUI_ELM_LEVEL_MAX,
    EUI_ELM_LEVEL_LOW,
    EUI_ELM_TYPE_CONFLICT,          // 镶嵌符文种类冲突
    EUI_ELM_TYPE_ERROR,             // 错误的符文类型
    EUI_BATTLE_FLAG_UNEXIST,        // 背包中无此物品
    EUI_BATTLE_FLAG_SLOT_ERR,       // 背包网格不对
    EUI_BATTLE_FLAG_MAX,
    EUI_BATTLE_FLAG_NO_ITEM,        // 参数异常
    EUI_NOT_FOUND_ELM,              // 未找到符文
    EUI_ELM_RUBBLE,                 // 符文破碎
    EUI_ELM_LACK_OF_COST,           // 符文镶嵌点不足
    EUI_ELM_UNDEFINE_COST,          // 符文所属领域不存在
    EUI_ELM_NO_EAT,                 // 符文无法吞噬
    EUI_ELM_EAT_CONFLICT,           // 符文吞噬相冲突
    EUI_ELM_NO_PRIORITY,            // 符文优先级不足
    EUI_NO_ELM_SLOT,                /* unused */
    EUI_MORE_BAG_FOR_MAGIC_BOX,
    EUI_NOT_ACTIVE,
    EUI_INVALID_USE,                 // 道具的使用方式不正确
    EUI_USE_NO_EFFECT,              //道具使用未生效
    EUI_NAME_SAME,                  //不允许重名
    EUI_FTNAME_SAME,                //队伍名已存在
    EUI_ELM_NO_GRADE,               //符文等级异常
    /// <summary>
    /// The explicit 101 starts a separate block, so EUI_DIFF_EXIST is 102, and the run above can
    /// grow up to 100 before it reaches this block.
    /// </summary>
    EUI_DIFF_ID = 101,              // 背包中无此物品
    EUI_DIFF_EXIST,                 //已存在对应异火，异火户已满
};
public enum ENUM_UseTitleFail
{
	/// <summary>
	/// EUT_USETITLE_SUC is 0 and EUT_NOT_ACTIVE is 1; EUT_DATA_ERROR is set to 3, leaving 2
	/// unnamed, and EUT_TO_TIME follows at 4.
	/// </summary>
	EUT_USETITLE_SUC,    //使用称号成功
	EUT_NOT_ACTIVE,      //激活称号不成功
	EUT_DATA_ERROR = 3,  //相关数据异常
	EUT_TO_TIME,         //称号到期
};
public enum ENUM_VANDORID
{
    /// <summary>
    /// Common is an alias of E_INTRACOMPATY, both 0. The explicit values are not unique: E_TEM and
    /// E_KKFRIEND are both 102011, E_101011 and E_ZIYOU are both 101011, and E_DOUWAN and E_V5_1
    /// equal E_F_VG_2 and E_F_VG_3. Turning such a number back into a name can return either
    /// member, and a switch can hold only one label per value.
    /// </summary>
    E_INTRACOMPATY = 0,
    Common = E_INTRACOMPATY,
    E_DOUWAN = 502011,
    E_V5_1 = 503011,
    E_V5_2 = 503021,
    E_V5_3 = 503031,
    E_V5_4 = 503041,
    E_UC = 205001,
    E_MI = 206010,
    E_QIHOO = 207000,
    E_BAIDU = 208011,
    E_BAIFU= 209011,
    E_WDJ = 210011,
    E_DOWNJOY = 211011,
    E_91HELP = 212011,
    E_TEM = 102011,
    E_ECS_1 = 107011,
    E_ECS_2 = 107021,
    E_WENWO_1 = 108011,
    E_WENWO_2 = 112011,
    E_WENWO_3 = 113011,
    E_ZHUOQU = 109011,
    E_BUDING_1 = 110011,
    E_BUDING_2 = 110021,
    E_101011 = 101011,
    E_KKFRIEND = 102011,
    E_JIGUANG = 103011,
    E_ECS_107031 = 107031,
    E_ECS_107041 = 107041,
    E_ECS_107051 = 107051,
    E_ECS_104011 = 104011,
    E_91CPT_105011 = 105011,
    E_HEFU_300101 = 300101,

    E_VG_1 = 115011,
    E_VG_2 = 115021,
    E_VG_3 = 115031,
    E_VG_4 = 115041,
    E_VG_5 = 115051,
    E_VG_6 = 115061,
    E_VG_7 = 115071,
    E_VG_8 = 115081,
    E_VG_9 = 115091,
    E_VG_10 = 115101,
    E_VG_11 = 115111,

    E_ZIYOU = 101011,  //非正式的

    // 飞流分服
    E_F_UC_1 = 601011,
    E_F_QIHOO_1 = 602011,
    E_F_DOWNJOY_1 = 603011,
    E_F_MI_1 = 604011,
    E_F_WDJ_1 = 605011,
    E_F_DU_1 = 606011,
    E_F_BAIFU_1 = 607011,
    E_F_RB_1 = 608011,
    E_F_JIUYI_1 = 609011,
    /// <summary>
    /// E_F_VG_1 through E_F_VG_28 step by 1000 from 501011 to 528011; E_F_VG_2 and E_F_VG_3 reuse
    /// values named earlier in this enum.
    /// </summary>
    E_F_VG_1 = 501011,
    E_F_VG_2 = 502011,
    E_F_VG_3 = 503011,
    E_F_VG_4 = 504011,
    E_F_VG_5 = 505011,
    E_F_VG_6 = 506011,
    E_F_VG_7 = 507011,
    E_F_VG_8 = 508011,
    E_F_VG_9 = 509011,
    E_F_VG_10 = 510011,
    E_F_VG_11 = 511011,
    E_F_VG_12 = 512011,
    E_F_VG_13 = 513011,
    E_F_VG_14 = 514011,
    E_F_VG_15 = 515011,
    E_F_VG_16 = 516011,
    E_F_VG_17 = 517011,
    E_F_VG_18 = 518011,
    E_F_VG_19 = 519011,
    E_F_VG_20 = 520011,
    E_F_VG_21 = 521011,
    E_F_VG_22 = 522011,
    E_F_VG_23 = 523011,
    E_F_VG_24 = 524011,
    E_F_VG_25 = 525011,
    E_F_VG_26 = 526011,
    E_F_VG_27 = 527011,
    E_F_VG_28 = 528011,   //飞流VG

    E_F_ZH_1 = 701011,
    E_F_ZH_2 = 701021,    //飞流ZH
};
public enum ENUM_WALLADDITION
{
    WALLADDITION_DATA = 1,      //数据异常
    WALLADDITION_COST,          //钻石不足
    WALLADDITION_GRADE,         //军团等级不足
};
public enum ENUM_WALLARMY
{
    WALLARMY_ID = 1,			//数据异常
    WALLARMY_SAME,			    //位置重复
    WALLARMY_COUNT,			    //部队数量不足
    WALLARMY_MASTER,			//主君部队不能为空
};
public enum ENUM_WorldBoss_TYPE
{
    /// <summary>
    /// Starts at 1 and ends with BOSS_ENCOURAGE_LIMIT at 10.
    /// </summary>
    BOSS_ACTIVE_CLOSE = 1,	    //世界BOSS活动未开启
    BOSS_ENCOURAGE_NO_COOL,     //鼓舞冷却
    BOSS_NO_DIAMOD,             //钻石不足
    BOSS_NO_PROP,              //道具不足
    BOSS_BATTLE_NO_COOL,	    //挑战冷却
    BOSS_REWARD_INVALID,	    //无效的奖励
    BOSS_HAS_DIE,               //BOSS已死亡
    BOSS_BAG_FULL,              //背包已满
    BOSS_INI_ERROR,             //数据异常
    BOSS_ENCOURAGE_LIMIT,       //鼓舞上限
};
public enum ENUM_WorshipStatus
{
    WORSHIP_UNCOMPLETE,     //未达到条件
    WORSHIP_COMPLETED,      //达到条件
};
public enum E_AccountPasswordError
{
    /// <summary>
    /// eNoError is 0 and each check after it takes the next value, up to ePasswordDiffrent at 7.
    /// </summary>
    eNoError = 0,//账户无错误
    eAccountToShort,//账户太短
    eAccountToLong,//账户太长
    eAccountFail,//账户非法字符
    ePasswordToShort,//密码太短
    ePasswordToLong,//密码太长
    ePasswordFail,//密码非法字符
    ePasswordDiffrent,//两次密码不一样
    /// <summary>
    /// Each name on this line is an alias set equal to an e-prefixed member and adds no new value:
    /// AccountTooLong is 2 and PasswordTooLong2 is 7. An alias compares equal to its member, and
    /// converting such a value back to a name can give either one.
    /// </summary>
    NoError = eNoError, AccountTooLong = eAccountToLong, PasswordTooLong1 = ePasswordToLong, PasswordTooLong2 = ePasswordDiffrent,//登录面板用的名字
}

public enum E_BaseMoveState
{
    /// <summary>
    /// eStay, eWalk and eRun are 0, 1 and 2, one lower than eWalk (2) and eRun (3) in
    /// E_WorkerSubState, so casting between the two enums turns walk into sit and run into walk.
    /// </summary>
    eStay,
    eWalk,
    eRun
}
public enum E_BaseState
{
    eFree,
    eBusy
}
public enum E_BuildingFunctionType//建筑的功能
{
    /// <summary>
    /// eErrorType is 0, eSeeDetails jumps to 10, and the rest count up from eUpgrade at 11 to
    /// eWorldBoss at 33, so 1 to 9 name nothing.
    /// </summary>
    eErrorType = 0,
    eSeeDetails = 10,      //查看建筑功能详情
    eUpgrade,							//建筑升级
    eProductFood,					//生产粮食
    eProductWood,					//生产木头
    eProductOre,					//生产铁矿
    eProductStone,				//生产石头
    eProductGold,					//生产黄金
    eTrainSoldier,				//训练士兵
    eAdvancedSoldier,			//提高士兵等阶
    eSacrifice,						//献祭功能
    eCaveSearch,					//洞穴寻访
    eItemStrenght,				//装备强化
    eItemWash,						//装备洗练
    eItemInherit,					//装备继承
    eItemMosaic,					//装备镶嵌
    eItemMix,							//装备熔炼
    eFight,								//开始战斗
    eEntryShop,						//进入商店
    eCreateBuilding,			//创建建筑
    eSeeCivili,					//查看文明等级
    ePetHatch,                          // 孵化龙蛋
    ePetTrain,                          // 训练神兽
    eEnchat,                             // 附魔天神
    eWorldBoss,                         // 世界BOSS
};
public enum E_BuildingID
{
    /// <summary>
    /// Numbers here differ from E_BuildingType for the same names: 农田 is 6 here but 2 there, and 图腾
    /// is 1 here but 100 there. Only 伐木场 to 龙岛, 101 to 109, match in both, so a cast between the
    /// two enums keeps the same name only for that block.
    /// </summary>
    eNon = 0,
    图腾 = 1,
    民居1,
    /// <summary>
    /// 副本 is set to 5, leaving 3 and 4 unused; the members after it count up so that 淘金场4 ends the
    /// run at 23.
    /// </summary>
    副本=5,
    农田,
    淘金场,
    兵营,
    科技馆,
    洞穴,
    驯龙场,
    铁匠铺,
    竞技场,
    集市,
    民居2,
    农田2,
    淘金场2,
    民居3,
    农田3,
    淘金场3,
    民居4,
    农田4,
    淘金场4,
    伐木场 = 101,
    采石场,
    采矿场,
    资源场,
    传送门,
    元素塔,
    造物主遗迹,
    附魔神殿,
    龙岛,
}
public enum E_BuildingType
{
    /// <summary>
    /// Members are declared out of numeric order with explicit values; 11 is unused, and 伐木场 to 传送门
    /// take 101 to 105 by counting up before 元素塔 is set to 106.
    /// </summary>
    eNon = 0,               //错误类型
    图腾 = 100,
    民居 = 1,
	副本 = 12,
    农田 = 2,
    淘金场 = 3,
    兵营 = 4,
    洞穴 = 5,
    驯龙场 = 6,
    铁匠铺 = 8,
    竞技场 = 10,
    集市 = 9,
    科技馆 = 7,
    伐木场 = 101,
    采石场,
    采矿场,
    资源场,
	传送门,
    元素塔 = 106,
    造物主遗迹 = 107,
    附魔神殿 = 108,
    龙岛 = 109,
}
public enum E_DropDirection
{
    eUP,
    eRight,
    eDown,
    eLeft,
};
public enum E_EmailPanelState
{
    eShowRecive = 0,
    eShowWrite
};
public enum E_EmailType
{
    eNomal = 0,
    eGM,
};
public enum E_FastLoginState
{
    eNever=0,//没有游戏不自动进入游戏
    eFastLogin,//曾经登陆过，快速登陆过
    eBinded,//绑定过账号
};
public enum E_GoToWorkType
{
    eNomal,
    eImmediate,
}
public enum E_LoginType
{
    NomalLogin=0,
    FastLogin,
    RegisterLogin,
    BindAccountLogin
};

public enum E_PanelType
{
    eStatic,
    eMove
};
public enum E_PositionType
{
    eWorld,
    eLocal
};
public enum E_PropItemType
{
    /// <summary>
    /// eGold starts at 1 and counts up to eTalent at 6; eMasterXP jumps to 10 and ePrestige to 12,
    /// leaving 7 to 9 and 11 unnamed, and eItem ends at 15.
    /// </summary>
    eGold = 1,
    eDiamond,
    eWorker,
    eFood,
    eStamina,//体力
    eTalent,
    eMasterXP=10,//君主经验值
	ePrestige=12,//声望
    eCivil,//文明度
    eSoul,//灵魂点
	eItem,//道具
};
public enum E_SpeedType
{
    eProduct,
    eUpgrade
}
public enum E_SpriteStateType
{
    eNomal = 0,
    ePress,
    eDisable,
    eSelected
}
#region task
public enum E_TASK_TYPE_SYSTEM
{ // 子类型                    大类型
    /// <summary>
    /// Sub-types are grouped by tens: 1 to 5, 11 to 14, 21 to 25, 31 and 32, 41 to 43, then 51 and
    /// 52; TASK_SUB_TYPE_SYSTEM_BLESS and CHEST get 4 and 5 by counting on from 3.
    /// </summary>
    TASK_SUB_TYPE_SYSTEM_POINTOR = 1,                    // 指引类
    TASK_SUB_TYPE_SYSTEM_CHALLENGE = 2,                  // 狂暴巨兽类
    TASK_SUB_TYPE_SYSTEM_FIGHT = 3,                      // 战斗类
    TASK_SUB_TYPE_SYSTEM_BLESS,                          // 祈福类
    TASK_SUB_TYPE_SYSTEM_CHEST,                          // 提取宝箱类
    TASK_SUB_TYPE_SYSTEM_GETELM = 11,                    // 获得符文
    TASK_SUB_TYPE_SYSTEM_EQUIPELM = 12,                  // 镶嵌符文
    TASK_SUB_TYPE_SYSTEM_FLAG = 13,                      // 军团战旗
    TASK_SUB_TYPE_SYSTEM_SWALLOW = 14,                   // 吞噬符文
    TASK_SUB_TYPE_SYSTEM_DONATE = 21,                    // 军团捐献
    TASK_SUB_TYPE_SYSTEM_UPGRADE = 22,                   // 军团升级
    TASK_SUB_TYPE_SYSTEM_CALLBOSS = 23,
    TASK_SUB_TYPE_SYSTEM_FITBOSS = 24,                   // 挑战军团魔神
    TASK_SUB_TYPE_SYSTEM_TEAMLEVEL = 25,                   // 军团闯关
    TASK_SUB_TYPE_SYSTEM_PRODUCT_SPEED = 31,             // 加速生产或升级
    TASK_SUB_TYPE_SYSTEM_GRADE_SPEED = 32,
    TASK_SUB_TYPE_SYSTEM_WORN_EQUIPMENT = 41,            // 穿戴装备
    TASK_SUB_TYPE_SYSTEM_TITLE_OPEN = 42,                // 激活称号
    TASK_SUB_TYPE_SYSTEM_PET_EGG_OPEN = 43,              // 激活宠物蛋
    TASK_SUB_TYPE_SYSTEM_SEEK_TIMES = 51,                // 寻访次数
    TASK_SUB_TYPE_SYSTEM_WALL_ARMY = 52                  // 摆兵
};
#endregion
public enum E_TaskMsgType
{
    /// <summary>
    /// Groups start at multiples of ten, and the members after each start count up: eArmAdv is 7,
    /// eCityRole is 57 and ePetOpen is 83. A group's implicit run must stay below the next start;
    /// adding three members after eCityRole would reach 60 and collide with eArenaFight.
    /// </summary>
    eError = 0,					//错误
    eBuildingUpgrade,                   //建筑升级
    eMasterUpgrade,                     //君主升级
    eCiviliUpgrade,                     //文明升级
    eRandUpgrade,                       //升级UI背景
    ePetUpgrade,				//神兽升级
    eArmUpgrade,				//兵种升级
    eArmAdv,				//兵种进阶
    eDuplicateMonster = 10,             //副本怪物选择
    eDuplicateCheckP,                   //通常副本查看
    eDuplicateRaids,                    //副本扫荡
    eTeamDuplicate,				//组队副本
    eSmithyStrenth = 20,                //铁匠强化等级
    eSmithyMix,         //铁匠熔炼
    eSmithyBuild,       //铁匠打造
    eSmithyRefine,      //装备洗练
    eSmithyInherit,     //装备继承
    eSmithyMosaic,      //镶嵌装备
    eItemSubmit = 30,   //提交功能类道具
    eItemOwn,           //道具拥有
    eItemUse,           //使用道具
    eItemEnlarge,       //扩容道具
    eItemEnchant,       //附魔道具
    ePotentialLearn = 40,               //潜能学习
    ePotentialStrength,                 //潜能强化
    eCityRegion = 51,                   //城市解锁地区
    eCityOwnBuilding,                   //自己的建筑查看
    eCityEvent,                         //城市事件
    eCityHavest,                        //城市收获
    eCityProduct,                       //城市生产
    eCityWorship,                       //城市参拜
    eCityRole,                                  //城市角色
    eArenaFight = 60,                   //竞技场战斗
    eArenaChest,                        //竞技场宝箱
    eFightBatter = 70,                  //产生战斗
    eFightFormation,                    //战斗编制
    eFightSkill,                        //携带技能
    eClanJoin = 80,                     //加入军团
    eClanDonate,                        //军团捐赠
    eClanProduct,                       //军团生产
    ePetOpen, 				//激活神兽
};
public enum E_TaskType
{
    /// <summary>
    /// Spaced 1000 apart, from 1000 to 9000; no member is 0, so an unset field of this type names
    /// no task type.
    /// </summary>
    eUpgradeTask = 1000,
    eCopyTask = 2000,
    eGoodsTask = 3000,
    eSmithyTask = 4000,
    eProficiencyTask = 5000,
    eCityTask = 6000,
    eArenaTask = 7000,
    eBattleTask = 8000,
    eSYSTask = 9000,
}

public enum E_TimeType
{
    ehh_mm_ss,      //时分秒
    ehh_mm,         //时分
    ett_ss_ff,      //分秒
};
public enum E_VIP_Define
{
    /// <summary>
    /// VIP_NOT_THIS_PRI is -1, outside the 1 to 16 range of named privileges, and 0 names nothing.
    /// </summary>
    VIP_NOT_THIS_PRI = -1,  //该特权不存在
    VIP_PRIVILEGE_BUILD = 1,        //加速建筑投入减免
    VIP_PRIVILEGE_ONCE = 2,         //建筑投入减免
    VIP_PRIVILEGE_DUPLICATE = 3,    //副本扫荡特权
    VIP_PRIVILEGE_ARENA = 4,        //竞技场加成特权
    VIP_PRIVILEGE_CHEST = 5,        //宝箱加成特权
    VIP_PRIVILEGE_STATMINA = 6,     //体力加成特权
    VIP_PRIVILEGE_CLODDOWN = 7,     //城市产出加成特权
    VIP_PRIVILEGE_TASK = 8,         //任务刷新特权
    VIP_PRIVILEGE_LOGIN = 9,        //登陆特权
    VIP_PRIVILEGE_PETFEED = 10,     //驯龙场剩余秒数减免特权
    VIP_PRIVILEGE_ROLE = 11,        //角色提成加成
    VIP_PRIVILEGE_SACRIFICE = 12,   //献祭领取钻石的特权
    VIP_PRIVILEGE_TURNTABLE = 13,   //转盘抽奖特权
    VIP_PRIVILEGE_CONTRIBUTE = 14,  //转盘贡献度特权
    VIP_PRIVILEGE_PET_SKILL = 15,   //神兽技能特权
    VIP_PRIVILEGE_DRAGONISLAND_TIMES = 16,//龙岛探险特权
};
public enum E_WorkerMainState
{
    /// <summary>
    /// Grouped by tens: eEvent is 10, the work states count up from eProductStone at 20 to
    /// eCreateBuild at 25, and eRedBag is 30. The product order here is stone, food, wood, ore,
    /// while E_BuildingFunctionType has food, wood, ore, stone at 12 to 15, so eProductFood is 21
    /// here but 12 there and no fixed offset maps one to the other.
    /// </summary>
    eNoJob	 = 0,			 //空闲
    eBackHome,           //已完成
    eEvent = 10,      //事件
    eProductStone = 20,		//生产石头
    eProductFood,		//生产粮食
    eProductWood,		//生产木头
    eProductOre,			//生产铁矿
	eTrainPet,				//训练神兽
    eCreateBuild,//建造
    eRedBag = 30,//有红包可领取
};
public enum E_WorkerSubState
{
    /// <summary>
    /// eNon to eRun are set explicitly to 0 through 3, and the rest continue from eCreateBuild at 4
    /// to eAdjust at 9.
    /// </summary>
    eNon		=0,	
    eSit		=1,		//坐着
    eWalk		=2,     //走路
    eRun		=3,     //跑步
    eCreateBuild,   //建建筑
    eApllying,   // 申请加速事件处理
    eApllyed,    // 申请已加速事件处理
    eHavesting,     //收获
    eProduct,       //生产
    eAdjust,        //调整
};
public enum E_WorkerType
{
    /// <summary>
    /// ePermanent is 0, so a worker type that was never set reads as permanent.
    /// </summary>
    ePermanent,			//长期工人
    eTemporary,			//临时工人
}
