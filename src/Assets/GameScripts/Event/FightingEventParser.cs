/*
 * Handles the server's fighting-event messages. Three handlers only switch the master status to
 * battle. The two boss handlers also set up the team boss fight and load the battle scene.
 * SUB_G_BATTLE_ARRAY_INFO rebuilds the stored formation map and redraws MasterArray.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 战斗事件接收器.
/// </summary>
public class FightingEventParser : EventParser
{
    public override CMD_GAME MainMessage { get { return CMD_GAME.MAIN_G_FIGHTING_EVENT; } }

    public override List<CMD_GAME> listSubMessages { 
        get {
            List<CMD_GAME> list = new List<CMD_GAME>();
            list.Add(CMD_GAME.SUB_G_FIGHTING_MASTER);
            list.Add(CMD_GAME.SUB_G_TEAMDUPLICATE_FIGHTING);
            list.Add(CMD_GAME.SUB_G_FT_SUMMON_BOSS);
            list.Add(CMD_GAME.SUB_G_FT_TIME_BOSS);
            list.Add(CMD_GAME.SUB_G_BATTLE_ARRAY_INFO);
            return list;
        } 
    }

    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void SUB_G_FIGHTING_MASTER(CMD_Net_Mes nm)
    {
        MasterData.Status = MasterData.MasterStatus.STAT_BATTLE;
    }

    private void SUB_G_TEAMDUPLICATE_FIGHTING(CMD_Net_Mes nm)
    {
        MasterData.Status = MasterData.MasterStatus.STAT_BATTLE;
    }

    private void SUB_G_FT_SUMMON_BOSS(CMD_Net_Mes nm)
    {
        MasterData.Status = MasterData.MasterStatus.STAT_BATTLE;
        // The second argument is true for a summoned boss and false for the timed boss handled in
        // SUB_G_FT_TIME_BOSS. The status and team setup come before LoadBattle.
        BattleMultiplayer.SetTeamBossPVE(nm, true);
        DuplicateMessage.LoadBattle();
    }

    /// 出战阵型(进入游戏时, 或布阵窗口请求的回复): 位置(1-5) -> 兵种ID
    private void SUB_G_BATTLE_ARRAY_INFO(CMD_Net_Mes nm)
    {
        CMD_G_BattleArrayInfo info = Converter.Bytes2Struct<CMD_G_BattleArrayInfo>(nm.byteData);
        XMap<long, System.ValueType> dict = new XMap<long, System.ValueType>();
        // Formation positions are 1-based: iArmyID[0] is stored at key 1 and iArmyID[4] at key 5.
        // A fresh map replaces the old one, so no earlier position is carried over.
        for (int i = 0; i < info.iArmyID.Length; i++)
            dict[i + 1] = info.iArmyID[i];
        PlayerData.MyData[(int)MASTER_DATA.ARMY_OCCUPATION] = dict;
        MasterWnd.UpdateDisplay<MasterArray>(null);
    }

    private void SUB_G_FT_TIME_BOSS(CMD_Net_Mes nm)
    {
        MasterData.Status = MasterData.MasterStatus.STAT_BATTLE;
        BattleMultiplayer.SetTeamBossPVE(nm, false);
        DuplicateMessage.LoadBattle();
    }
}
