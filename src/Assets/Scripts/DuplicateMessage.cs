/*
 * Tracks one battle's data as bits in BattleMain.m_BattleDataInitState. Each handled message
 * stores its piece through BattleMain or BattleMultiplayer and sets the matching bit. HandleNetMsg
 * then asks IsBattleDataFull and calls LoadBattle once the set is complete. The master message
 * assigns the mask instead of OR-ing into it, so it must come before the other pieces of a normal
 * battle. Team dungeon and tower messages write the whole mask in one step, and the error message
 * wipes the mask and returns before the fullness check.
 */
using UnityEngine;

/// <summary>
/// 战斗数据的接收者（城镇场景中）：副本、剧情挑战、PVP、回放、观战、组队副本、元素塔的战斗消息
/// 依次带来双方单位、战斗过程与奖励，收齐（BattleMain.IsBattleDataFull）后进入战斗场景。
/// 一场战斗的数据从领主数据（组队副本、元素塔为整场数据）开始重新收集。
/// </summary>
public class DuplicateMessage : GameMsgHandler
{
    /// <summary>有战斗等着进入（战斗界面 Awake 时清掉）</summary>
    public static bool flagBattle = false;

    /// <summary>上一场战斗的赢家（BattleUnit.WINER），用于副本五星奖励计算</summary>
    public static int lastBattleResult = 0;

    /// <summary>回到城镇后是否重新打开副本界面</summary>
    public static bool m_ReOpen = false;

    /// <summary>
    /// Bits set in one assignment by a team dungeon message, which carries both sides and the fight
    /// together; the reward bit is not part of it.
    /// </summary>
    private const int AllBattleData = BattleMain.DataInitState.OpponentsLeft | BattleMain.DataInitState.OpponentsRight | BattleMain.DataInitState.FightData;

    void Awake()
    {
        // Only these sub IDs under MAIN_G_FIGHTING_EVENT reach HandleNetMsg, so a new battle
        // message needs a line here as well as a case below.
        RegisterNetEvent(CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_FIGHTING_MASTER);
        RegisterNetEvent(CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_MOSTER_INFO);
        RegisterNetEvent(CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_FIGHTING_RIVAL);
        RegisterNetEvent(CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_FIGHTING_INFO_PVE);
        RegisterNetEvent(CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_FIGHTING_INFO_EVENT);
        RegisterNetEvent(CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_FIGHTING_INFO_PVP);
        RegisterNetEvent(CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_FIGHTING_INFO_LOOK);
        RegisterNetEvent(CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_FIGHTING_INFO_PVPLOOK);
        RegisterNetEvent(CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_FIGHTING_REWARD);
        RegisterNetEvent(CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_PVP_FIGHTING_REWARD);
        RegisterNetEvent(CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_TEAMDUPLICATE_FIGHTING);
        RegisterNetEvent(CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_TEAMDUPLICATE_REWARD);
        RegisterNetEvent(CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_TOWER_CP_PASS_PVE);
        RegisterNetEvent(CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_TOWER_CP_PASS_PVP);
        RegisterNetEvent(CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_TOWER_CP_PASS_PVP_LOOK);
        RegisterNetEvent(CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_FIGHTING_ERROR);
    }

    void OnDestroy()
    {
        // Pairs with the registrations made in Awake.
        UnregisterNetEventSelf();
    }

