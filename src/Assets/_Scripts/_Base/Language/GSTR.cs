/*
 * Holds the client's user-facing Chinese text in one static class: const strings for fixed
 * messages, and static readonly XMap tables that map numeric or enum result codes to a message.
 * The class has no methods; callers read the fields directly, and the tables are filled by their
 * initializers when the class is first used. Many strings are templates: {0}-style placeholders
 * for string.Format, fields split by '&', and colour spans written as a bracketed hex code closed
 * by [-]. Many table entries reuse the const messages, so editing one of those consts also changes
 * every table entry that names it.
 */
using System.Collections.Generic;
using SPELLFORCE;

/// <summary>
/// GS的strings
/// </summary>
public static class GSTR
{
    #region Err_Common
    /// <summary>
    /// Takes two placeholders, both in megabytes, required first and free second. Formatting with
    /// 500 and 120 gives 需要500M，剩余120M.
    /// </summary>
    public const string ERR_DiskFull = "磁盘剩余空间不足！（需要{0}M，剩余{1}M）";

    public const string ERR_NetError = "请确保网络正常后再登录游戏!";
    /// <summary>
    /// Holds four '&amp;'-separated fields in order: title, body, then two button labels. Keep
    /// exactly three '&amp;' separators so the field positions stay the same.
    /// </summary>
    public const string ASK_NetError = "网络错误&无法建立网络连接，请检查你的网络后重试&重试&退出";
    public const string TIP_Connecting = "奋力连接中.....";

    public const string ERR_DBConnectFail = "数据库连接失败!";
    public const string ERR_LoginFail_ValidateFail = "身份验证过期，请重新登录！";
    /// <summary>
    /// Uses the same four-field '&amp;' layout as ASK_NetError, but the body field is empty, which
    /// is why the text contains '&amp;&amp;'.
    /// </summary>
    public const string ERR_LoginFail_DataIncomplete = "登录失败&&重连&退出";
    #endregion

    #region Login
    public const string WRN_ForceLogout = "系统已强制您下线，请重新登录";
    public const string WRN_PlayerFull = "当前服务器人数过多，请选择其他服务器";
    public const string WRN_OtherClientLogin = "账号在其他地方登陆";

    public const string ERR_AccountExists = "账户名已存在";
    public const string ERR_AccountLength = "账户名尺寸错误";
    public const string ERR_InvalidAccount = "帐号错误";
    public const string ERR_InvalidPassword = "帐号密码错误";
    /// <summary>
    /// {0} is filled with the customer-service contact text supplied by the caller.
    /// </summary>
    public const string ERR_LoginFail_Suggest = "账号若无法正常登陆请使用快速登陆，或联系客服{0}";
    public const string ERR_LoginFail_DB = "数据库错误";
    public const string ERR_LoginFail_Unkown = "未知错误";

    public const string ERR_Account_Ban = "账号已被封！";

    public const string TIP_BindAccount_Suc = "账号绑定成功！";
    public const string ERR_BindAccount_Noneed = "没有需要绑定账号！";
    public const string ERR_BindAccount_Fail = "账号绑定失败！";
    public const string ERR_BindAccount_Unkown = "未知错误";

    public const string TIP_NoServerList = "无服务器列表";
    public const string TIP_ServerMaintenance = "服务器正在维护！";
    public const string ERR_LoadServerListFail = "加载游戏列表失败";
    #endregion

    /// <summary>
    /// Has four '&amp;' fields: title, question, confirm label, cancel label.
    /// </summary>
    public const string ASK_QuitGame = "退出游戏&确认要退出游戏吗？&确认&取消";
    /// <summary>
    /// Plain text with no '&amp;' fields, unlike the other ASK_ strings around it.
    /// </summary>
    public const string ASK_GoChargeForDiamond = "您的钻石不足，是否进行充值？";
	/// <summary>
	/// {0} is the lord level that is required.
	/// </summary>
	public const string ERR_GradeFail_Higher = "需要领主等级达到{0}";

	#region Err_GS
    /// <summary>
    /// The generic data-error message. The result-code tables below reuse it for data-error codes,
    /// for example keys -1, 101 and 102 of dictErrorInfo. Because it is a const, its value is
    /// copied into each place that uses it at compile time.
    /// </summary>
    public const string ERR_NET_MSG_DATA_ERROR = "数据错误";
    public const string ERR_NET_MSG_LACK_OF_EXP = "经验值不足";
    /// <summary>
    /// The text is identical to ERR_NET_MSG_HIGHEST_RANK. They are separate consts, so changing one
    /// leaves the other unchanged.
    /// </summary>
    public const string ERR_NET_MSG_HIGHEST_LEVEL = "已经到达最高等级";
    public const string ERR_NET_MSG_LACK_OF_PRESTIGE = "声望不足";
    public const string ERR_NET_MSG_HIGHEST_RANK = "已经到达最高等级";
	public const string ERR_NET_MSG_LACK_OF_TALENT = "潜能点数不足";
	public const string ERR_NET_MSG_NO_PREV_TALENT = "前置神器未激活";
	public const string ERR_NET_MSG_NO_MASTER_GRADE = "领主等级不足";
	public const string ERR_NET_MSG_LEARNED_TALENT = "您已经激活了这个神器";
	public const string ERR_NET_MSG_NO_SKILL = "未学会这个技能";
	public const string ERR_NET_MSG_POS_ERR = "技能位置错误";
	public const string ERR_NET_MSG_LACK_OF_SKILLSOUL = "技魂点数不足";
	public const string ERR_NET_MSG_LACK_OF_LEVEL = "未达到需要等级";
	public const string ERR_NET_MSG_LEARNED_SKILL = "您已经学会了这个技能";
	public const string ERR_NET_MSG_ITEM_MUST_INBAG = "道具必须放在背包内";
	public const string ERR_NET_MSG_ITEM_CANNOT_SELL = "该道具无法出售";
	public const string ERR_NET_MSG_LACK_OF_GOLD = "金币不足";
	public const string ERR_NET_MSG_LACK_OF_FOOD = "食物不足";
	public const string ERR_NET_MSG_LACK_OF_DIAMOND = "钻石不足";
	public const string ERR_NET_MSG_LACK_OF_STONE = "强化石不足";
	public const string ERR_NET_MSG_CANNOT_FORGE = "该装备无法洗练（等级不足/品质不足）";
	public const string ERR_NET_MSG_HIGHEST_EQUIP_LEVEL = "已经强化到最高等级";
	public const string ERR_NET_MSG_MAX_EQUIP_SLOT = "已经达到最多插孔数";
	public const string ERR_NET_MSG_INHERIT_NO_SRC = "被继承装备的强化等级不足";
	public const string ERR_NET_MSG_INHERIT_NO_DIFF = "继承的双方是同一件装备";
	public const string ERR_NET_MSG_LACK_OF_ARMYCAMP = "兵营等级不足";
	public const string ERR_NET_MSG_LACK_OF_ARMYLEVEL = "军队等级不足";
	public const string ERR_NET_MSG_MAX_COOLDOWN = "冷却时间达到上限";
	public const string ERR_NET_MSG_MAX_BAG_SLOT = "背包格子已达到最大数量";
	public const string ERR_NET_MSG_NO_RANK = "没有这个军衔等级";
	public const string ERR_NET_MSG_HAS_REQ = "已经领取";
    #endregion


