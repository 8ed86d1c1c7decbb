/*
 * Collects the constants that fix buffer lengths, array counts and message-number ranges shared
 * with the native module and the server, along with structs laid out to match them and a few
 * static lookup helpers. Structs declared Sequential with Pack = 4 take their array and string
 * lengths from these constants through MarshalAs SizeConst, so changing a constant changes the
 * marshalled layout. Some structs also serialise themselves through Converter.Pack, and their
 * constructors allocate the fixed arrays that marshalling expects. The helper classes forward to
 * ScriptInfo or ScriptModule calls, which fill ref structs and return an int status.
 */
using System.Collections.Generic;

/// <summary>
/// Values are byte or element counts for fixed-length fields. Several of them feed SizeConst below,
/// for example ELM_SLOT_COUNT for CMD_G_EatSomeElm.arrayDst and SPOT_VECTORY_SIGN_SIZE for
/// CMD_G_ResSpotInfo.cVictorySign, so they have to agree with the layout on the native side.
/// </summary>
public class InfoDefine
{
    public const int NAME_SIZE = 32;
    public const int ACCOUNT_SIZE = 32; // 帐号长度
    public const int ACCOUNT_SIZE_EX = 128; // 第三方SDK帐号长度
    public const int PASS_WORD = 32; // 密码长度
    public const int ROOM_NAME = 32; // 房间长度
    public const int ROOM_ADDR = 64; // 房间位置
    public const int ADDRESS = 255; // 地址长度
    public const int IDCARDNO = 32; // 身份证长度
    public const int IPAddrEx = 64; // 地址长度
    public const int QQ = 32; // QQ长度
    public const int MAIL = 32; // MAIL长度
    public const int MOBILE = 16;
    public const int BIRTHDAY = 32; // 生日长度
    public const int VALIDATE = 16; // 验证长度
    public const int TIME_LEN = 32;
    public const int CHAT_LEN = 256;
    public const int PET_NAME_SIZE = 32;
    public const int DOWNLOAD_ADDRESS = 128;    // 下载地址长度
    public const int EMAIL_TITLE_SIZE = 32;     // 邮件标题长度
    public const int EMAIL_CONTENT_SIZE = 256;  // 邮件内容长度
    public const int TIME_SIZE = 32;            // 时间长度
    public const int EXORDER_NO_LEN = 64;       // 批发平台唯一订单号长度
    public const int IMSI_SIZE = 16;            // 手机卡串号长度
    public const int IMEI_SIZE = 24;            // 手机设备串号长度
    public const int MACHINE_SIZE = 32;         // 手机型号长度
    public const int MACHINE_NAME = 32;         // 设备名称长度
    public const int RESOLUTION_RATIO = 32;     // 分辨率长度
    public const int MAC_SIZE = 32;             // 本机mac地址长度
    public const int OS_SIZE = 32;              // 操作系统长度
    public const int GAME_BROAD = 512;          // 游戏公告长度
    public const int AREA_NAME = 32;            // 城池名称长度
    public const int FEEDBACK_CONTENT_SIZE = 256;  // 反馈内容长度
    public const int DESCRIPTION_SIZE = 256;    // 描述长度
    public const int SPOT_GUARD_MEMBER = 3;    // 资源点驻守队伍最多玩家数
    public const int SPOT_VECTORY_SIGN_SIZE = 64; // 战旗长度
    public const int CDKEY_SIZE = 32;
    public const int FAILED_DESC_LEN = 255; //失败返回消息
    public const int HELP_SUMMON_COUNT = 6; //可帮助者召唤兽个数
    public const int GENDER_SIZE = 16;
    public const int PLAT_HTTP_ADDR_SIZE = 64;
    public const int ANNOUNCEMENT_CONTENT_LEN = 4096;//公告文字内容
    public const int PRESENT_DESC_SIZE = 255; //   QQ平台赠送类型的描述字符串长度
    public const int PLAT_UID_SIZE = 64;
    public const int PLAT_SESSION_SIZE = 64;
    public const int PLAT_TOKEN_SIZE = 128;
    public const int PLAT_APIKEY_SIZE = 64;
    public const int PLAT_APPID_SIZE = 64;
    public const int UC_SID = 64;
    public const int UC_NICKNAME = 32;
    public const int XM_SESSION_SIZE = 64;//SESSION信息描述
    public const int XM_ERRMSG_SIZE = 32;//错误描述
    public const int QH_CODE_SIZE = 64;//360的登录凭证
    public const int QH_ID_SIZE = 32;//id加密串
    public const int QH_NAME_SIZE = 32;//360昵称
    public const int QH_AVATAR_SIZE = 128;//360头像路径
    public const int QH_SEX_SIZE = 16;//360性别
    public const int QH_AREA_SIZE = 32;//地区
    public const int QH_GRANT_TYPE_SIZE = 32;
    public const int QH_CLIENT_ID_SIZE = 64;
    public const int QH_CLIENT_SECRET_SIZE = 64;
    public const int QH_REDIRECT_URI_SIZE = 32;
    public const int QH_ADDR_SIZE = 64;
    public const int QH_ACCESS_TOKEN_SIZE = 64;

