/*
 * Builds one request struct per method, stamps it with the current player's user ID, and hands it
 * to Send, which packs it into bytes for HandleGameNetMessage under a main and sub command.
 * MasterMessage.Send calls these methods by name, so their names must match the strings callers
 * pass. Each method takes one object parameter and casts it to the type it expects.
 */
using UnityEngine;

/// <summary>
/// 领主的请求(挂在 MasterMessage 物体上, MasterMessage.Send(方法名, 参数) 调用): 签到奖励, 使用/出售道具, 阵型.
/// </summary>
public class MasterEventSender : MonoBehaviour
{
    /// <summary>
    /// Read on every send, so each request goes out under whichever player PlayerData.MyData holds
    /// at that moment.
    /// </summary>
    static uint UserID { get { return PlayerData.MyData.UserID; } }

    static void Send<T>(T st, CMD_GAME main, CMD_GAME sub) where T : struct
    {
        HandleGameNetMessage.SendNetData(Converter.Struct2Bytes<T>(st), main, sub);
    }

    /// 领取今天的签到奖励
    void SendRequestSignInReward(object param)
    {
        CMD_G_DailyLogin log = PlayerData.MyData.GetData<CMD_G_DailyLogin>((int)MASTER_DATA.DAILY_LOGIN);
        // Echoes the iCurrent value that MasterMessage.Parse last stored for SUB_G_SIGN_INFO, so
        // that data must have arrived before this runs.
        CMD_G_SignReward st = new CMD_G_SignReward { dwUserID = UserID, iSigned = log.iCurrent };
        Send(st, CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_SIGN_REWARD);
    }

    /// 使用道具(CMD_G_ItemData: 位置和数量)
    void SendUseItem(object param)
    {
        CMD_G_ItemData data = (CMD_G_ItemData)param;
        CMD_G_UseItem st = new CMD_G_UseItem { dwUserID = UserID, iIndex = data.iIndex, iCount = data.iCount, sName = string.Empty };
        Send(st, CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_USE_ITEM);
    }

    /// 出售道具(CMD_G_ItemData: 位置和数量)
    void SendSellItem(object param)
    {
        CMD_G_ItemData data = (CMD_G_ItemData)param;
        CMD_G_SellItem st = new CMD_G_SellItem { dwUserID = UserID, iSlot = data.iIndex, iCount = data.iCount };
        Send(st, CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_SELL_ITEM);
    }

    /// 请求阵型数据
    void SendRequestArray(object param)
    {
        CMD_G_OpenBattleArray st = new CMD_G_OpenBattleArray { dwUserID = UserID };
        Send(st, CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_OPEN_BATTLE_ARRAY);
    }

    /// 保存阵型: 5 个位置上的兵种ID(0 为空)
    void SendArrayInfo(object param)
    {
        CMD_G_BattleArrayInfo st = new CMD_G_BattleArrayInfo { dwUserID = UserID, iArmyID = (int[])param };
        Send(st, CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_BATTLE_ARRAY_INFO);
    }
}