    #region Err_Client
    public const string ERR_CLI_NOT_READY_INHERIT = "请拖放装备到两个继承槽内";
	#endregion

	#region TIP

	
	#region TIP_Client
	public const string TIP_INHERIT_SUCCESS = "继承成功";
	public const string TIP_NOT_CONNECTED = "没有网络连接";
	public const string TIP_CONNECTING = "正在连接...";
	public const string TIP_RANK_UPGRADE_SUC = "军衔提升成功！";
	public const string TIP_MASTER_MUST_EMBATTLE = "领主必须上阵";
	public const string TIP_CHOOSE_SKILL_FIRST = "请选择一个技能";
	public const string TIP_MASTER_UPGRADE_TO = "领主等级到达";
	public const string TIP_TOO_MANY_EMBATTLE = "上阵单位过多";
	public const string TIP_CASTSLOT_FULL = "没有空余的技能栏";
	public const string TIP_SKILL_EQUIPED = "该技能已装备";
	public const string TIP_Operation_TooOften = "请稍后再进行此操作";
	public const string TIP_CONNECT_TIMEOUT = "连接超时";

	#endregion
	#endregion

	#region ASK
	
	/// <summary>
	/// Has two '&amp;' fields: title, then a body with {0} as the diamond cost and {1} as the
	/// number of slots gained. In source, \\n is an escaped backslash, so the string holds a
	/// backslash followed by n, not a line break. The second line sits inside a colour span closed
	/// by [-].
	/// </summary>
	public const string ASK_INCREACE_BAGSLOT = "扩展背包&需要消耗{0}钻石, 确认扩展吗？\\n[00ff00]本次扩充可增加{1}个背包格子[-]";
	
	/// <summary>
	/// Has two '&amp;' fields: title, then a body where {0} is the gold cost of opening the socket.
	/// </summary>
	public const string ASK_PUNCH_EQUIP = "装备打孔&打开这个孔位将消耗{0}金币, 确认打孔吗？";
	#endregion

	#region PROMPT
	public const string MSG_WAITING_FOR_MASTERDATA = "正在获取领主数据......";
	
	public const string PROMPT_TALENT_CAN_LEARN = "新潜能可学";
    public const string PROMPT_GET_NEW_SKILL = "学会新技能";
	public const string PROMPT_RANK_CAN_UPGRADE = "军衔可提升";
	public const string PROMPT_FULL_STAMINA = "体力满了啊";
	public const string PROMPT_COMBAT_FAIL = "您输了，回去再练10年";
	public const string PROMPT_CITY_EVENT = "打雷了，下雨了，快去收衣服啊";
	public const string PROMPT_WORKER_IDLE = "工人偷懒了";
	public const string PROMPT_HARVEST = "种瓜得瓜，种豆得豆";
	public const string PROMPT_GET_EQUIPMENT = "获得了一件装备，变的更加强力了";
	#endregion


	#region 布阵
	/// <summary>
	/// Each ERR_ARMY_ string shares the same prefix and then states one reason the formation was
	/// rejected: bad soldier, bad camp, lord missing, duplicate, or too many units.
	/// </summary>
	public const string ERR_ARMY_ID = "布阵失败：错误的士兵信息";
	public const string ERR_ARMY_CAMP = "布阵失败：错误的兵营信息";
	public const string ERR_ARMY_MASTER = "布阵失败：领主不在阵位";
	public const string ERR_ARMY_DUP = "布阵失败：重复的士兵";
	public const string ERR_ARMY_COUNT = "布阵失败：上阵人数过多";
	#endregion

    #region 支付，充值
    public const string TIP_SMS_SEND_SUC = "短信发送成功";
    public const string TIP_END_FIRST_CHARGE = "您已完成了首充活动";
    public const string ERR_PLATFORM_ANDROID = "需要在安卓平台";
    public const string ERR_SMS_RMB = "短信支付仅支持10元订单";
    public const string ERR_SMS_CLOSED = "短信支付未开启";
    #endregion

    #region 纹章祭祀
    public const string ERR_CHOOSE_NO_ELM_FOR_EAT = "请至少选择一个纹章或者微粒进行吞噬！";
    public const string ERR_FUNC_LOCK = "该功能尚未开启";

    public const string ERR_PersonalShop_SoldOut = "您的角色已购买完该道具，终身无法再购买该限购道具。";
    public const string ERR_Shop_SoldOut = "该道具已售罄";

    public const string TIP_EAT_ELM_SUC = "吞噬成功！";
    /// <summary>
    /// Has two '&amp;' fields: title and body. The body contains a literal backslash-n sequence,
    /// not a real newline.
    /// </summary>
    public const string TIP_EatElm_All = "一键吞噬&自动选择最优的纹章，吞噬其他未装备的纹章和微粒。\\n确认要执行吗？";
    public const string TIP_EatElm_MaxLevel = "等级到达上限，无法吞噬";
    public const string TIP_EatElm_LackCost = "消耗资源不足，无法吞噬";

    public const string ERR_EatElm_MaxLevel = "纹章等级到达上限";

    public const string ERR_FORBIG_SWITCH_FLAG = "战旗上的纹章进入了吞噬模式，禁止切换战旗";

    /// <summary>
    /// {0} is the battle-flag level needed to unlock the slot.
    /// </summary>
    public const string TIP_UnlockFlagSlot = "解锁该孔位需要战旗提升至{0}级";
    public const string ERR_BattleFlag_MaxLevel = "战旗已达到最高等级！";

    public const string ERR_LockElm_Equipped = "不能锁定已装备的纹章";
    public const string ERR_EatElm_NotFoundElm = "没有可以吞噬的纹章或者微粒";
    public const string ERR_EatElm_NoPriority = "不能吞噬品质更高的纹章";
    public const string ERR_EatElm_ForbidMove = "吞噬模式中，不允许移动纹章或微粒";

    /// <summary>
    /// Has two '&amp;' fields. {0} names the valuable emblems in the current selection that the
    /// player is being asked to confirm.
    /// </summary>
    public const string TIP_EatFineMarrow = "吞噬纹章&您当前吞噬的纹章中包括{0}，是否确认吞噬？";
	#endregion

	#region 议事厅

	#region 战队界面
	public const string TXT_FightTeam_Name = "战队名称";
	public const string TXT_FightTeam_Announce = "欢迎来到部落！";
	/// <summary>
	/// The run of spaces before {0} is part of the string, so trimming or collapsing it changes the
	/// text that {0} follows.
	/// </summary>
	public const string TXT_CreateFightTeam_Cost = "创建需要花费        {0}";

	/// <summary>
	/// {0} is the maximum number of characters allowed in a team name.
	/// </summary>
	public const string ERR_FightTeam_Name_Length = "战队名称不可以超过{0}个字符";
	public const string ERR_FightTeam_Name_Empty = "请输入战队名称！";
	public const string TXT_Default_RecruitInfo = "欢迎来到部落！";
	public const string TIP_FightTeam_Upgrade = "你的战队升到了{0}级！";