    public const int BAIDU_UID_SIZE = 8;
    public const int BAIDU_SESSION_SIZE = 64;
    public const int BAIDU_CMFLAG_SIZE = 3;//0：新用户，即没有算计费的  2：老用户为兼容旧版本sdk,已经计费的
    public const int DANGLE_APPID_SIZE = 64;

    public const int DANGLE_TOKEN_SIZE = 64;

    public const int WEIXUN_ACC_SIZE = 64;

    public const int WDJ_TOKEN_SIZE = 128;

    public const int BR_TOKEN_SIZE = 64;
    public const int BR_APPID_SIZE = 64;

    public const int BR_ID_SIZE = 32;
    public const int BR_NAME_SIZE = 32;
    public const int BR_GENDER_SIZE = 32;
    public const int BR_AVATAR_SIZE = 64;

    public const int FGWAN_APPID_SIZE = 32;
    public const int FGWAN_TOKEN_SIZE = 64;
    public const int FGWAN_SIGN_SIZE = 64;
    public const int FGWAN_USERID_SIZE = 32;
    public const int FGWAN_NAME_SIZE = 64;

    public const int COOGUO_USERID_SIZE = 32;
    public const int COOGUO_SIGN_SIZE = 32;

    public const int AIBEI_USERID_SIZE = 32;

    public const int PIPAW_SIGN_SIZE = 64;
    public const int PIPAW_USERID_SIZE = 32;
    public const int PIPAW_TIME_SIZE = 32;

    public const int IFENG_TICKET_SIZE = 128;
    public const int IFENG_MSG_SIZE = 32;

    // 性别定义
    public const int ERROR_GENDER = 0; // 错误性别
    public const int MAN = 1; // 男性
    public const int WOMAN = 2; // 女性

    // 玩家状态定义
    public const int UserStateFree = 0; // 玩家疲劳  范围0-10
    /// <summary>
    /// Each state opens a band of 100 derived from the previous one: free 0, play 100, leave 200,
    /// miss 300. Integer division by 100 therefore gives 0 to 3 for values inside the bands.
    /// </summary>
    public const int UserStatePlay = (UserStateFree + 100);  // 玩家在线
    public const int UserStateLeave = (UserStatePlay + 100); //玩家离开  范围200-299
    public const int UserStateMiss = (UserStateLeave + 100); // 玩家遗失  范围300-399 

    // 管理子系统区别, 多为常用标识
    public const int ERROR_SERVER = 0;
    public const int VALIDATE_SERVER = 1;
    public const int GAME_SERVER = 2;
    public const int PLATFORM_SERVER = 3;
    public const int CENTER_MESSAGE = 10;//中心消息 [10--49]
    public const int PLATFORM_MESSAGE = 50;//平台消息 [50--99]
    public const int GAME_MESSAGE = 100;//游方消息 [100--149]
    public const int CLIENT_MESSAGE = 150;//客户端消息 [150--199]
    public const int SERVER_MESSAGE = 200;//server间消息 [200--249]
    public const int VALIDAT_MESSAGE = 250;//验证消息号段 [250-299]

