using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 领主事件(MAIN_G_MASTER_EVENT_CITY)的回复: 学天赋, 强化装备, 镶嵌宝石的成功和失败.
/// </summary>
public class MasterEventParser : EventParser
{
    public override CMD_GAME MainMessage { get { return CMD_GAME.MAIN_G_MASTER_EVENT_CITY; } }

    public override List<CMD_GAME> listSubMessages
    {
        get
        {
            List<CMD_GAME> list = new List<CMD_GAME>();
            list.Add(CMD_GAME.SUB_G_LEARN_TALENT_SUC);
            list.Add(CMD_GAME.SUB_G_LEARN_TALENT_FAIL);
            list.Add(CMD_GAME.SUB_G_SMITHING_EQUIP_SUC);
            list.Add(CMD_GAME.SUB_G_SMITHING_EQUIP_FAIL);
            list.Add(CMD_GAME.SUB_G_EMBED_EQUIP_SUC);
            list.Add(CMD_GAME.SUB_G_EMBED_EQUIP_FAIL);
            return list;
        }
    }

    static readonly XMap<ENUM_LearnTalentFail, string> dictTalentFail = new XMap<ENUM_LearnTalentFail, string>
    {
        {ENUM_LearnTalentFail.ELT_DATA_ERROR, GSTR.ERR_NET_MSG_DATA_ERROR},
        {ENUM_LearnTalentFail.ELT_NO_POINT, "天赋点不足"},
        {ENUM_LearnTalentFail.ELT_NO_PREV_TALENT, "请先激活前一个神器"},
        {ENUM_LearnTalentFail.ELT_NO_MASTER_GRADE, "领主等级不足"},
        {ENUM_LearnTalentFail.ELT_NO_NEED, "材料不足"},
    };

    static readonly XMap<ENUM_SmithingEquipFail, string> dictSmithingFail = new XMap<ENUM_SmithingEquipFail, string>
    {
        {ENUM_SmithingEquipFail.ESE_DATA_ERROR, GSTR.ERR_NET_MSG_DATA_ERROR},
        {ENUM_SmithingEquipFail.ESE_NO_GOLD, "金币不足"},
        {ENUM_SmithingEquipFail.ESE_NO_DIAMOND, "钻石不足"},
        {ENUM_SmithingEquipFail.ESE_NO_ITEM, "装备不存在"},
        {ENUM_SmithingEquipFail.ESE_MAX_LEVEL, "装备已强化到最高等级"},
        {ENUM_SmithingEquipFail.ESE_COOLDOWN, "强化冷却中"},
    };

    static readonly XMap<ENUM_EmbedEquipFail, string> dictEmbedFail = new XMap<ENUM_EmbedEquipFail, string>
    {
        {ENUM_EmbedEquipFail.EEE_DATA_ERROR, GSTR.ERR_NET_MSG_DATA_ERROR},
        {ENUM_EmbedEquipFail.EEE_NO_SLOT, "没有合适的宝石孔"},
        {ENUM_EmbedEquipFail.EEE_SAME_GEM, "已经镶嵌了相同的宝石"},
    };

    #region 天赋
    private void SUB_G_LEARN_TALENT_SUC(CMD_Net_Mes nm)
    {
        CMD_G_LearnTalentSuc info = Converter.Bytes2Struct<CMD_G_LearnTalentSuc>(nm.byteData);
        if (info.dwUserID != PlayerData.MyData.UserID)
            return;

        PlayerData.MyData[(int)MASTER_DATA.TALENT, info.iTalentID] = new CMD_G_TalentData { iID = info.iTalentID, iStatus = (int)Talent.StatusType.Active };
        CMD_G_MasterData master = TownMain.GetMasterInfo();
        master.iPotential = info.iTalentNum;     // 剩下的天赋点
        TownMain.SetMasterInfo(master, false);

        MasterTalent wnd = MasterWnd.GetInstance<MasterTalent>();
        if (wnd != null)
        {
            wnd.AnimationGainTalent(info.iTalentID);
            wnd.UpdateDisplay(null);
        }
    }

    private void SUB_G_LEARN_TALENT_FAIL(CMD_Net_Mes nm)
    {
        CMD_G_LearnTalentFail info = Converter.Bytes2Struct<CMD_G_LearnTalentFail>(nm.byteData);
        Toast.Error(dictTalentFail, info.enFail);
    }
    #endregion

    #region 强化, 镶嵌
    private void SUB_G_SMITHING_EQUIP_SUC(CMD_Net_Mes nm)
    {
        CMD_G_SmithingEquipSuc info = Converter.Bytes2Struct<CMD_G_SmithingEquipSuc>(nm.byteData);
        CMD_G_EquipData equip = Item.GetEquipData(info.key);
        equip.key = info.key;
        equip.iLevel = info.iLevel;
        PlayerData.MyData[(int)DATA_ID.PLAYER_INT_EQUIP, info.key] = equip;

        MasterSmithing wnd = MasterWnd.GetInstance<MasterSmithing>();
        if (wnd != null)
        {
            wnd.PlayAnimation();
            wnd.UpdateDisplay(equip);
        }
        else
        {
            Toast.Success(CMD_GAME.SUB_G_SMITHING_EQUIP_SUC);
        }
    }

    private void SUB_G_SMITHING_EQUIP_FAIL(CMD_Net_Mes nm)
    {
        CMD_G_SmithingEquipFail info = Converter.Bytes2Struct<CMD_G_SmithingEquipFail>(nm.byteData);
        Toast.Error(dictSmithingFail, info.enFail);
    }

    private void SUB_G_EMBED_EQUIP_SUC(CMD_Net_Mes nm)
    {
        CMD_G_EmbedEquipSuc info = Converter.Bytes2Struct<CMD_G_EmbedEquipSuc>(nm.byteData);
        CMD_G_EquipData equip = Item.GetEquipData(info.key);
        equip.key = info.key;
        if (info.iSlot >= 0 && info.iSlot < equip.Gem.Length)
            equip.Gem[info.iSlot] = info.iGemID;
        PlayerData.MyData[(int)DATA_ID.PLAYER_INT_EQUIP, info.key] = equip;

        Toast.Success(CMD_GAME.SUB_G_EMBED_EQUIP_SUC);
        MasterWnd.UpdateDisplay<MasterEmbed>(equip);
    }

    private void SUB_G_EMBED_EQUIP_FAIL(CMD_Net_Mes nm)
    {
        CMD_G_EmbedEquipFail info = Converter.Bytes2Struct<CMD_G_EmbedEquipFail>(nm.byteData);
        Toast.Error(dictEmbedFail, info.enFail);
    }
    #endregion
}