	/// <summary>
	/// The title field is wrapped in a colour span ending at [-]. The body comes after the '&amp;',
	/// so the '&amp;' sits outside the span.
	/// </summary>
	public const string WRN_QuitFightTeam = "[FF8401]退出战队[-]&当前贡献度会清空，请慎重考虑！";
	public const string WRN_DismissFightTeam = "[FF8401]解散战队[-]&所有战队成员的贡献度会清空，请慎重考虑！";
	/// <summary>
	/// Uses the same coloured-title '&amp;' layout as the two warnings above.
	/// </summary>
	public const string ERR_LeaderQuitFightTeam = "[FF0000]出错了！[-]&队长不能退出战队。";

	#endregion

	#region 战队科技
	public const string ERR_FTBless_MaxGrade = "科技已达到等级上限";
	public const string ERR_FTBless_UpperGrade = "需要提升战队等级才可以升级该科技。";
	public const string ERR_FightTeam_UpperGrade = "战队已达到等级上限";
	/// <summary>
	/// {0} is the current team level and {1} is the requested level. For example, 3 and 5 gives
	/// 从3提升到5.
	/// </summary>
	public const string ERR_FightTeam_JumpUpgrade = "战队等级不能从{0}提升到{1}";
	/// <summary>
	/// {0} is a boss name wrapped in a colour span.
	/// </summary>
	public const string ERR_FightTeam_KillBoss = "需要击杀BOSS[00FF00]{0}[-]";
	public const string ERR_SummonJoin_NoFightTeam = "需要加入一个战队才能进入造物主遗迹";
	public const string ERR_SummonJoin_NeedFtGrade = "需要战队等级达到{0}才可进入幻境";
	public const string ERR_SummonJoin_NeedBuilding = "需要拥有造物主遗迹才可进入幻境";
	#endregion

	#region 战队召唤（原公会BOSS召唤）
	public const string ERR_SummonFail_FightTeamGrade = "战队等级不足，不能开启召唤法阵";
	public const string ERR_SummonFail_NotLeader = "您不是战队队长，不能开启召唤法阵";
	public const string ERR_SummonChest_Opened = "这个宝箱已经被打开了！";
	public const string ERR_SummonChest_Normal = "您已经领取了一个普通宝箱";
	public const string ERR_SummonChest_VIP = "您已经领取了一个VIP宝箱";
	public const string ERR_SummonChest_NotVIP = "您不是VIP，不能领取VIP宝箱";
	public const string ERR_SummonChest_NoFight = "您没有参加本次挑战，不能打开宝箱";
	/// <summary>
	/// {0} is the minimum number of participants needed to start the challenge.
	/// </summary>
	public const string ERR_SummonFight_Involed = "参与人数少于{0}人，无法进行挑战！";
	public const string ERR_FightTeam_NotLeader = "您不是战队队长";
	public const string ERR_FightTeam_NoTeam = "你目前还没有加入任何战队！";
	public const string TIP_FightTeam_InviteSuc = "已成功发出邀请";
	public const string TIP_CLAN_BOSS_SOMMON = "战队BOSS已经被召唤！";

	/// <summary>
	/// {0} is the boss name inside a colour span. TIP_BossSummoning below uses the same layout.
	/// </summary>
	public const string TIP_BossDefeated = "已经击败了BOSS[00FF00]{0}[-]，快去查看战果吧";
	public const string TIP_BossSummoning = "正在召唤BOSS[00FF00]{0}[-]，快去协助挑战吧";

	public const string ERR_BossSummonCount = "今天召唤次数已经用尽";
	public const string ERR_TimeBossSummonCD = "召唤冷却中";

	/// <summary>
	/// Has two '&amp;' fields. The cost shown is always one unit of the item named by {0}.
	/// </summary>
	public const string TIP_DonateItem = "捐献道具&此次捐献需要消耗1个{0}，是否确认捐献？";
	public const string TIP_DONATE_SUCCESS = "捐献成功";
    public const string TIP_DONATE_FAIL = "捐献失败";
	public const string ERR_FIGHTTEAM_BLESS_UPGRADE_FAIL = "科技升级失败";
	public const string TIP_DISMISS_CLAN_BOSS = "召唤法阵解散了";

	public const string TIP_SET_ELITE_SUC = "出战设置成功";
	/// <summary>
	/// Has two '&amp;' fields: title and question. ASK_MEMBER_LEAVE_SUMMON uses the same layout
	/// with a different body.
	/// </summary>
	public const string ASK_LEADER_LEAVE_SUMMON = "提示&关闭界面会关闭召唤法阵，是否确定？";
	public const string ASK_MEMBER_LEAVE_SUMMON = "提示&关闭界面会离开召唤法阵，是否确定？";
	public const string TIP_LEAVE_SUMMON_BOSS = "您离开了召唤法阵";
	#endregion
	#endregion


	#region 附魔
	public const string ENCHANT_ERROR_REAPPLY = "您已经领取过该奖励";
	public const string ENCHANT_ERROR_CANNOT = "还没有达到领取条件，继续努力吧！";
	public const string ENCHANT_ERROR_ITEM_ERR = "条件不足，无法使用该道具";
	/// <summary>
	/// Has two '&amp;' fields: title, then a question asking whether to use the item anyway.
	/// </summary>
	public const string ENCHANT_ERROR_WARRNING = "提示&您有几项附魔属性没有达到条件，可能无法升级，是否任然使用该道具?";
	#endregion

	/// <summary>
	/// {0} is a level. The literal backslash-n sits inside the colour span, before its closing [-].
	/// </summary>
	public const string TXT_FightTeamUpgrade_Locked = "[FFFF00]升至{0}级可解锁：\\n[-]";
	public const string TXT_FightTeamUpgrade_Unlocked = "[FFFF00]等级{0}已解锁：\\n[-]";
	public const string TXT_BattleFlagUpgrade_Cap = "升至{0}级可获得";
	/// <summary>
	/// {0} is the slot ordinal and {1} is the bonus percent. For example, 3 and 10 gives 解锁第3个纹章位
	/// and 纹章加成提升10%, joined by a literal backslash-n.
	/// </summary>
	public const string TXT_BattleFlagUpgrade_Effect = "解锁第{0}个纹章位\\n纹章加成提升{1}%";

	public const string ERR_Equip_In_EatMode = "吞噬模式下不能进行该操作";