    public const int MAIN_MESSAGE = 10000;
    public const int MAIN_CENTER = MAIN_MESSAGE; // 由中心广播的消息 [10000-19999]
    /// <summary>
    /// Each base is the one before plus MAIN_MESSAGE, so changing MAIN_MESSAGE shifts every range
    /// together. With 10000 the bases run 10000, 20000, 30000, 40000 and 50000.
    /// </summary>
    public const int MAIN_PLATFORM = MAIN_CENTER + MAIN_MESSAGE; // 平台接收的消息类型 [20000-29999]
    public const int MAIN_GAME = MAIN_PLATFORM + MAIN_MESSAGE; // 游戏服接受的消息类型 [30000-39999]
    public const int MAIN_CLIENT = MAIN_GAME + MAIN_MESSAGE; // 客户端接受的消息类型 [40000-49999]
    public const int MAIN_VALIDAT = MAIN_CLIENT + MAIN_MESSAGE; // 验证服接受的消息类型 [50000-59999]

    public const int GEM_COUNTS = 6;
    public const int FORGE_ATTRS = 2;
    public const int MAX_SIGN_TIMES = 5;
    public const int MAX_ACITVE_GRADE = 5;
    public const int EACH_BAG_SLOT = 5;
    public const int EQUIPED_SKILL_COUNTS = 3;
    // 元素堂数
    public const int ELM_SLOT_COUNT = 60;
    // 借灵旗数
    public const int FLAG_SLOT_COUNT = 7;

    // 战队单位
    public const int CLAN_CRUSADE_MEMBER = 3;
    public const int CLAN_MAX_MEMBER = 32;
    public const int CONTRIBUTE_TYPE = 3;

    /// <summary>
    /// 召唤兽战队buff的基础编号
    /// </summary>
    public const int SUMMON_MAX = 6;
    ///战队buff类型
    public const int FIGHTTEAM_BOSS_SUMMON = 1;//点金
    public const int FIGHTTEAM_BOSS_TIME = 2;//点时

    ///召唤兽facade常量
    public const int ITEM_MAGIC_BOX = 1;
    public const int ITEM_RUNE_BAG = 2;
    public const int BATTLE_FLAG_ELM_COUNT = 20;
    public const int ELM_EAT_COUNT = 60;
    /// <summary>
    /// Equals the literal 4 used for CMD_G_EatAllElm.arrayLock, which does not refer to this
    /// constant, so the two have to change together.
    /// </summary>
    public const int ELM_LOCK_COUNT = 4;
    public const int EACH_ELM_SLOT = 4;

    //跨服
    public const int CROSS_SERVER_FINAL_EIGHT = 8;//最终8强
    public const int CROSS_SERVER_FIGHT_RECORD = 5;//战斗数据
    public const int CROSS_SERVER_SUPPORT_NUM = 3;
    public const int CROSS_SERVER_FINAL_EIGHT_RECORD = 7;//排行榜
    #region 2014-06-16 宠物、召唤兽数据定义
    public const int DRAGON_BALL_COUNT = 7;
    public const int DRAGONBALL_COSTRES_NUM = 4;
    public const int APPLE_PRODUCT_ID_LEN = 64; //iphone 产品编号的最小长度
    public const int PET_SKILL_COUNT = 6;     ///宠物拥有的技能数
    public const int PET_SKILL_PASSIVE_NUM = 4;
    #endregion
    public const int TEAM_CHEST_NUM = 20;
    #region 2014-06-25 礼物相关数据
    public const int PRESENT_NAME_NUM = 5; //  QQ平台 MSDK   赠送类型红地址  protocol.common.js
    #endregion

    #region 2014-07-18  玩家称号列表长度
    public const int TITLE_LIST_LEN = 128;
    #endregion

    #region 2014-07-25 窥探系统常量

    /// <summary>
    /// 恩恤(求助)给好友赠送符灵翎羽符并领取的次数限制是数量相同的.
    /// </summary>
    public const int SEEKED_GOODWILL_TIMES = 3;

    /// <summary>
    /// 被黑王印的好友次数限制
    /// </summary>
    public const int SEEKED_SPITE_TIMES = 10;