    public override void HandleNetMsg(CMD_Net_Mes netData)
    {
        switch ((CMD_GAME)netData.dwSubID)
        {
            case CMD_GAME.SUB_G_FIGHTING_MASTER:
                BattleMain.SetMasterData(netData);
                // Plain assignment drops every bit left over, including any that arrived earlier.
                // For example, a mask holding OpponentsRight becomes just OpponentsLeft.
                BattleMain.m_BattleDataInitState = BattleMain.DataInitState.OpponentsLeft;
                break;
            case CMD_GAME.SUB_G_MOSTER_INFO:
                BattleMain.SetMonsterData(netData);
                // Monster data (PVE) and rival data (PVP) set the same right-hand side bit, so
                // either one completes the opponent half.
                BattleMain.m_BattleDataInitState |= BattleMain.DataInitState.OpponentsRight;
                break;
            case CMD_GAME.SUB_G_FIGHTING_RIVAL:
                BattleMain.SetPvpEnemyData(netData);
                BattleMain.m_BattleDataInitState |= BattleMain.DataInitState.OpponentsRight;
                break;
            case CMD_GAME.SUB_G_FIGHTING_INFO_PVE:
                // The five fight-info variants differ only in battle type and replay flag;
                // SetFightData does the shared work.
                SetFightData(netData, BattleMain.BattleType.Duplicate, false);
                break;
            case CMD_GAME.SUB_G_FIGHTING_INFO_EVENT:
                SetFightData(netData, BattleMain.BattleType.Event, false);
                break;
            case CMD_GAME.SUB_G_FIGHTING_INFO_PVP:
                SetFightData(netData, BattleMain.BattleType.PVP, false);
                break;
            case CMD_GAME.SUB_G_FIGHTING_INFO_LOOK:
                SetFightData(netData, BattleMain.BattleType.Replay, true);
                break;
            case CMD_GAME.SUB_G_FIGHTING_INFO_PVPLOOK:
                SetFightData(netData, BattleMain.BattleType.Watch, true);
                break;
            case CMD_GAME.SUB_G_FIGHTING_REWARD:
                BattleMain.SetResultData(netData);
                break;
            case CMD_GAME.SUB_G_PVP_FIGHTING_REWARD:
                BattleMain.SetPvpResultData(netData);
                BattleMain.m_BattleDataInitState |= (int)BattleMain.BattleDataInitState.RewardData;
                break;
            case CMD_GAME.SUB_G_TEAMDUPLICATE_FIGHTING:
                // Team dungeon data clears the replay flag and sets AllBattleData outright rather
                // than adding to earlier bits.
                BtBackToTown.m_bReplay = false;
                BattleMultiplayer.SetTeamPVE(netData);
                BattleMain.m_BattleDataInitState = AllBattleData;
                break;
            case CMD_GAME.SUB_G_TEAMDUPLICATE_REWARD:
                BattleMultiplayer.SetTeamReward(netData);
                break;
            case CMD_GAME.SUB_G_TOWER_CP_PASS_PVE:
                BtBackToTown.m_bReplay = false;
                // Tower battles clear the mask first so stale bits from another battle cannot
                // combine with this one; afterwards only the fight-data bit is set.
                BattleMain.m_BattleDataInitState = 0;
                BattleMultiplayer.SetTowerPVE(netData);
                BattleMain.m_BattleDataInitState |= BattleMain.DataInitState.FightData;
                break;
            case CMD_GAME.SUB_G_TOWER_CP_PASS_PVP:
                BtBackToTown.m_bReplay = false;
                BattleMain.m_BattleDataInitState = 0;
                BattleMultiplayer.SetTowerPVP(netData);
                BattleMain.m_BattleDataInitState |= BattleMain.DataInitState.FightData;
                break;
            case CMD_GAME.SUB_G_TOWER_CP_PASS_PVP_LOOK:
                // The watch variant sets the replay flag and marks fight and reward data together,
                // as SetFightData does for replays.
                BtBackToTown.m_bReplay = true;
                BattleMain.m_BattleDataInitState = 0;
                BattleMultiplayer.SetTowerPVP(netData);
                BattleMain.m_BattleDataInitState |= BattleMain.DataInitState.FightData | (int)BattleMain.BattleDataInitState.RewardData;
                break;
            case CMD_GAME.SUB_G_FIGHTING_ERROR:
                // Clearing the mask keeps later pieces from completing a broken battle, and the
                // return skips the fullness check so no battle loads.
                BattleMain.m_BattleDataInitState = 0;
                Toast.Show("战斗数据错误！", null, @"DynamicPrefabs/UIToast/Toast");
                return;
        }

        // Checked after every message, so the battle loads on whichever piece completes the mask.
        if (BattleMain.IsBattleDataFull())
            LoadBattle();
    }

    /// <summary>
    /// 战斗过程；回放与观战没有奖励
    /// </summary>
    static void SetFightData(CMD_Net_Mes netData, BattleMain.BattleType type, bool bReplay)
    {
        BattleMain.m_BattleType = type;
        // Overwrites the type and replay flag left by any previous battle.
        BtBackToTown.m_bReplay = bReplay;
        BattleMain.SetFightData(netData);
        BattleMain.m_BattleDataInitState |= BattleMain.DataInitState.FightData;
        // A replay or watch gets the reward bit at once, so no reward message is needed for its
        // mask.
        if (bReplay)
            BattleMain.m_BattleDataInitState |= (int)BattleMain.BattleDataInitState.RewardData;
    }

    /// <summary>
    /// 显示加载画面，进入战斗场景
    /// </summary>
    public static void LoadBattle()
    {
        flagBattle = true;
        // The loading screen is shown first; Loading.LoadLevel also records "Battle" as
        // NextLevelName.
        LoadingBattle.Show();
        Loading.LoadLevel("Battle");
    }
}