	/// <summary>
	/// Takes three placeholders: {0} is the participant count, {1} is a full line of text inserted
	/// in the middle, and {2} is the minimum count. They are separated by literal backslash-n
	/// sequences.
	/// </summary>
	public const string TXT_SummonInvoled_Effect = "参加人数：[FFEEAC]{0}[-]\\n{1}\\n[FF0000]最低召唤人数：{2}[-]";
	/// <summary>
	/// {0} is the recommended fighting power, shown inside a colour span.
	/// </summary>
	public const string TXT_SummonView_FightingPower = "推荐出战战斗力：[FFEEAC]{0}[-]";
	public const string TXT_BossIsDead = "[FF0000]今日挑战已结束[-]";
	/// <summary>
	/// Has two colour spans, one nested inside the other, each closed by its own [-]. {0} sits in
	/// the inner span.
	/// </summary>
	public const string TXT_SummoningBoss = "[00FF00]正在进行[FFFF00]{0}[-]魔神挑战[-]";

	
	#region 地区系统 REGION
	public const string ERR_NET_REGION_REGION_UNLOCK = "用户已解锁";
    public const string ERR_NET_REGION_NO_REGION = "区域不存在";
    public const string ERR_NET_REGION_NO_LINK_REGION = "没有邻接区域开发";
    public const string ERR_NET_REGION_MASTER_LEVEL = "领主等级不够";
    public const string ERR_NET_REGION_GLOD_LACK = "金币不足";
    public const string ERR_NET_REGION_DIAMOD_LACK = "钻石不足";

    #endregion

    #region 成就任务系统 TASK
    /// <summary>
    /// Contains a literal backslash-n, not a real newline, between the two sentences.
    /// </summary>
    public const string ERR_NET_TASK_BAG_FULL = "背包空间不足\\n请先整理背包后再领取奖励哦!亲";
    public const string ERR_NET_TASK_DIAMOD_LACK = "钻石不足";
    public const string ERR_NET_TASK_UNCOMPLETED = "任务未完成";

    #endregion

    #region 产出/生产
    public const string ERR_NET_IN_EVENT = "目前正在执行事件";
    public const string ERR_NET_IN_PRODUCT = "目前正在生产";
    public const string ERR_NET_IN_NEED_WAIT = "还不能收获，需要等待";
    public const string ERR_NET_NO_WORKER = "工人不足";
    public const string ERR_NET_ERR_PRODUCT_TYPE = "生产类型错误（可能是生产类型没有开启）";
    #endregion

    #region 体力值系统 POWERLEAGUE
    public const string ERR_NET_NO_STAMINA = "体力值不足";
    #endregion

    #region 城镇建筑系统 TOWNBUILDING
    /// <summary>
    /// The trailing spaces are part of the const value.
    /// </summary>
    public const string ERR_NET_BUILDING_UPGRADE = "建筑升级    ";
    public const string ERR_NET_BUINGING_EVENT = "建筑事件中";

    #endregion

    #region 通用
    public const string ERR_NET_BAG_NO_SPACE = "背包空间不足";
    public const string ERR_NET_NO_DIAMOD = "钻石不足";
    public const string ERR_NET_NO_GOLD = "金币不足";
    #endregion

    #region 本地
    public const string ERR_LOCAL_NAME_SHORT = "名字不能少于2个字符";
    public const string ERR_LOCAL_NAME_ERR = "名字中含有非法字符";
    #endregion

    #region 龙神神殿
    public const string SC_SEAT_BATTLE_RESULT_FAIL = "抢夺席位失败，请继续努力！";
    public const string SC_SEAT_BATTLE_RESULT_FAILED = "你的席位被其他战队抢占了，赶快抢回来吧";
    public const string SC_SEAT_BATTLE_RESULT_WIN = "恭喜你获得了一个席位，请保持到下一个活动开启";
    public const string SC_SEAT_NO_CLAN = "空席位";
    #endregion

    #region 宠物
    public const string PET_VIP_BAR_ERR = "VIP2及以上开启该技能槽";
    #endregion
    #region 龙岛
    public const string DRAGONISLAND_THROWTIMES_LESS = "投掷次数不足！";
    public const string DRAGONISLAND_TASK_FINISH = "请先完成任务！";
    public const string DRAGONISLAND_NOEVENT = "没有可完成事件，可直接领取奖励宝箱！";
    /// <summary>
    /// Has two '&amp;' fields. {0} is the diamond cost of finishing the event at once.
    /// </summary>
    public const string DRAGONISLAND_FASTFINISH = "立即完成&是否花费{0}钻石，立刻完成事件？";
    public const string DRAGONISLAND_GIVEUP = "放弃事件&放弃事件不会获得任何奖励，是否放弃？";
    /// <summary>
    /// {0} is a teammate's name. The string ends with a real newline (single backslash in source),
    /// unlike the \\n sequences elsewhere, so concatenating several of these puts each on its own
    /// line.
    /// </summary>
    public const string DRAGONISLAND_GIVETIMES = "您的队友[0E6900]{0}[-]赠送了您一颗骰子。\n";
    public const string DRAGONISLAND_ORIGION = "请先领取起始点宝箱！";
    public const string DRAGONISLAND_TEAMSCORE_LESS = "战队积分不够！";
    public const string DRAGONISLAND_GIVETOSELF_FAIL = "不能给自己赠送次数！";
    public const string DRAGONISLAND_GIVETIMES_SUCCESS = "赠送骰子次数成功！";
    public const string DRAGONISLAND_FASTFINISH_FAIL = "当前没有事件可完成！";
    public const string DRAGONISLAND_GIVEUP_FAIL = "当前没有事件可放弃！";
    public const string DRAGONISLAND_TASKGUIDE_FAIL = "当前没有可追踪任务！";
    /// <summary>
    /// {0} is the number of throws left. The string ends with two real newlines.
    /// </summary>
    public const string DRAGONISLAND_LEFTTIMES = "剩余投掷次数{0}次\n\n";
    /// <summary>
    /// {0} is the text of what the throw produced.
    /// </summary>
    public const string DRAGONISLAND_DICESUCTIPS = "获得：{0}";
    /// <summary>
    /// {0} is the number of throws rewarded, inside a colour span.
    /// </summary>
    public const string DRAGONISLAND_REWARDTIMESTIPS = "获得[2dcf22]{0}[-]次投掷次数";
    public const string DRAGONISLAND_BOXGET = "该宝箱已领取！";
    #endregion

    #region 探儆

    /// <summary>
    /// Maps a bag-expansion result code to its message: -1 to the generic data error, 1 to an
    /// inline diamond-shortage text, and 2 to the bag-slot limit. Only these three keys are added.
    /// </summary>
    public static readonly XMap<int, string> ErrTxtIncBagSlot = new XMap<int, string>
    {
        {-1,ERR_NET_MSG_DATA_ERROR},
        {1,"钻石不足"},
        {2,ERR_NET_MSG_MAX_BAG_SLOT}
    };