    /// <summary>
    /// 被侦查的最大好友数量
    /// </summary>
    public const int SEEK_PLAYER_NUM = 5;

    /// <summary>
    /// 被侦查的最大建筑数量
    /// </summary>
    public const int SEEK_BUILD_NUM = 50;

    /// <summary>
    /// 被赠送的符灵翎羽符的好友数量
    /// </summary>
    public const int SEEKED_PRESENT_NUM = 10;

    /// <summary>
    /// 侦查信物的道具数量
    /// </summary>
    public const int SEEK_PRESENT_ITEM_NUM = 3;

    /// <summary>
    /// 侦查典型数量上限
    /// </summary>
    public const int SEEK_DOTYPE_NUM = 4;

    /// <summary>
    /// 侦查情报的数量上限
    /// </summary>
    public const int SEEK_SEEK_INFO_NUM = 30;

    /// <summary>
    /// 盟友墙的侦查信息上限
    /// </summary>
    public const int SEEK_WALLINFO_NUM = 2;

    /// <summary>
    /// 窥探功能的数量
    /// </summary>
    public const int SEEK_MAX_FUCTION_NUM = 10;
    /// <summary>
    /// 访问者信息最大长度
    /// </summary>
    public const int VISTOR_INFO_LEN = 256;
    /// <summary>
    /// 侦查掠夺的建筑类型
    /// </summary>
    public const int SEEK_PLUNDER_BUILDTYPE = 3;

    /// <summary>
    /// 存储侦查队形的队伍数量
    /// </summary>
    public const int SEEK_TEAM_FLAG_NUM = 10;
    #endregion

    public const int MESSAGE_COUNT = 4;

    /// <summary>
    /// 侦查捕获的age
    /// </summary>
    public const int SEEK_KIDNAP_PET = 32;

    /// <summary>
    /// Buff形象的基础ID
    /// </summary>
    public const int PETBUFF_BASEID = 99900;
}

/// <summary>
/// Battle constants. GAME_PLAYER times STATUSEX gives the 60 status ints in
/// CMD_G_FightingSave.cbStatus, PET_POSTION sizes its HP and MP change arrays, and POST_COUNT sizes
/// its byte target list.
/// </summary>
public class CMD_BATTLE
{
    // 宏定义
    public const int  GAME_PLAYER = 10;         // 游戏人数
    public const int  PET_POSTION = 10;         // 宠物位置
  
    public const int STATUSEX = 6; // 状态附加
    public const int  POST_COUNT = 10; // 人物数量 5, 10
    // 赢家标识
    public const int  WINER_NULL = 0;           // 无赢家
    public const int  WINER_RIGHT = 1;          // 左边胜利
    public const int  WINER_LEFT = 2;           // 右边胜利
    public const int  WINER_DRAW = 3;           // 不确定
    public const int WORLD_SCENE_COUNT = 8;
    public const int  SCENE_COUNT = 40;         // 场景个数
    public const int  SCENE_DIFFICULTY = 3;     // 每个场景难度系数1-3
    public const int  RECORD = 1;               // 场景类型
    public const int  REWARD = 8;               // 奖励数目
    public const int GOODS_COUNT = 16;

    public const int TEAM_NUM = 3;              // 组队人数
    public const int FIGHTING_NUM = 5;          // 战斗人数
    /// <summary>
    /// Sizes both arrays of EnuipSkillInfo, whose constructor allocates the literal 12, matching
    /// this value.
    /// </summary>
    public const int SKILL_ENUIP_COUNT = 12;    // 本方技能装备个数

    public const int LEFT_POS = 100; //本方位置
    public const int RIGHT_POS = 101; // 对方位置

    // 目标类型
    public enum TargetType
    {
        Null = 0x0000, // 无目标 
        Heal = 0x0001, // 采用治疗数值显示
        Damage = 0x0002, // 采用伤害数值显示
        Critical = 0x0004, // 伤害暴击效果
        Dead = 0x0008, // 死
        SkillAffect1 = 0x0010, //技能效果
        SkillAffect2 = 0x0020,
        SkillAffect3 = 0x0040,
        SkillAffect4 = 0x0080,
    };

