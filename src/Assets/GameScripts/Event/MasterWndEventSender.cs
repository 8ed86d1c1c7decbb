/*
 * Sends requests that act on whatever the master windows currently have selected, and is reached
 * by name through MasterMessage.Send like the other senders on that object. Each method reads its
 * target from the static state of MasterTalent, MasterSmithing or MasterEmbed. It then builds a
 * struct with the player's user ID and sends it under the city event command.
 */
using UnityEngine;

/// <summary>
/// 领主窗口里选中的东西的请求(挂在 MasterMessage 物体上): 学下一个天赋, 强化选中的装备, 消除强化冷却, 把宝石镶到选中的装备上.
/// </summary>
public class MasterWndEventSender : MonoBehaviour
{
    static uint UserID { get { return PlayerData.MyData.UserID; } }

    static void Send<T>(T st, CMD_GAME main, CMD_GAME sub) where T : struct
    {
        HandleGameNetMessage.SendNetData(Converter.Struct2Bytes<T>(st), main, sub);
    }

    /// 学天赋窗口的下一个天赋
    void SendLearnTalent(object param)
    {
        CMD_G_LearnTalent st = new CMD_G_LearnTalent { dwUserID = UserID, iTalentID = MasterTalent.NextTalent };
        Send(st, CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_LEARN_TALENT);
    }

    /// 强化窗口选中的装备
    void SendSmithingEquip(object param)
    {
        // If nothing is selected, no request is sent and the caller gets no feedback.
        if (MasterSmithing.ItemSelected == null)
            return;
        CMD_G_SmithingEquip st = new CMD_G_SmithingEquip { dwUserID = UserID, index = MasterSmithing.ItemSelected.Data.iIndex };
        Send(st, CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_SMITHING_EQUIP);
    }

    /// 消除冷却(强化窗口的确认框: 参数为冷却类型)
    void SendClearCD(object param)
    {
        // param must be a boxed int; any other type fails the cast.
        CMD_G_ClearCD st = new CMD_G_ClearCD { dwUserID = UserID, iType = (int)param };
        Send(st, CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_CLEAR_CD);
    }

    /// 把宝石(CMD_G_ItemData: 宝石ID, iIndex 为宝石孔)镶到镶嵌窗口选中的装备上
    void SendEmbedGem(object param)
    {
        if (MasterEmbed.ItemSelected == null)
            return;
        CMD_G_ItemData gem = (CMD_G_ItemData)param;
        CMD_G_EmbedEquip st = new CMD_G_EmbedEquip { dwUserID = UserID, index = MasterEmbed.ItemSelected.Data.iIndex, iGemID = gem.iID, iSlot = gem.iIndex };
        Send(st, CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_EMBED_EQUIP);
    }
}