    /// <summary>
    /// Maps result codes for item, emblem and battle-flag operations. The keys are -1, 1 through
    /// 37, 101 and 102, each once. Key 29 is written between 14 and 15, out of numeric order. Keys
    /// 12 and 14 reuse the matching consts, and -1, 101 and 102 all give the generic data error.
    /// </summary>
    public static readonly XMap<int, string> dictErrorInfo = new XMap<int, string>
    {
        {-1,ERR_NET_MSG_DATA_ERROR},
        {1,"物品不存在" },
        {2,"错误的物品信息" },
        {3,"物品不能使用" },
        {4,"背包已满！" },
        {5,"缺少物品" },
        {6,"未达到使用条件" },
        {7,"未达到装备等级" },
        {8,"生命值已满" },
        {9,"法力值已满" },
        {10,"您已经获得更强大的效果" },
        {11,"类型不对" },
        {12,ERR_NET_MSG_ITEM_MUST_INBAG },
        {13,"金币不足" },
        {14,ERR_NET_MSG_ITEM_CANNOT_SELL },

        {29,"无法吞噬更高级的纹章"},
        {15,"纹章等级已经达到最高级"},
        {16,"纹章等级不够"},
        {17,"装备失败，不可装备同类型纹章"},
        {18,"类型错误"},
        {19,"战旗不存在"},
        {20,"战旗孔位未开启"},
        {21,"战旗已达到最高等级"},
        {22,"道具不足"},
        {23,"指定元素不存在"},
        {24,"元素微粒不能进行吞噬"},
        {25,"缺少资源"},
        {26,"未定义的消耗资源"},
        {27,"背包中没有可以键吞噬的纹章"},
        {28,"吞噬错误"},
        {30,"纹章包已满！"},
        {31,"开启魔盒至少需要两个背包格子"},
        {32,"附魔未激活"},
        {33,"不符合使用条件"},
        {34,"某些部位不符合使用条件" },
        {35," 这个名称已经被其他领主使用"},
        {36," 这个名称已经被其他战队使用"},
        {37, "纹章等级不足"},
        {101,ERR_NET_MSG_DATA_ERROR},
        {102,ERR_NET_MSG_DATA_ERROR},

    };

    /// <summary>
    /// Maps result codes for fight-team actions. The keys run from 1 to 44, with no entry for 35.
    /// Some values report success (16, 20, 25, 30, 32, 38), so finding a code here does not mean it
    /// failed. The value for 41 ends with a colon, ready for the remaining cooldown to be appended.
    /// </summary>
    public static readonly XMap<int, string> dictClanErrorTxt = new XMap<int, string>
    {
        {1,"等级不够"},
        {2,"费用不够"},
        {3,"非法名称！" },
        {4,"战队已存在"},
        {5,"战队未找到"},
        {6,"战队已满员"},
        {7,"玩家已加入别的战队"},
        {8,"玩家不存在"},
        {9,"队长必须出战"},
        {10,"精英队员重复"},
        {11,"非本队队员"},
        {12,"粮食不够"},
        {13,"钻石不足"},
        {14,"不能踢出"},
        {15,"道具不足"},
        {16,"升级成功"},
        {17,ERR_NET_MSG_DATA_ERROR},
        {18,"今天的捐献次数已达到上限"},
        {19,"不是队长"},
        {20,"[00FF00]恭喜你！科技升级成功[-]"},
        {21,"[FF0000]科技升级失败，继续努力[-]"},
        {22,"没有此科技"},
        {23,"战队等级不足"},
        {24,"贡献不足"},
        {25,"召唤成功"},
        {26,"召唤次数不足"},
        {27,"无召唤BOSS"},
        {28,"已协助"},
        {29,"奖励已领取"},
        {30,"奖励领取成功"},
        {31,"奖励领取次数"},
        {32, "助阵成功" },
        {33, "协助人满" },
        {34, "没有召唤" },
        {36, ERR_NET_BAG_NO_SPACE },
        {37, "不是召唤成员" },
        {38, "召唤战斗胜利" },
        {39, "还没拥有此建筑/士兵" },
        {40, "您不是VIP" },
        {41, "现在暂时不能创建或加入战队！\\n剩余冷却时间：" },
        {42, "没有通过BOSS！" },
        {43, "科技已经达到等级上限"},
		{44, "跨服战期间不能解散战队和踢出队友"},
    };

    /// <summary>
    /// Holds twelve upgrade descriptions, read by position from zero. The last entry announces the
    /// highest team level. An index below zero or of 12 or more throws ArgumentOutOfRangeException.
    /// Unlike the tables, this field is neither readonly nor an XMap, so it can be replaced or
    /// edited at run time. Entries mix literal backslash-n with real newlines.
    /// </summary>
    public static List<string> listFightTeamSciDes = new List<string>()
    {
        {"1、战队可在资源矿点占领一个矿点。\\n2、战队开放粮食捐献、战魂捐献。"},
        {"1、开放新的战队科技内容：农田科技与金矿科技。\\n2、农田科技开放等级为[00FF00]7[-]级。\\n3、金矿科技开放等级为[00FF00]7[-]级。"},
        {"1、农田科技开放等级提升至[00FF00]8[-]级。\\n2、金矿科技开放等级提升至[00FF00]8[-]级。\\n3、开放造物主遗迹BOSS：巨蝎。"},
        {"1、战队可占领资源矿点数量[00FF00]+1[-]。\\n2、农田科技开放等级提升至[00FF00]9[-]级。\\n3、金矿科技开放等级提升至[00FF00]9[-]级。\\n4、开放造物主遗迹BOSS:唤炎法师。"},
        {"1、开放新的战队科技内容：\n   1）领主力量与守护祝福，开放等级为[00FF00]5[-]级。\\n   2）军队力量与守护祝福，开放等级为[00FF00]5[-]级。\\n2、农田科技开放等级提升至[00FF00]10[-]级。\\n3、金矿科技开放等级提升至[00FF00]10[-]级。\\n4、开放造物主遗迹BOSS:骷髅领主。"},
        {"1、开放新的战队科技内容：\n   1）领主坚韧祝福，开放等级为[00FF00]6[-]级。\\n   2）军队坚韧祝福，开放等级为[00FF00]6[-]级。\\n   3）资源场科技。\n2、科技能力等级上限提升：\n   1）领主坚韧与守护祝福，开放等级提升至[00FF00]6[-]级。\\n   2）军队坚韧与守护祝福，开放等级提升至[00FF00]6[-]级。\\n3、开放造物主遗迹BOSS:黑骑士。"},
        {"1、战队可占领资源矿点数量+1。\n2、科技能力等级上限提升：\n   1）领主坚韧、守护与力量祝福，开放等级提升至[00FF00]7[-]级。\\n   2）军队坚韧、守护与力量祝福，开放等级提升至[00FF00]7[-]级。\\n3、开放造物主遗迹BOSS:黑法师。"},
        {"1、科技能力等级上限提升：\n   1）领主坚韧、守护与力量祝福，开放等级提升至[00FF00]8[-]级。\\n   2）军队坚韧、守护与力量祝福，开放等级提升至[00FF00]8[-]级。\\n2、开放造物主遗迹BOSS:双头龙。"},
        {"1、科技能力等级上限提升：\n   1）领主坚韧、守护与力量祝福，开放等级提升至[00FF00]9[-]级。\n   2）军队坚韧、守护与力量祝福，开放等级提升至[00FF00]9[-]级。\n2、开放造物主遗迹BOSS:雪猿。"},
        {"1、科技能力等级上限提升：\n   1）领主坚韧、守护与力量祝福，开放等级提升至[00FF00]10[-]级。\n   2）军队坚韧、守护与力量祝福，开放等级提升至[00FF00]10[-]级。\n2、开放造物主遗迹BOSS:寒冰怪。"},
        {"1、科技能力等级上限提升：\n   1）领主坚韧、守护与力量祝福，开放等级提升至[00FF00]11[-]级。\n   2）军队坚韧、守护与力量祝福，开放等级提升至[00FF00]11[-]级。\n2、开放造物主遗迹BOSS:末日战神。"},
        {"[00FF00]恭喜您，您的战队已达到最高等级！[-]\n1、科技能力等级上限提升：\n   1）领主坚韧、守护与力量祝福，开放等级提升至[00FF00]12[-]级。\n   2）军队坚韧、守护与力量祝福，开放等级提升至[00FF00]12[-]级。\n2、开放造物主遗迹BOSS:守序古神。"},
    };
    #region 巅峰挑战
    /// <summary>
    /// Maps top-challenge result codes to messages. The TOPCHANLLENGE_PAY value has {0} for the
    /// diamond cost, and the TOPCHALLENGE_TIME value ends with a colon for an appended time. The
    /// data-error entry reuses ERR_NET_MSG_DATA_ERROR.
    /// </summary>
    public static readonly XMap<ENUM_TopChallenge, string> dictTopChallengErrorTxt = new XMap<ENUM_TopChallenge, string>
    {
		{ENUM_TopChallenge.TOPCHANLLENGE_PAY,"今天免费挑战次数已用完，是否花费{0}钻石立刻挑战？"},
        {ENUM_TopChallenge.TOPCHALLENGE_MAX_NUM,"今天挑战次数已达上限"},
        {ENUM_TopChallenge.TOPCHALLENGE_TIME,"下次挑战剩余时间："},
        {ENUM_TopChallenge.TOPCHALLENGE_DATA,ERR_NET_MSG_DATA_ERROR},
        {ENUM_TopChallenge.TOPCHALLENGE_DIAMOND,"钻石不足"},
        {ENUM_TopChallenge.TOPCHANLLENGE_USERID,"挑战用户错误"}
    };
    #endregion
    #endregion