    // 弹道飞行类型
    public enum BulletOrbitType
    {
        Flat = 1,               //平飞
        Drop = 2,               //下落
        Wave = 3,               //波浪
        HalfScreen = 4,         //半个屏幕
        FlatStealth = 5,        //低空隐身飞行
    };
    
};
public class PVP_EVENT
{
    public const int  PVP_GOODS_COUNT = 4;      // 物品数量
    public const int  PVP_FIGHTING_COUNT = 5;   // 战斗数量
    public const int  PVP_FIGHTING_INDEX = 5;   // 战斗数量索引
    public const int  PVP_RANKING_COUNT = 25;   // 排名数目
    public const int  PVP_RANKING_INDEX = 5;    // 排名索引 
    public const int  PVP_CHALLENGE_COUNT = 8;  // 挑战对象数目
    public const int  PVP_CHEST_COUNT = 2;      // 挑战宝箱
    public const int EQUIPED_ITEM_COUNT = 6;

};
//////////////////////////////////////////////////////////////////////////

class ItemStructs
{
    /// <summary>
    /// Forwards to ScriptInfo.G_GetItemEffect and logs the id whenever the status is not 1. The
    /// status is returned unchanged, so the caller decides what to do with gie.
    /// </summary>
    public static int GetItemEffect(int iID, ref G_ItemEffect gie)
    {
        int r = ScriptInfo.G_GetItemEffect(iID, ref gie);
        if (r != 1)
        {
            UnityEngine.Debug.LogError("error id = " + iID);
        }
        return r;
    }

    /// <summary>
    /// 获取必掉列表.
    /// </summary>
    /// <param name="iGroupID"></param>
    /// <returns></returns>
    public static List<TeamItem> GetMustDrop(int[] iGroupID)
    {
        List<TeamItem> lst = new List<TeamItem>();
        G_GoodsGroup gg = new G_GoodsGroup();
        G_GoodsWeights gwt = new G_GoodsWeights();
        G_GoodsCount gc = new G_GoodsCount();
        TeamItem ti = new TeamItem();
        foreach (int id in iGroupID)
        {
            if (id == 0)
                continue;

            if (ScriptInfo.GetGoodsGroup(id, ref gg) == 0)
            {
                UnityEngine.Debug.LogError("error goods group id = " + id);
            }
            else if (ScriptInfo.GetGoodsWeights(id, ref gwt) == 0)
            {
                UnityEngine.Debug.LogError("error goods group id = " + id);
            }
            else
            {
                // Example: weights {5, 5, 0, ...} with iDropCount 2 give weightCount 2, so both
                // goods are listed. With iDropCount 1 the group draws at random, and the whole
                // result is cleared.
                int weightCount = 0;
                foreach (int w in gwt.Weights)
                    if (w != 0) weightCount++;

                //权重个数 <= 最小掉落数.
                if (weightCount <= gwt.iDropCount)
                {
                    if (ScriptInfo.GetGoodsCount(id, ref gc) == 0)
                    {
                        UnityEngine.Debug.LogError("error groupid = " + id);
                    }
                    else
                    {
                        for (int i = 0; i < gg.iGoodsID.Length; i++)
                        {
                            if (gg.iGoodsID[i] != 0)
                            {
                                ti.iID = gg.iGoodsID[i];
                                // Counts are matched to goods by index, so G_GoodsCount.Count
                                // lines up with G_GoodsGroup.iGoodsID for the same group id.
                                ti.iNum = gc.Count[i];
                                lst.Add(ti);
                            }
                        }
                    }
                }
                else
                {
                    //权重个数 > 最小掉落数, 随机(清空返回列表).
                    lst.Clear();
                    break;
                }
            }
        }

        return lst;
    }
}


//玩家存盘
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightingSave
{
    /// <summary>
    /// Field order and sizes form the Pack = 4 sequential layout read from native memory. cbStatus
    /// holds GAME_PLAYER × STATUSEX = 60 ints, the two skill-status arrays 6 each, and the HP and
    /// MP change arrays 10 each. They are followed by a 10-byte target list and one attacker byte.
    /// </summary>
    public int cbRound;                                                 //回合标记
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = CMD_BATTLE.GAME_PLAYER * CMD_BATTLE.STATUSEX)]
    public int[] cbStatus;                                              //人物状态
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = CMD_BATTLE.STATUSEX)]
    //不要调换cbStatus和状态附加2者的位置
    public int[] iSkillStatusHP;                                        //人物HP 状态附加
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = CMD_BATTLE.STATUSEX)]
    //不要调换cbStatus和状态附加2者的位置
    public int[] iSkillStatusMP;                                        //人物Mp 状态附加                                                              
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = CMD_BATTLE.PET_POSTION)]
    public int[] iReduceHP;                                             //人物生命 改变(这个不要了)
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = CMD_BATTLE.PET_POSTION)]
    public int[] iReduceMP;                                             //人物法力 改变
    public int cbAction;                                                //攻击动作	
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = CMD_BATTLE.POST_COUNT)]
    public byte[] cbTarget;                                             //攻击目标
    public byte cbAttackUser;                                           //攻击方向

    /// <summary>
    /// Builds a multi-line debug dump of every field. Each array is walked with foreach, so the
    /// value must come from marshalling or have its arrays allocated, because a default instance
    /// has null arrays.
    /// </summary>
    public override string ToString()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.AppendFormat("[CMD_G_FightingSave]ROUND:{0},ATTACKER:{1},ACT:{2}", cbRound, cbAttackUser, cbAction);
        sb.Append("\nSTATUS:");
        foreach (int i in cbStatus) sb.Append(i).Append(' ');
        sb.Append("\nHP_STATUS:");
        foreach (int i in iSkillStatusHP) sb.Append(i).Append(' ');
        sb.Append("\nMP_STATUS:");
        foreach (int i in iSkillStatusMP) sb.Append(i).Append(' ');
        sb.Append("\nHP_REDUCE:");
        foreach (int i in iReduceHP) sb.Append(i).Append(' ');
        sb.Append("\nMP_REDUCE:");
        foreach (int i in iReduceMP) sb.Append(i).Append(' ');
        sb.Append("\nTARGET:");
        foreach (byte i in cbTarget) sb.Append(i).Append(' ');
        return sb.ToString();
    }
};

/// <summary>
/// 装备技能状态信息：保存状态或响应到客户端
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
public struct EnuipSkillInfo
{
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = CMD_BATTLE.SKILL_ENUIP_COUNT)]
    public int[] iSkillEquip; //技能装备吞噬状态
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = CMD_BATTLE.SKILL_ENUIP_COUNT)]
    public int[] iSkillCount;	//技能装备个数
    /// <summary>
    /// The parameter only distinguishes this constructor from the implicit parameterless one, which
    /// would leave both arrays null. Each array gets 12 entries, the count SKILL_ENUIP_COUNT gives
    /// in the marshalling attributes.
    /// </summary>
    public EnuipSkillInfo(bool flag)
    {
        iSkillCount = new int[12];
        iSkillEquip = new int[12];
    }
};

/// <summary>
/// 吞噬元素。
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EatSomeElm
{
    public uint dwUserID;   // 玩家ID
    public int iIdxSrc;
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = InfoDefine.ELM_SLOT_COUNT)]
    public int[] arrayDst;

    /// <summary>
    /// Serialises in field order: the user id, the source index, then every arrayDst entry. buffer
    /// starts null and is handed by ref to each Pack call, so the bytes follow the call order.
    /// arrayDst must be allocated, normally with ELM_SLOT_COUNT entries.
    /// </summary>
    public byte[] toBytes()
    {
        byte[] buffer = null;
        Converter.Pack<uint>(ref buffer, this.dwUserID);
        Converter.Pack<int>(ref buffer, this.iIdxSrc);

        foreach (int i in this.arrayDst)
        {
            Converter.Pack<int>(ref buffer, i);
        }

        return buffer;
    }
};

/// <summary>
/// 一键吞噬。
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EatAllElm
{
    public uint dwUserID;   // 玩家ID
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
    public int[] arrayLock;

    /// <summary>
    /// Uses the same scheme as CMD_G_EatSomeElm.toBytes: the user id followed by each lock entry,
    /// which requires arrayLock to be allocated.
    /// </summary>
    public byte[] toBytes()
    {
        byte[] buffer = null;
        Converter.Pack<uint>(ref buffer, this.dwUserID);
        foreach (int i in this.arrayLock)
        {
            Converter.Pack<int>(ref buffer, i);
        }
        return buffer;
    }
};