    #region 龙神神殿
    /// <summary>
    /// Names only three ServerClanPvPState values, the last three tournament stages. Any other
    /// state has no entry.
    /// </summary>
    public static readonly XMap<ServerClanPvPState, string> dictSCProgressTxt = new XMap<ServerClanPvPState, string>
    {
        {ServerClanPvPState.Final_Eight,"四强赛"},
        {ServerClanPvPState.Final_Four,"半决赛"},
        {ServerClanPvPState.Final_Two,"总决赛"}
    };
    #endregion

    #region 宠物
    /// <summary>
    /// Holds a single entry, for a pet transformation id that does not exist.
    /// </summary>
    public static readonly XMap<ENUM_PET_CHANGE, string> dictPetChangeErrorTxt = new XMap<ENUM_PET_CHANGE, string>
    {
        {ENUM_PET_CHANGE.CHANGE_ID,"幻化不存在"},
    };

    /// <summary>
    /// Both SKILL_DATA and SKILL_ITEM map to the same generic data-error text.
    /// </summary>
    public static readonly XMap<ENUM_PET_SKILL, string> dictPetSkillErrorTxt = new XMap<ENUM_PET_SKILL, string>
    {
        {ENUM_PET_SKILL.SKILL_DATA,ERR_NET_MSG_DATA_ERROR},
        {ENUM_PET_SKILL.SKILL_GRADE,"同类型等级不足，不能替换"},
        {ENUM_PET_SKILL.SKILL_ITEM,ERR_NET_MSG_DATA_ERROR},
        {ENUM_PET_SKILL.SKILL_SAME,"其他槽位已存在相同技能"},
    };

    /// <summary>
    /// UPGRADE_ITEM_DATA reuses the generic data error, while the other two entries are inline
    /// texts.
    /// </summary>
    public static readonly XMap<ENUM_PET_UPGRADE, string> dictPetUpgradeErrorTxt = new XMap<ENUM_PET_UPGRADE, string>
    {
        {ENUM_PET_UPGRADE.UPGRADE_ITEM_ERR,"道具不足"},
        {ENUM_PET_UPGRADE.UPGRADE_ITEM_NUM,"数量不足"},
        {ENUM_PET_UPGRADE.UPGRADE_ITEM_DATA,ERR_NET_MSG_DATA_ERROR}
    };

    /// <summary>
    /// Maps results of a pet skill upgrade. PET_SKILL_DATA reuses the generic data error.
    /// </summary>
    public static readonly XMap<ENUM_PET_SKILL_UPGARDE, string> dictPetSkillUpgradeErrorTxt = new XMap<ENUM_PET_SKILL_UPGARDE, string>
    {
        {ENUM_PET_SKILL_UPGARDE.PET_SKILL_DATA,ERR_NET_MSG_DATA_ERROR},
        {ENUM_PET_SKILL_UPGARDE.PET_SKILL_MAX,"最高级"},
        {ENUM_PET_SKILL_UPGARDE.PET_SKILL_COST,"消耗不足"},
        {ENUM_PET_SKILL_UPGARDE.PET_SKILL_GRADE,"等级不足"},
    };
    #endregion

    /// <summary>
    /// The data-error entry here is an inline string ending in an exclamation mark, not
    /// ERR_NET_MSG_DATA_ERROR, so editing that const does not change it.
    /// </summary>
    public static readonly XMap<ENUM_ThrowFail, string> dictThrowErrorTxt = new XMap<ENUM_ThrowFail, string>
    {

        {ENUM_ThrowFail.ETF_DATA_ERROR,"数据错误！"},
        {ENUM_ThrowFail.ETF_TIMES_LESS,"投掷次数不够！"},
        {ENUM_ThrowFail.ETF_HAVE_CHEST,"有宝箱未领取！"},
        {ENUM_ThrowFail.ETF_HAVE_EVENT,"事件未完成！"},
        {ENUM_ThrowFail.ETF_LEVEL_LESS,"领主等级不够！"},

    };

    /// <summary>
    /// The EFF_HAVE_CHEST text is the same as ETF_HAVE_CHEST in the throw table. Both are inline,
    /// so each must be edited separately.
    /// </summary>
    public static readonly XMap<ENUM_CompleteEventFail, string> dictEventErrorTxt = new XMap<ENUM_CompleteEventFail, string>
    {
        {ENUM_CompleteEventFail.EFF_DATA_ERROR,"数据错误！"},
        {ENUM_CompleteEventFail.EFF_EVENTID_ERROR,"没有该事件！"},
        {ENUM_CompleteEventFail.EFF_HAVE_CHEST,"有宝箱未领取！"},
        {ENUM_CompleteEventFail.EFF_FIGHT_Fail,"战斗失败！"},
        {ENUM_CompleteEventFail.EFF_DIAMOND_LESS,"钻石不足，请先充值！"},

    };