//////////////////////////////////////////////////////////////////////////

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ActiveData
{
    public int iLevel;		//活跃度等级
    public int iActive;		//活跃度
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = InfoDefine.MAX_ACITVE_GRADE)]
    public byte[] bReward;	//奖励状态
    /// <summary>
    /// n sets the reward array length. The marshalled layout reserves MAX_ACITVE_GRADE bytes, so
    /// passing that value keeps the two in step.
    /// </summary>
    public CMD_G_ActiveData(int n)
    {
        iLevel = 0;
        iActive = 0;
        bReward = new byte[n];
    }
};

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResSpotInfo
{
    public uint dwUserID;  //谁请求
    public int iScenceID;
    public int iSpotID;
    public ResFightTeamInfo teamInfo;
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = InfoDefine.SPOT_GUARD_MEMBER)]
    public ResFightTeamMemInfo[] dependPlayers;
    public ENUM_RES_SPOT_STATUS iStatuts;
    public int iResType;
    public int iResID;
    public int iOutput;
    public int iLeftProductTime; // 资源点产出倒计时
    public int iLeftProtectTime; // 资源点保护倒计时
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = InfoDefine.SPOT_VECTORY_SIGN_SIZE)]
    public string cVictorySign; // 胜利战旗描述
    public int iLeftOccupyTime; // 占领剩余时间.
    /// <summary>
    /// Fills every field so the value is usable before any server data arrives. The team name, each
    /// guard's nickname and the victory sign start as empty strings. The status starts as SPOT_IDLE
    /// and iResType as 1, while the other numbers are 0.
    /// </summary>
    public CMD_G_ResSpotInfo(int iScenceID, int iSpotID)
    {
        this.dwUserID = 0;
        this.iScenceID = iScenceID;
        this.iSpotID = iSpotID;

        this.teamInfo = new ResFightTeamInfo();
        this.teamInfo.cName = string.Empty;

        // The guard array gets SPOT_GUARD_MEMBER entries, the same count its marshalling attribute
        // declares, and each element's nickname is set in place through the array index.
        dependPlayers = new ResFightTeamMemInfo[InfoDefine.SPOT_GUARD_MEMBER];
        for (int i = 0; i < dependPlayers.Length; i++)
        {
            dependPlayers[i].cNickName = string.Empty;
        }

        iStatuts = ENUM_RES_SPOT_STATUS.SPOT_IDLE;
        this.iResType = 1;
        this.iOutput = 0;
        this.iResID = 0;
        this.iLeftProductTime = 0;
        this.iLeftProtectTime = 0;
        this.cVictorySign = string.Empty;
        this.iLeftOccupyTime = 0;
    }
};

//元素塔
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ElementTowerInfo
{
    public int iTower;  //爬到第几层
    public int iFoor;  //爬到这层的第几个房间
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 6)]
    public ElemTowerSlotInfo[] slotInfo; //房间详细信息
    /// <summary>
    /// iInit only selects this constructor. It allocates the 6 room slots declared in SizeConst and
    /// gives each slot a 10-entry helper id array and an empty nickname.
    /// </summary>
    public CMD_G_ElementTowerInfo(int iInit)
    {
        this.iTower = 0;
        this.iFoor = 0;
        slotInfo = new ElemTowerSlotInfo[6];
        for (int i = 0; i < slotInfo.Length; i++)
        {
            slotInfo[i].iHelpFriend = new uint[10];
            slotInfo[i].userInfo.cNickName = string.Empty;
        }
    }
}

//宠物
public class PetStruct
{
    /// <summary>
    /// Pet skill ids keep the grade in the last decimal digit and the type in the rest. Id 1234 has
    /// grade 4 and type 123, so one type can hold only grades 0 to 9.
    /// </summary>
    public static int GetPetSkillGrade(int skillID)
    {
        return skillID % 10;
    }
    public static int GetPetSkillType(int skillID)
    {
        return skillID / 10;
    }
};