    /// <summary>
    /// Maps the three rejection reasons for giving a dice throw to a teammate.
    /// </summary>
    public static readonly XMap<ENUM_GiveTimesFail, string> dictGiveErrorTxt = new XMap<ENUM_GiveTimesFail, string>
    {
        {ENUM_GiveTimesFail.EGT_GETTIMES_LESS,"队友获得次数达上限！"},
        {ENUM_GiveTimesFail.EGT_NOT_FIGHTMEMBER,"不是队友！"},
        {ENUM_GiveTimesFail.RGT_GIVED_SAME_MEMBER,"当天已给该队友赠送过！"},

    };

    /// <summary>
    /// EGC_BOX_GET reuses DRAGONISLAND_BOXGET, so the two always show the same text.
    /// </summary>
    public static readonly XMap<ENUM_GetChestFail, string> dictGetBoxErrorTxt = new XMap<ENUM_GetChestFail, string>
    {
        {ENUM_GetChestFail.EGC_DATA_ERROR,"数据错误！"},
        {ENUM_GetChestFail.EGC_NO_CHEST,"没有该宝箱！"},
        {ENUM_GetChestFail.EGC_BAG_LESS,"背包空间不足！"},
        {ENUM_GetChestFail.EGC_BOX_GET,DRAGONISLAND_BOXGET},
    };

    /// <summary>
    /// Maps roll event types to labels. The reward, task and fight labels share one colour span,
    /// and the dice type maps to string.Empty.
    /// </summary>
    public static readonly XMap<RollEventType, string> dictRollTipsTxt = new XMap<RollEventType, string>
    {
        {RollEventType.EventType_Dice,string.Empty},
        {RollEventType.EventType_Reward,"[2dcf22]奖励宝箱[-]"},
        {RollEventType.EventType_Task,"[2dcf22]任务事件[-]"},
        {RollEventType.EventType_Fight,"[2dcf22]战斗事件[-]"},
    };

    /// <summary>
    /// Includes the NOERROR key as well as the failure reasons for renaming a team.
    /// </summary>
    public static readonly XMap<ENUM_CHANGECLANNAMEERROR, string> dictClanNameTipsTxt = new XMap<ENUM_CHANGECLANNAMEERROR, string>
    {
        {ENUM_CHANGECLANNAMEERROR.NOERROR,string.Empty},
        {ENUM_CHANGECLANNAMEERROR.CLAN_NOTJION,"您还没有加入战队"},
        {ENUM_CHANGECLANNAMEERROR.CLAN_NOTHEADER,"您不是队长不能修改队名"},
        {ENUM_CHANGECLANNAMEERROR.CLAN_TOOLONG,"输入的队名不能超过18个字节"},
        {ENUM_CHANGECLANNAMEERROR.CLAN_EMPTY,"输入的队名不能为空"},
        {ENUM_CHANGECLANNAMEERROR.CLAN_SAME,"输入的队名与当前名称一致"},
    };

    /// <summary>
    /// {0} is the number of visits left.
    /// </summary>
    public const string SEEK_LEFTTIMES = "剩余{0}次";
    /// <summary>
    /// Same wording as the ESG_NO_SEEKED_SAME table entry below, apart from the form of the final
    /// exclamation mark.
    /// </summary>
    public const string SEEKED_SAME = "你今天已经探访过了!";

    /// <summary>
    /// Maps failure reasons for a goodwill visit. The two data-error entries are inline texts.
    /// </summary>
    public static readonly XMap<ENUM_SeekGoodWillFail, string> dictSeekFailTipsTxt = new XMap<ENUM_SeekGoodWillFail, string>
    {
        {ENUM_SeekGoodWillFail.ESG_NO_SEEK_TIMES,"今天已经无法探访了！"},
        {ENUM_SeekGoodWillFail.ESG_NO_SEEKED_TIMES,"该玩家家中客人太多了，明日再来吧！"},
        {ENUM_SeekGoodWillFail.ESG_NO_SEEKED_SAME,"你今天已经探访过了！"},
        {ENUM_SeekGoodWillFail.ESG_USERID_ERROR,"用户ID错误！"},
        {ENUM_SeekGoodWillFail.ESG_DATA_ERROR,"数据错误！"}
    };

    public const string SEEK_GIVEPRESENT_SUC = "赠送礼物成功！";
    public const string SEEK_APPLYPRESENT_SUC = "领取礼物成功！";
    public const string SEEK_GETPRESENTFAIL = "领取礼物失败！";

    /// <summary>
    /// Holds a success code as well as failures. The ESG_SEEKED_PRESENT_FULL value contains {0},
    /// the number of gifts the player can still receive, so it has to be formatted before display.
    /// </summary>
    public static readonly XMap<ENUM_SeekGivePresentFail, string> dictGivePresentFailTipsTxt = new XMap<ENUM_SeekGivePresentFail, string>
    {
        {ENUM_SeekGivePresentFail.ESP_PRESENT_SUC,"赠送成功！"},
        {ENUM_SeekGivePresentFail.ESP_PRESENT_ERROR,"礼物ID错误！"},
        {ENUM_SeekGivePresentFail.ESP_RES_LESS,"资源不足，无法赠送！"},
        {ENUM_SeekGivePresentFail.ESG_SEEKED_PRESENT_FULL,"该玩家还可收{0}个礼物，请重新选择礼物赠送！"}
    };


    public const string SEEK_WALL_SKILLMAX = "技能等级已达最高！";
    /// <summary>
    /// {0} is the lord level required.
    /// </summary>
    public const string SEEK_WALL_MASTERLEELLESS = "领主需达到{0}级！";



    /// <summary>
    /// Maps results of a wall upgrade: data error, missing materials, or lord level too low.
    /// </summary>
    public static readonly XMap<ENUM_WALLADDITION, string> dictWallUpgradeFailTipsTxt = new XMap<ENUM_WALLADDITION, string>
    {
        {ENUM_WALLADDITION.WALLADDITION_DATA,"数据错误！"},
        {ENUM_WALLADDITION.WALLADDITION_COST,"升级所需要的材料不足！"},
        {ENUM_WALLADDITION.WALLADDITION_GRADE,"领主等级不足！"}
    };

    public const string SEEK_KIDNAP_SUC_FARMER = "成功的绑架了[0F6F04]农民[-]！";
    public const string SEEK_KIDNAP_SUC_SAINTESS = "成功的绑架了[0F6F04]圣女[-]！";
    /// <summary>
    /// {0} is the pet name. The rescue and full-capacity variants below use the same placeholder.
    /// </summary>
    public const string SEEK_KIDNAP_SUC_PET = "成功绑架宠物：{0}";
    public const string SEEK_RESCUE_SUC_PET = "成功营救宠物：{0}";
    public const string SEEK_KIDNAP_SUC_PET_MAX = "成功绑架宠物：{0}，绑架的宠物已满，无法显示更多绑架的宠物！";
    /// <summary>
    /// Maps kidnap failure reasons. KIDNAP_NUM and KIDNAP_ENOUGH describe limits on the target's
    /// losses and on the kidnapper's capacity.
    /// </summary>
    public static readonly XMap<ENUM_KIDNAP, string> dictKidnapFailTipsTxt = new XMap<ENUM_KIDNAP, string>
    {
        {ENUM_KIDNAP.KIDNAP_TYPE,"类型错误！"},
        {ENUM_KIDNAP.KIDNAP_DATA,"数据错误！"},
        {ENUM_KIDNAP.KIDNAP_USER,"无此用户！"},
        {ENUM_KIDNAP.KIDNAP_STATUS,"状态错误！"},
        {ENUM_KIDNAP.KIDNAP_NUM,"该玩家农民和圣女损失惨重，请手下留情！"},
        {ENUM_KIDNAP.KIDNAP_ENOUGH,"你的车子已经坐满人了，无法继续抓人！"},
        {ENUM_KIDNAP.KIDNAP_PET,"目标已经被绑走！"}
    };