/// <summary>
/// 跨服结构体
/// </summary>
public class SCPvPStruct
{
    /// <summary>
    /// These lookups forward to ScriptInfo unchanged and return its status, with the ref struct
    /// filled by the native call.
    /// </summary>
    public static int GetCSFightBet(int iRound, int iIndex, ref G_CSFightBet pCSFightBet)
    {
        return ScriptInfo.G_GetCSFightBet(iRound, iIndex, ref pCSFightBet);
    }

    public static int GetCSFinalEightReward(int iRound, int iWin, ref G_CSFinalEightReward pCSFinalEightReward)
    {
        return ScriptInfo.G_GetCSFinalEightReward(iRound, iWin, ref pCSFinalEightReward);
    }

    public static int GetCSFightInspire(int iInspireID, int iGrade, ref G_CSFightInspire pCSFightInspire)
    {
        return ScriptInfo.G_GetCSFightInspire(iInspireID, iGrade, ref pCSFightInspire);
    }

    /// <summary>
    /// Allocates idList.Length ints of unmanaged memory, passes the byte size to the native call,
    /// and frees the block in finally. Only the first resLen elements are copied back: with 16
    /// slots and a result of 3, only idList[0] to idList[2] change, and the rest keep their
    /// previous values.
    /// </summary>
    public static int GetCSFightBetList(int iRound, ref int[] idList)
    {
        int unitLen = System.Runtime.InteropServices.Marshal.SizeOf(typeof(int));
        System.IntPtr temparr = System.Runtime.InteropServices.Marshal.AllocHGlobal(idList.Length * unitLen);
        int resLen = 0;
        try
        {
            resLen = ScriptInfo.G_GetCSFightBetList(iRound, ref temparr, idList.Length * unitLen);
            System.Runtime.InteropServices.Marshal.Copy(temparr, idList, 0, resLen);
        }
        finally
        {
            System.Runtime.InteropServices.Marshal.FreeHGlobal(temparr);
        }

        return resLen;
    }

    public static int GetCSActivityInfo(int iActiveID, ref G_CSActivityInfo pCSActivityInfo)
    {
        return ScriptInfo.G_GetCSActivityInfo(iActiveID, ref pCSActivityInfo);
    }

    /// <summary>
    /// Follows the same pattern as GetCSFightBetList: the returned count decides how many ids are
    /// copied into idList.
    /// </summary>
    public static int GetCSActivityList(ref int[] idList)
    {
        int unitLen = System.Runtime.InteropServices.Marshal.SizeOf(typeof(int));
        System.IntPtr temparr = System.Runtime.InteropServices.Marshal.AllocHGlobal(idList.Length * unitLen);
        int resLen = 0;
        try
        {
            resLen = ScriptInfo.G_GetCSActivityList(ref temparr, idList.Length * unitLen);
            System.Runtime.InteropServices.Marshal.Copy(temparr, idList, 0, resLen);
        }
        finally
        {
            System.Runtime.InteropServices.Marshal.FreeHGlobal(temparr);
        }

        return resLen;
    }
}

/// <summary>
/// 任务类型完成条件结构
/// </summary>
public static class TaskStructs
{
    [System.Runtime.InteropServices.DllImport("ScriptModule")]
    private static extern int G_GetTaskSystem(int iSubID, ref G_TaskSystem ts);

    /// <summary>
    /// Returns the struct after the native lookup; the status from G_GetTaskSystem is not passed
    /// on.
    /// </summary>
    public static G_TaskSystem GetTaskSystem(int iSubID)
    {
        G_TaskSystem ts = new G_TaskSystem();
        G_GetTaskSystem(iSubID, ref ts);
        return ts;
    }
}

public struct G_TowerAreaList
{
    public int iCount;
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 10)]
    public int[] iList;
    /// <summary>
    /// iParam only selects this constructor, which sets iCount to 0 and allocates the 10 entries
    /// that SizeConst declares for iList.
    /// </summary>
    public G_TowerAreaList(int iParam)
    {
        iCount = 0;
        iList = new int[10];
    }
}