    public const string SEEK_KIDNAP_FAIL = "这个人跑得太快了，追不上啊！";
    public const string SEEK_KIDNAP_PET_FAIL = "这个宠物跑得太快了，追不上啊！";
    public const string SEEK_RESCUE_FAIL = "营救失败！";


    /// <summary>
    /// Maps rescue failure reasons, including a missing ransom, no hostage, and no rescue attempts
    /// left.
    /// </summary>
    public static readonly XMap<ENUM_RESCUE, string> dictRescueFailTipsTxt = new XMap<ENUM_RESCUE, string>
    {
        {ENUM_RESCUE.RESCUE_DATA,"数据错误！"},
        {ENUM_RESCUE.RESCUE_RES,"没有足够的赎金！"},
        {ENUM_RESCUE.RESCUE_USER,"无此用户！"},
        {ENUM_RESCUE.RESCUE_HOSTAGE,"无人质可营救！"},
        {ENUM_RESCUE.RESCUE_TIMES,"营救次数不足！"}
    };

    public const string SEEK_SPEED_APPLY_FAIL = "该建筑已经被加速！";
    public const string SEEK_NO_SPEED = "该建筑未处于建造或生产状态！";

    /// <summary>
    /// Holds a success code alongside the single failure, so a lookup alone does not show whether
    /// the speed-up failed.
    /// </summary>
    public static readonly XMap<ENUM_BuildingSpeedUpFail, string> dictSpeedFailTipsTxt = new XMap<ENUM_BuildingSpeedUpFail, string>
    {
        {ENUM_BuildingSpeedUpFail.EBU_SPEEDUP_SUC,"加速成功！"},
        {ENUM_BuildingSpeedUpFail.EBU_BUILDING_ERROR,"该建筑不能被加速！"}
    };

    public const string SEEK_INCREASE_APPLY_FAIL = "该建筑已经被增产！";

    /// <summary>
    /// EBA_NO_BUILD and EBA_NO_PRODUCTION share identical text.
    /// </summary>
    public static readonly XMap<ENUM_BuildingAdditionFail, string> dictAdditionErrorTipsTxt = new XMap<ENUM_BuildingAdditionFail, string>
    {
        {ENUM_BuildingAdditionFail.EBA_NO_BUILD,"该建筑不能被增产！"},
        {ENUM_BuildingAdditionFail.EBA_NO_PRODUCTION,"该建筑不能被增产！"},
        {ENUM_BuildingAdditionFail.EBA_DATA,"数据错误！"}
    };

    public const string SEEK_PLUNDER_APPLY_FAIL = "该建筑已经被掠夺！";
    /// <summary>
    /// The PLUNDER_NUM text matches SEEK_PLUNDER_APPLY_FAIL, but it is an inline copy, not a
    /// reference to that const.
    /// </summary>
    public static readonly XMap<ENUM_PLUNDER, string> dictPlunderFailTipsTxt = new XMap<ENUM_PLUNDER, string>
    {
        {ENUM_PLUNDER.PLUNDER_BUILD_ID,"建筑ID错误！"},
        {ENUM_PLUNDER.PLUNDER_BUILD_TYPE,"建筑类型错误！"},
        {ENUM_PLUNDER.PLUNDER_NUM,"该建筑已被掠夺！"},
        {ENUM_PLUNDER.PLUNDER_DATA,"数据错误！"}
    };

    public const string SEEK_PLUNDER_FAIL = "掠夺失败！";
    /// <summary>
    /// Two lines split by a real newline. {0} is the gold ransom.
    /// </summary>
    public const string SEEK_RESCUE_DESC = "战斗：战斗胜利才能营救成功\n赎金：支付{0}金币可营救成功";
    public const string SEEK_BUILDING_NOPLUNDER = "该建筑不能被掠夺！";
    public const string SEEK_BUILDING_NOSPEED = "该建筑无法被加速和增产！";
    public const string SEEK_NOPRESENT_GIVE = "当前没有礼物可赠送！";
    public const string SEEK_NOPRESENT_SELECT = "请选择一个有效的礼物赠送！";
    public const string SEEK_NO_KINDTIMES = "善意探访次数不足！";
    public const string SEEK_NO_SPITETIMES = "恶意探访次数不足！";
    public const string SEEK_SPEED_SUC = "建筑加速成功！";
    public const string SEEK_INCREASE_SUC = "建筑增产成功！";
    public const string SEEK_NO_PLUNDER = "当前状态不能掠夺,请点击掠夺按钮进入掠夺状态！";
    /// <summary>
    /// {0} is the level at which the feature opens.
    /// </summary>
    public const string SEEK_OPEN_GRADE = "功能{0}级后开启！";
    /// <summary>
    /// {0} is the diamond cost of refreshing.
    /// </summary>
    public const string SEEK_REFRESH_TIME = "刷新探访信息需要消耗{0}钻石，是否刷新？";

    /// <summary>
    /// Maps results of setting the wall formation: bad soldier id, duplicate soldier, too many
    /// units, or lord placed.
    /// </summary>
    public static readonly XMap<ENUM_WALLARMY, string> dictArrayErrorTipsTxt = new XMap<ENUM_WALLARMY, string>
    {
        {ENUM_WALLARMY.WALLARMY_ID,"士兵ID错误！"},
        {ENUM_WALLARMY.WALLARMY_SAME,"不能有相同的士兵上阵！"},
        {ENUM_WALLARMY.WALLARMY_COUNT,"上阵数量过多！"},
        {ENUM_WALLARMY.WALLARMY_MASTER,"领主不能上阵！"}
    };

    /// <summary>
    /// Maps the two reasons a battle report cannot be viewed.
    /// </summary>
    public static readonly XMap<ENUM_SEEK_FIGHTING, string> dictLookFightErrorTipsTxt = new XMap<ENUM_SEEK_FIGHTING, string>
    {
        {ENUM_SEEK_FIGHTING.SEEK_FIGHTING_DATA,"战报数据错误！"},
        {ENUM_SEEK_FIGHTING.SEEK_FIGHTING_USER,"战报不存在！"}
    };

    /// <summary>
    /// Holds a single entry, for a wrong visiting-user id.
    /// </summary>
    public static readonly XMap<ENUM_PlunderRequestFail, string> dictPlunderRequesFailTxt = new XMap<ENUM_PlunderRequestFail, string>
    {
        {ENUM_PlunderRequestFail.ERF_SEEKERID_ERROR,"探访用户错误"}
    };
}
