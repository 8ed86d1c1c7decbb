/*
 * Runs the battle screen. Static setters decode server messages into BattleMultiplayer and this
 * class's statics: fight frames, each side's teams and rewards. Start chooses the background and
 * per-type UI, then calls RestartBattle, which loads both sides' units, avatars and skill buttons
 * through asynchronous atlas loads counted in m_InitState. Update does nothing until every counted
 * load has finished. It then plays the recorded frames one at a time through a phase state machine
 * that hands each phase to a BattleProgress object and swaps teams between sub-battles. At the end
 * it opens a result window chosen by battle type and winner.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// 战斗界面流程类，负责战斗界面的所有流程。
/// </summary>
public class BattleMain : GameMsgHandler
{
    /// <summary>
    /// The two BattleDataInitState flags added together: 273 (0x111, the three DataInitState bits)
    /// plus 4096 (0x1000) gives 4369. The bits do not overlap, so this sum equals their bitwise OR,
    /// and IsBattleDataFull compares m_BattleDataInitState with it.
    /// </summary>
    private const int BattleDataFullNum = (int)BattleDataInitState.BattleData + (int)BattleDataInitState.RewardData;

    /// <summary>
    /// Battle mode, held in the static m_BattleType. It decides the default background, whether
    /// Start registers the heartbeat and shows the end-battle button, and where InitRightUnits
    /// takes the enemy head info from. It also decides whether pets load, and which result window
    /// and variant appear at the end.
    /// </summary>
    public enum BattleType
    {
        NULL        = 0,
        Scene       = 1,
        Duplicate   = 2,
        PVP         = 3,
        Event       = 4,    //主线剧情经历直接挑战Boss的战斗（无掉落，失败无惩罚）
        Replay      = 5,    //副本中的剧情回顾战斗（无掉落，有副本剧情）
        Watch       = 6,
        TeamPVE     = 7,
        TowerPVE    = 8,
        TowerPVP    = 9,
        TeamBossPVE = 10,
        WorldBossPVE= 11,
        DragonIslandPVE     = 12,
        SeekPVP     = 13,
    }

    public enum MoveType
    {
        NULL    = 0,
        Fighter = 1,
        Mage    = 2,
    }

    /// <summary>
    /// Phases of the Update state machine. NULL waits one second and BattleStart plays the stage
    /// opening. Each recorded frame then runs Start, Caster (only on the first frame or when the
    /// attacker changes), Skill, Target and End. End loops back to Start, or to BattleStart between
    /// sub-battles, until the last frame moves to BattleEnd.
    /// </summary>
    public enum ActionState
    {
        NULL        = 0,
        BattleStart = 1,
        Start       = 2,
        Caster      = 3,
        Skill       = 4,
        Target      = 5,
        End         = 6,
        BattleEnd   = 7,
    }

    /// <summary>
    /// Bit masks for m_BattleDataInitState. BattleData is 0x111, the three DataInitState bits
    /// together. RewardData is 0x1000 and is the bit that the SetResultData overloads OR in.
    /// </summary>
    public enum BattleDataInitState
    {
        NULL        = 0,
        BattleData  = 273,
        RewardData  = 4096,
    }

    /// <summary>
    /// 战斗数据的各部分（m_BattleDataInitState 的位），合起来为 BattleDataInitState.BattleData
    /// </summary>
    public static class DataInitState
    {
        /// <summary>
        /// Each flag sits in its own hex digit, so ORing them never overlaps: all three give 0x111.
        /// </summary>
        public const int OpponentsLeft  = 0x001;
        public const int OpponentsRight = 0x010;
        public const int FightData      = 0x100;
    }

    public delegate void DelegateFinish();

    /// <summary>
    /// Seconds since the last ChangeActionState call. RestartBattle also resets it to 0. Update
    /// advances it only after every pending load has finished, and the NULL and BattleEnd states
    /// use it for their one-second waits.
    /// </summary>
    private float m_fTimer = 0.0f;

    /// <summary>
    /// Which entry of BattleMultiplayer.m_LeftUnitsData and m_RightUnitsData is on the field for
    /// each side. The End state increments the losing side's index before passing it to
    /// InitLeftUnits or InitRightUnits.
    /// </summary>
    private int m_iLeftUnitIndex = 0;
    private int m_iRightUnitIndex = 0;
    /// <summary>
    /// Index into BattleMultiplayer.m_FightData of the frame being played. It runs through every
    /// sub-battle, from 0 up to m_iBattleTotalFrames - 1.
    /// </summary>
    private int m_iCurrentFrameIndex = 0;
    /// <summary>
    /// Left-side slot of the player's own master, copied from the team record in InitLeftUnits.
    /// PlayerSkillCast compares each frame's attacker value with it.
    /// </summary>
    private int m_iPlayerMasterPosition = 0;

    /// <summary>
    /// Unit object of the current frame's attacker and the sprite object that animates (body or
    /// pet). The Start state chooses both and passes them by ref to the Caster and Skill phase
    /// objects.
    /// </summary>
    GameObject m_goCaster;
    GameObject m_goCasterSprite;

    public static G_SkillMain m_SkillMain;

    /// <summary>
    /// Static and never reset in this class, so it keeps its value between battles until it is
    /// reassigned.
    /// </summary>
    public static BattleType m_BattleType = BattleType.NULL;

    /// <summary>pvp对手的名称，战斗结束后作 死亡留言</summary>
    public static string m_szPvpMasterName = string.Empty;

    /// <summary>
    /// Combo counters; RestartBattle sets them back to zero at the start of each battle.
    /// </summary>
    public static int m_iComboCount = 0;
    public static int m_iComboDmgSum = 0;
    /// <summary>
    /// Number of recorded frames: iLen divided by the record size in SetFightData, or the array
    /// length in InitSceneFightSave. The End state compares the current frame with this value minus
    /// one to detect the last frame.
    /// </summary>
    public static int m_iBattleTotalFrames = 0;
    /// <summary>
    /// Frame-count boundary of the current sub-battle. When the current frame equals this value
    /// minus one, the End state brings on the next team instead of continuing. RestartBattle sets
    /// it to 0, and with 0 the comparison is against -1, which a frame index never equals.
    /// </summary>
    public static int m_iNextBattleFrameSum = 0;
    /// <summary>
    /// Number of the sub-battle now playing. When a sub-battle ends, m_iWinners at this index minus
    /// one decides which side brings on a new team.
    /// </summary>
    public static int m_iCurrentBattleIndex = 0;
    /// <summary>
    /// Winner code for the whole battle. SetFightData picks it from m_iWinners, or SceneInit sets
    /// it when there are no frames. ShowWndBattleResult switches on it using the BattleUnit.WINER
    /// values.
    /// </summary>
    public static int m_iFinalWinner = 0;
    /// <summary>
    /// Background number used in the btmap_ atlas path; 0 tells Start to choose one by battle type.
    /// SetTowerParam sets both this value and m_iSceneIndex, the tower ID that picks the tint in
    /// mTowerBGColors.
    /// </summary>
    public static int m_iSceneBg = 0;
    public static int m_iSceneIndex = 0;

    /// <summary>
    /// Current phase. It is static so the GetActionState property can expose it. RefreshTotalHpBar
    /// does nothing while it is NULL.
    /// </summary>
    static ActionState m_ActionState = ActionState.NULL;
    public static G_SkillAffect[] m_SkillAffect = new G_SkillAffect[4];

    /// <summary>
    /// One slot per battle position for each side. The first Position_maxcount entries are left
    /// units and the rest are right units, found in Start by the names BattleUnit1, BattleUnit2 and
    /// so on. The offsets in UnitsInit, InitRightUnits and the caster lookup in Update all rely on
    /// this layout.
    /// </summary>
    public static GameObject[] m_goBattleUnit = new GameObject[(int)CMD_UPG_Hero.ENUM_Hero_Position.Position_maxcount * 2];
    /// <summary>
    /// True for multi-team battles; SetFightData sets it false. When false, Start hides every
    /// side-roster widget, and InitLeftUnits and InitRightUnits skip the roster update.
    /// </summary>
    public static bool m_bMultiplayerBattle = false;
    public static bool m_bScenarioPassed = false;//Battle场景中判断是否已通过

    /// <summary>
    /// 进入战斗界面时的总血量
    /// </summary>
    public static int m_TotalHp = 0;

    /// <summary>
    /// 退出战斗界面时的总血量
    /// </summary>
    public static int m_CurHp = 0;

    /// <summary>
    /// 头信息结构体
    /// </summary>
    public struct BattleHeadInfo
    {
        public string sName;
        public int iLevel;
        public int iOccupation;
    }

    /// <summary>
    /// Head info (name, level, avatar) for the left side (entry 0) and the right side (entry 1),
    /// filled by SetHeadInfo. InitLeftUnits uses entry 0 when the team record has no occupation.
    /// InitRightUnits uses entry 1 for monster teams in SeekPVP.
    /// </summary>
    static BattleHeadInfo[] m_BattleHeadInfo = new BattleHeadInfo[2];
    public ArtDigits m_MasterLevel;
    public ArtDigits m_EnemyLevel;

    public UILabel m_lbSkill2Chance;
    public UILabel m_lbSkill3Chance;

    public GameObject m_spSkill2Arrow;
    public GameObject m_spSkill3Arrow;

    public UISprite m_PlayerAvatar;
    public UISprite m_EnemyAvatar;

    public UILabel m_lbPlayerName;
    public UILabel m_lbEnemyName;

    public UISlider m_SelfTotalHpBar;
    public UISlider m_EnemyTotalHpBar;

    public GameObject m_goSkillSet;

    public GameObject m_LeftRole1Bg;
    public GameObject m_LeftRole1LvBg;
    public GameObject m_LeftRole2Bg;
    public GameObject m_LeftRole2LvBg;

    public UISprite m_LeftRole1Sp;
    public UISprite m_LeftRole2Sp;
    public UISprite m_LeftRole1SpX;
    public UISprite m_LeftRole2SpX;

    public ArtDigits m_LeftRole1Lvl;
    public ArtDigits m_LeftRole2Lvl;

    public GameObject m_RightRole1Bg;
    public GameObject m_RightRole1LvBg;
    public GameObject m_RightRole2Bg;
    public GameObject m_RightRole2LvBg;

    public UISprite m_RightRole1Sp;
    public UISprite m_RightRole2Sp;
    public UISprite m_RightRole1SpX;
    public UISprite m_RightRole2SpX;

    public ArtDigits m_RightRole1Lvl;
    public ArtDigits m_RightRole2Lvl;

    public UISprite m_spBattleBg;
    /// <summary>
    /// Bitset of received battle data, read by IsBattleDataFull. RestartBattle clears it to 0, and
    /// each SetResultData overload ORs in RewardData.
    /// </summary>
    public static int m_BattleDataInitState = 0;
    /// <summary>
    /// Maximum stars of the current dungeon stage, looked up in Start for Duplicate and Replay
    /// battles. ShowWndBattleResult passes it to the win window; other types pass 6.
    /// </summary>
    public static int m_StarMax = 0;

    public GameObject m_goEndBattleButton;
    public GameObject m_goChat;
    public GameObject[] m_HideInScene;

    public GameObject m_ButtonStroySkip;

    /// <summary>
    /// Makes SceneInit's one-time setup run only on the first Update after every pending load has
    /// finished.
    /// </summary>
    private bool bSceneInit = false;
    /// <summary>
    /// Set once the result has been triggered, so ActionBattleEnd and UserEndBattle act only once;
    /// RestartBattle clears it. In Scene battles a later UserEndBattle call finds it set and loads
    /// the town instead.
    /// </summary>
    private bool m_bInitResult = false;

    /// <summary>
    /// Set by ButtonStroySkip. It stops ActionBattleEnd from opening the opening dialog after the
    /// lord creation panel has already been shown.
    /// </summary>
    private bool isStroySkip;

    /// <summary>
    /// Last rewards stored by the SetResultData overloads and SetPvpResultData; each result window
    /// reads the matching record. ClearResultData replaces the ordinary, world boss and PvP records
    /// with empty ones.
    /// </summary>
    private static CMD_G_FightingReward m_FightReward = new CMD_G_FightingReward();
    private static CMD_G_WorldBossBattleReward m_WorldBossReward = new CMD_G_WorldBossBattleReward();
    private static CMD_G_FTTimeBossFightReturn m_FTBossReward = new CMD_G_FTTimeBossFightReturn();
    static CMD_G_PVPFightingReward m_FightPvpReward = new CMD_G_PVPFightingReward();
    /// <summary>
    /// Window name stored by SetReOpenWndName and returned by GetReOpenWndName; nothing else in
    /// this class reads it.
    /// </summary>
    static string reOpenWndName = string.Empty;

    /// <summary>
    /// Counts pending asynchronous loads by group and name. Every AddInit made before a load is
    /// matched by SetFinishNum in that load's callback, and Update returns early until IsInitFinish
    /// reports that all counts are met.
    /// </summary>
    private InitState m_InitState = new InitState();
    /// <summary>
    /// Three skill button transforms. m_iPlayerSkills holds the skill ID shown on each button, or 0
    /// for a locked slot. Both arrays are indexed by the slot in the master record's iSkillID.
    /// </summary>
    public Transform[] m_tPlayerSkills = new Transform[3];
    private int[] m_iPlayerSkills = new int[3];
    /// <summary>
    /// One progress object per phase. Update calls Reset on entering a phase, then Progress each
    /// frame while IsProgressEnd is false, and moves to the next phase once it is true.
    /// </summary>
    private BattleProgressStageStart m_ActionStageStart = new BattleProgressStageStart();
    private BattleProgressStageEnd m_ActionStageEnd = new BattleProgressStageEnd();
    private BattleProgressStart m_ActionStart = new BattleProgressStart();
    private BattleProgressCaster m_ActionCaster = new BattleProgressCaster();
    private BattleProgressSkill m_ActionSkill = new BattleProgressSkill();
    private BattleProgressTarget m_ActionTarget = new BattleProgressTarget();
    private BattleProgressEnd m_ActionEnd = new BattleProgressEnd();

    /// <summary>
    /// Background tint keyed by tower ID (m_iSceneIndex), applied only in TowerPVP and TowerPVE
    /// battles. Values are stored as object, so each entry is cast back to Color32 when read.
    /// </summary>
    private XMap<int, object> mTowerBGColors = new XMap<int, object>() {
        { 1, (Color32)new Color32(255, 100, 255, 255) },
        { 2, (Color32)new Color32(255, 255, 80, 255) },
        { 3, (Color32)new Color32(255, 144, 255, 255) },
        { 4, (Color32)new Color32(0, 255, 255, 255) },
        { 5, (Color32)new Color32(255, 70, 50, 255) },
        { 6, (Color32)new Color32(255, 255, 40, 255) },
    };

    /// <summary>
    /// Starts the battle music and clears DuplicateMessage.flagBattle. It also hides the story-skip
    /// button, which SceneInit shows again only for Scene battles.
    /// </summary>
    void Awake()
    {
        //播放战斗音乐
        AudioMain.PlayMusicAudio(Loading.PreloadSceneMusic("Battle"));
        if (m_ButtonStroySkip != null)
        {
            m_ButtonStroySkip.SetActive(false);
        }
        DuplicateMessage.flagBattle = false;
    }

    /// <summary>
    /// One-time screen setup. It reads the star maximum, sets the end button and network hooks by
    /// type, finds the unit objects and loads the background. It then calls Init on every phase
    /// object and finally RestartBattle, which loads both sides and the frames.
    /// </summary>
    void Start()
    {
        Debug.Log("Battle Type: " + m_BattleType);
        LoadingBattle.Hide();
        if (m_BattleType == BattleType.Duplicate || m_BattleType == BattleType.Replay)
        {
            //副本关卡的最大星级(胜利页显示的星数)
            G_FightingScene scene = new G_FightingScene();
            // Passes the stored world ID and scene selection each plus one, together with the
            // current difficulty, and keeps only iMaxStar from the result.
            ScriptInfo.GetFightingScene(DuplicateWorldMap.entryWorldSceneID + 1, DuplicateScenario.sceneSelectID + 1, DuplicateScenario.iDifficultyCur, ref scene);
            m_StarMax = scene.iMaxStar;
        }
        if (m_BattleType != BattleType.Scene)
        {
            bool flag = true;
            // The end-battle button is hidden only on a first, not-yet-passed run of Duplicate,
            // TowerPVE, TeamBossPVE, WorldBossPVE or DragonIslandPVE. Replays, passed stages and
            // every other non-Scene type keep it visible; for example, TowerPVE with
            // m_bScenarioPassed true keeps it shown.
            if (!BtBackToTown.m_bReplay && !m_bScenarioPassed)
            {
                if (m_BattleType == BattleType.Duplicate || m_BattleType == BattleType.TowerPVE || m_BattleType == BattleType.TeamBossPVE || m_BattleType == BattleType.WorldBossPVE || m_BattleType == BattleType.DragonIslandPVE)
                    flag = false;
            }
            if (null != m_goEndBattleButton)
                m_goEndBattleButton.SetActive(flag);

            Debug.Log("======= BattleMain =======");
            HeartTicks.RegisterHeart();
            RegisterNetworkEvent();
        }
        else
        {
            // Scene battles skip the heartbeat and network registration, and hide chat and every
            // non-null object listed in m_HideInScene.
            m_goChat.SetActive(false);
            if (m_HideInScene != null)
                for (int i = 0; i < m_HideInScene.Length; i++)
                    if (null != m_HideInScene[i])
                        m_HideInScene[i].gameObject.SetActive(false);
        }
        // Unloads assets and collects memory left over from the previous screen before the battle
        // atlases start loading.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        //find fight unit
        for (int i = 0; i < (int)CMD_UPG_Hero.ENUM_Hero_Position.Position_maxcount * 2; i++)
            m_goBattleUnit[i] = GameObject.Find("BattleUnit" + (i + 1).ToString());

        // Both total-HP bars start empty; RefreshTotalHpBar then eases them toward the units'
        // total HP rates.
        if (null != m_SelfTotalHpBar)
            m_SelfTotalHpBar.sliderValue = 0.0f;
        if (null != m_EnemyTotalHpBar)
            m_EnemyTotalHpBar.sliderValue = 0.0f;

        if (null != m_spBattleBg)
        {
            // When no background was preset, for example by SetTowerParam, one is chosen by type:
            // Scene 5, PVP and Watch 11, tower, seek and dragon-island types 7, anything else 1.
            if (m_iSceneBg == 0)
            {
                switch (m_BattleType)
                {
                    case BattleType.Scene:
                        m_iSceneBg = 5;
                        break;
                    case BattleType.PVP:
                    case BattleType.Watch:
                        m_iSceneBg = 11;
                        break;
                    case BattleType.TowerPVP:
                    case BattleType.TowerPVE:
                    case BattleType.SeekPVP:
                    case BattleType.DragonIslandPVE:
                        m_iSceneBg = 7;
                        break;
                    default:
                        m_iSceneBg = 1;
                        break;
                }
            }
            // Counts the background as one pending load, so Update waits until the atlas callback
            // calls SetFinishNum for it.
            m_InitState.AddInit(BattleInitState.BG, "BG", 1);
            AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleBg/btmap_" + m_iSceneBg.ToString(), null, (atlas, sp) =>
            {
                m_spBattleBg.atlas = atlas;
                m_spBattleBg.spriteName = "default";
                // Tower battles tint the background by tower ID. An unknown ID logs an error and
                // keeps the default colour, and SetFinishNum still runs, so a missing tint does
                // not hold up initialisation.
                if (BattleType.TowerPVP == m_BattleType || BattleType.TowerPVE == m_BattleType)
                {
                    if (mTowerBGColors.ContainsKey(m_iSceneIndex))
                        m_spBattleBg.color = (Color32)mTowerBGColors[m_iSceneIndex];
                    else
                        Debug.LogError("查找不到该背景颜色， towerID = "+ m_iSceneIndex);
                }
                m_InitState.SetFinishNum(BattleInitState.BG, "BG", 1);
            });

        }
        //初始化战斗流程类
        m_ActionStageStart.Init();
        // Every phase object is initialised once here, before RestartBattle, because RestartBattle
        // calls m_ActionStart.Reset. Update later only resets and progresses these objects.
        m_ActionStageEnd.Init();
        m_ActionStart.Init();
        m_ActionCaster.Init();
        m_ActionSkill.Init();
        m_ActionTarget.Init();
        m_ActionEnd.Init();
         
        // Single-team battles have no side roster, so every side avatar, level, background and
        // cross widget is hidden. InitLeftUnits and InitRightUnits touch these widgets only when
        // m_bMultiplayerBattle is true.
        if (!m_bMultiplayerBattle)
        {
            m_LeftRole1Bg.gameObject.SetActive(false);
            m_LeftRole1LvBg.gameObject.SetActive(false);
            m_LeftRole2Bg.gameObject.SetActive(false);
            m_LeftRole2LvBg.gameObject.SetActive(false);
            m_LeftRole1Sp.gameObject.SetActive(false);
            m_LeftRole2Sp.gameObject.SetActive(false);
            m_LeftRole1SpX.gameObject.SetActive(false);
            m_LeftRole2SpX.gameObject.SetActive(false);
            m_LeftRole1Lvl.gameObject.SetActive(false);
            m_LeftRole2Lvl.gameObject.SetActive(false);                    

            m_RightRole1Bg.gameObject.SetActive(false);
            m_RightRole1LvBg.gameObject.SetActive(false);
            m_RightRole2Bg.gameObject.SetActive(false);
            m_RightRole2LvBg.gameObject.SetActive(false);
            m_RightRole1Sp.gameObject.SetActive(false);
            m_RightRole2Sp.gameObject.SetActive(false);
            m_RightRole1SpX.gameObject.SetActive(false);
            m_RightRole2SpX.gameObject.SetActive(false);
            m_RightRole1Lvl.gameObject.SetActive(false);
            m_RightRole2Lvl.gameObject.SetActive(false);            
        }

        RestartBattle();

        // Plays the new-skill animation after half a second on the button for the 1-based slot in
        // GuidePrompt.battleShowNewSkill. It then sets the value to -1, so the check fails on
        // later starts.
        if (GuidePrompt.battleShowNewSkill >= 0)
        {
            StartCoroutine(m_tPlayerSkills[GuidePrompt.battleShowNewSkill - 1].GetComponent<BattleSkill>().AnimateNewSkill(0.5f));
            GuidePrompt.battleShowNewSkill = -1;
        }
    }

    /// <summary>
    /// Resets HP totals, indices, combo counters and the result flag, then loads both sides and the
    /// frame list. It sets phase NULL with the timer at 0, so Update waits one second before
    /// BattleStart. A non-Scene battle with no frames returns before the phase reset; SceneInit
    /// then ends it, picking the winner from the left side's current HP.
    /// </summary>
    public void RestartBattle()
    {
        BattleUnit.m_fRightTotalHpRate = 0.0f;
        BattleUnit.m_fLeftTotalHpRate = 0.0f;
        BattleUnit.m_iRightTotalHpCurrent = 0;
        BattleUnit.m_iLeftTotalHpCurrent = 0;
        BattleUnit.m_iRightTotalHpMax = 0;
        BattleUnit.m_iLeftTotalHpMax = 0;
        m_bInitResult = false;

        m_BattleDataInitState = 0;
        m_iCurrentFrameIndex = 0;
        m_iCurrentBattleIndex = 0;
        m_iNextBattleFrameSum = 0;
        m_iLeftUnitIndex = 0;
        m_iRightUnitIndex = 0;

        m_iComboCount = 0;
        m_iComboDmgSum = 0;

        if (m_BattleType == BattleType.Scene)
        {
            // Scene battles take both lineups and the frame list from a BattleScript component
            // added at runtime rather than from server data.
            BattleScript battleScript = this.gameObject.AddComponent<BattleScript>();
            battleScript.LoadScript();
            InitSceneUnits(battleScript.m_LeftUnits, battleScript.m_RightUnits);
            InitSceneFightSave(battleScript.m_FightSave);
        }
        else
        {
            // Each side starts with its first team (index 0); later teams come in from the End
            // state.
            InitLeftUnits(0);
            InitRightUnits(0);
            if (BattleMultiplayer.m_FightData.Length == 0)
                return;
        }

        // Prepares playback of frame 0; the timer reset that follows starts the one-second wait in
        // the NULL state.
        ChangeActionState(ActionState.NULL);
        m_ActionStart.Reset(m_iCurrentFrameIndex);

        m_fTimer = 0.0f;
    }

    void OnDestroy()
    {
        // Clears the HP totals recorded for this battle, so the next screen does not read stale
        // values.
        BattleMain.m_TotalHp = 0;
        BattleMain.m_CurHp = 0;
        System.GC.Collect();
    }

    /// <summary>
    /// Loads an effect prefab under parent, names and places it, then loads its atlas and swaps in
    /// a fresh UISpriteAnimationEx at 11 fps that loops from spriteIndex or plays once. If
    /// initState is given, the load is counted as pending under state and goName before the request
    /// and marked finished in the atlas callback, so Update waits for it. func runs last with the
    /// atlas and sprite.
    /// </summary>
    public static void AddSkillEffect(UnityEngine.GameObject parent, string addPath, string atlasPath, string goName, Vector3 localPos, InitState initState = null, BattleInitState state = default(BattleInitState), bool isLoop = true, string spriteIndex = "", AssetBundleLoader.DelegateAtlas func = null)
    {
        if (initState != null)
            initState.AddInit(state, goName, 1);

        AssetBundleLoader.AddChild(parent, addPath, null, (go) =>
        {
            go.name = goName;
            go.transform.localPosition = localPos;

            UISprite sprite = go.GetComponent<UISprite>();
            AssetBundleLoader.LoadAtlas(atlasPath, sprite, (atlas, sp) =>
            {
                // If the sprite was destroyed before the atlas arrived, the callback logs and
                // returns early, skipping the finish count and func.
                if (sp == null)
                {
                    Debug.LogError(parent.transform.parent.name + ",,," + atlas.name + "..gameobject 已销毁");
                    return;
                }
                sp.atlas = atlas;
                sp.MakePixelPerfect();

                UISpriteAnimationEx anim = sp.GetComponent<UISpriteAnimationEx>();

                // Any existing animation component is destroyed and a new one added, so playback
                // always starts fresh at 11 fps with the newly assigned atlas.
                if (anim != null)
                    UnityEngine.Object.Destroy(anim);

                anim = sp.gameObject.AddComponent<UISpriteAnimationEx>();
                anim.mFPS = 11;

                if (isLoop)
                    anim.SetCurSprite(spriteIndex, true, null);
                else
                    anim.AniOnce();

                if (initState != null)
                    initState.SetFinishNum(state, goName, 1);

                if (func != null)
                    func(atlas, sp);

            });
        });
    }

    /// <summary>
    /// Effect for a skill ID: the standard effect prefab with the atlas sk_&lt;skillID&gt;. For
    /// example, skill 12 loads "DynamicPrefabs/SkillEffects/sk_12".
    /// </summary>
    public static void AddSkillEffect(UnityEngine.GameObject parent, int skillID, string goName, Vector3 localPos, InitState initState = null, BattleInitState state = default(BattleInitState), bool isLoop = true, string spriteIndex = "", AssetBundleLoader.DelegateAtlas func = null)
    {
        AddSkillEffect(parent, "DynamicPrefabs/SkillEffects/SkillEffect", "DynamicPrefabs/SkillEffects/sk_" + skillID, goName, localPos, initState, state, isLoop, spriteIndex, func);
    }

    /// <summary>
    /// Effect with the standard prefab and an atlas path chosen by the caller.
    /// </summary>
    public static void AddSkillEffect(UnityEngine.GameObject parent, string atlasPath, string goName, Vector3 localPos, InitState initState = null, BattleInitState state = default(BattleInitState), bool isLoop = true, string spriteIndex = "", AssetBundleLoader.DelegateAtlas func = null)
    {
        AddSkillEffect(parent, "DynamicPrefabs/SkillEffects/SkillEffect", atlasPath, goName, localPos, initState, state, isLoop, spriteIndex, func);
    }

    /// <summary>
    /// Like AddSkillEffect, but for a projectile. It uses the bullet prefab, places it at localPos
    /// as a world position (transform.position), resets its scale to 1, finds the animated sprite
    /// in the child "sp", draws it at depth 10 and loads the atlas of the given skill. Pending-load
    /// counting and func work the same way.
    /// </summary>
    public static void AddSkillBullet(UnityEngine.GameObject parent, int skillID, string goName, Vector3 localPos, InitState initState = null, BattleInitState state = default(BattleInitState), bool isLoop = true, string spriteIndex = "", AssetBundleLoader.DelegateAtlas func = null)
    {
        if (initState != null)
            initState.AddInit(state, goName, 1);

        AssetBundleLoader.AddChild(parent, "DynamicPrefabs/BattleBullet/SkillBullet", null, (go) =>
        {
            go.name = goName;
            go.transform.position = localPos;
            go.transform.localScale = new Vector3(1, 1, 1);

            UISprite sprite = go.transform.FindChild("sp").gameObject.GetComponent<UISprite>();
            AssetBundleLoader.LoadAtlas("DynamicPrefabs/SkillEffects/sk_" + skillID, sprite, (atlas, sp) =>
            {
                if (sp == null)
                {
                    Debug.LogError("gameobject 已销毁");
                    return;
                }
                sp.atlas = atlas;
                sp.depth = 10;
                sp.MakePixelPerfect();

                // The animation is replaced on the child sprite found before the load (sprite),
                // not on the sp passed to the callback.
                UISpriteAnimationEx anim = sprite.GetComponent<UISpriteAnimationEx>();

                if (anim != null)
                    UnityEngine.Object.Destroy(anim);

                anim = sprite.gameObject.AddComponent<UISpriteAnimationEx>();
                anim.mFPS = 11;

                if (isLoop)
                    anim.SetCurSprite(spriteIndex, true, null);
                else
                    anim.AniOnce();

                if (initState != null)
                    initState.SetFinishNum(state, goName, 1);

                if (func != null)
                    func(atlas, sp);

            });
        });
    }

    void RegisterNetworkEvent()
    {

    }

    public override void HandleNetMsg(CMD_Net_Mes netData)
    {

    }

    #region 状态栏
    /// <summary>
    /// Moves each bar halfway to its target rate every frame. For example, from 0 toward 0.8 the
    /// bar goes 0.4, 0.6, 0.7, 0.75 and so on. It is skipped while the phase is NULL.
    /// </summary>
    void RefreshTotalHpBar()
    {
        if (m_ActionState == ActionState.NULL)
            return;

        if (null != m_SelfTotalHpBar)
            m_SelfTotalHpBar.sliderValue += (BattleUnit.m_fLeftTotalHpRate - m_SelfTotalHpBar.sliderValue) / 2.0f;

        if (null != m_EnemyTotalHpBar)
            m_EnemyTotalHpBar.sliderValue += (BattleUnit.m_fRightTotalHpRate - m_EnemyTotalHpBar.sliderValue) / 2.0f;
    }

    /// <summary>
    /// Runs once, on the first Update after every pending load has finished. With an empty frame
    /// list nothing can play: the winner is set from the left side's current HP (0 gives 1,
    /// anything else 2), and UserEndBattle ends the battle at once. Otherwise, Scene battles show
    /// and wire the story-skip button.
    /// </summary>
    void SceneInit()
    {
        if (bSceneInit)
            return;
        bSceneInit = true;
        if (BattleMultiplayer.m_FightData.Length == 0)
        {
            if (BattleUnit.m_iLeftTotalHpCurrent == 0)
                BattleMain.m_iFinalWinner = 1;
            else
                BattleMain.m_iFinalWinner = 2;
            UserEndBattle();
            return;
        }
        if (m_BattleType == BattleType.Scene)
        {
            if (m_ButtonStroySkip != null)
            {
                m_ButtonStroySkip.SetActive(true);
                // The click is bound by method name, so the string must stay equal to the
                // ButtonStroySkip method's name.
                GlobalMethod.RegistObjectMessage(m_ButtonStroySkip, this.gameObject, "ButtonStroySkip", UIButtonMessage.Trigger.OnClick, true);
            }
        }
    }
    #endregion //状态栏

    /// <summary>
    /// Each frame it waits for all pending loads, runs SceneInit once, advances the timer and eases
    /// the HP bars. It then drives the current phase: each branch either calls Progress or, when
    /// the phase is done, changes state and resets the next phase object.
    /// </summary>
    void Update()
    {
        if (m_InitState.IsInitFinish() == false)
            return;
        SceneInit();
        m_fTimer += Time.deltaTime;

        //刷新战力
        RefreshTotalHpBar();

        switch (m_ActionState)
        {
            case ActionState.NULL:
                {
                    // One-second pause before the stage opening; the timer only runs once loading
                    // is done, so the pause starts after initialisation.
                    if (m_fTimer > 1.0f)
                    {
                        ChangeActionState(ActionState.BattleStart);
                        m_ActionStageStart.Reset();
                    }
                }
                break;
            case ActionState.BattleStart:
                {
                    if (m_ActionStageStart.IsProgressEnd())
                    {
                        ChangeActionState(ActionState.Start);
                        m_ActionStart.Reset(m_iCurrentFrameIndex);
                    }
                    else
                    {
                        m_ActionStageStart.Progress();
                    }
                }
                break;
            case ActionState.Start:
                {
                    if (m_ActionStart.IsProgressEnd())
                    {
                        //determine caster
                        m_goCaster = BattleMain.m_goBattleUnit[(int)BattleMultiplayer.m_FightData[m_iCurrentFrameIndex].cbAttackUser % ((int)CMD_UPG_Hero.ENUM_Hero_Position.Position_maxcount * 2)];
                        // The attacker value modulo the total unit count picks the unit. Values
                        // below the count animate the unit's body sprite, and values at or above
                        // it animate the same unit's pet sprite. With N = Position_maxcount,
                        // attacker 2N+1 selects unit 1 and its "spPet/sp" sprite.
                        if (BattleMultiplayer.m_FightData[m_iCurrentFrameIndex].cbAttackUser < ((int)CMD_UPG_Hero.ENUM_Hero_Position.Position_maxcount * 2))
                            m_goCasterSprite = m_goCaster.transform.FindChild("SpObj/sp").gameObject;
                        else
                            m_goCasterSprite = m_goCaster.transform.FindChild("spPet/sp").gameObject;

                        // The first frame, and any frame whose attacker differs from the previous
                        // one, plays the Caster phase. Consecutive actions by the same attacker go
                        // straight to Skill.
                        if (m_iCurrentFrameIndex != 0)
                        {
                            if (BattleMultiplayer.m_FightData[m_iCurrentFrameIndex - 1].cbAttackUser != BattleMultiplayer.m_FightData[m_iCurrentFrameIndex].cbAttackUser)
                            {
                                ChangeActionState(ActionState.Caster);
                                m_ActionCaster.Reset(m_iCurrentFrameIndex, ref m_goCaster, ref m_goCasterSprite);
                            }
                            else
                            {
                                ChangeActionState(ActionState.Skill);
                                m_ActionSkill.Reset(m_iCurrentFrameIndex, ref m_goCaster, ref m_goCasterSprite);
                                // Called right after the Skill reset, so the player's skill button
                                // reacts when the skill starts.
                                PlayerSkillCast();
                            }
                        }
                        else
                        {
                            ChangeActionState(ActionState.Caster);
                            m_ActionCaster.Reset(m_iCurrentFrameIndex, ref m_goCaster, ref m_goCasterSprite);
                        }
                    }
                    else
                    {
                        m_ActionStart.Progress();
                    }
                }
                break;
            case ActionState.Caster:
                {
                    if (m_ActionCaster.IsProgressEnd())
                    {
                        ChangeActionState(ActionState.Skill);
                        m_ActionSkill.Reset(m_iCurrentFrameIndex, ref m_goCaster, ref m_goCasterSprite);
                        PlayerSkillCast();
                    }
                    else
                    {
                        m_ActionCaster.Progress();
                    }
                }
                break;
            case ActionState.Skill:
                {
                    if (m_ActionSkill.IsProgressEnd())
                    {
                        ChangeActionState(ActionState.Target);
                        m_ActionTarget.Reset();
                    }
                    else
                    {
                        m_ActionSkill.Progress();
                    }
                }
                break;
            case ActionState.Target:
                {
                    if (m_ActionTarget.IsProgressEnd())
                    {
                        ChangeActionState(ActionState.End);
                        m_ActionEnd.Reset();
                    }
                    else
                    {
                        m_ActionTarget.Progress();
                    }
                }
                break;
            case ActionState.End:
                {
                    if (m_ActionEnd.IsProgressEnd())
                    {
                        // Three outcomes when a frame finishes. On the last frame overall the
                        // battle moves to BattleEnd. On the last frame of a sub-battle it moves to
                        // the next frame, replays the stage opening and swaps a team. Otherwise it
                        // simply moves on to the next frame.
                        if (m_iCurrentFrameIndex == m_iBattleTotalFrames - 1)
                        {
                            ChangeActionState(ActionState.BattleEnd);
                        }
                        else if (m_iCurrentFrameIndex == m_iNextBattleFrameSum - 1)
                        {
                            m_iCurrentFrameIndex++;
                            m_iCurrentBattleIndex++;
                            ChangeActionState(ActionState.BattleStart);
                            m_ActionStageStart.Reset();
                            if(m_iCurrentBattleIndex > 0)
                            {
                                string szWiner = string.Empty;      //多人中，上一次战斗胜利方的名字
                                string szLoser = string.Empty;      //多人中，上一次战斗失败方的名字
                                string szNew = string.Empty;        //新的出战玩家
                                // The winner of the sub-battle that just ended decides which side
                                // is replaced. With 2, the player-name side wins, so the right
                                // units are cleared and the next right team loads. With 1, the
                                // left team is replaced the same way. Any other value only logs an
                                // error, and the message is shown with empty names.
                                switch (BattleMultiplayer.m_iWinners[m_iCurrentBattleIndex - 1])
                                {
                                    case 2:
                                        szWiner = m_lbPlayerName.text;
                                        szLoser = m_lbEnemyName.text;
                                        for (int i = m_goBattleUnit.Length / 2; i < m_goBattleUnit.Length; i++)
                                            m_goBattleUnit[i].GetComponent<BattleUnit>().ClearAtlas();
                                        // The losing half's atlases are cleared and unused assets
                                        // collected before the next team's atlases load.
                                        Resources.UnloadUnusedAssets();
                                        System.GC.Collect();
                                        InitRightUnits(++m_iRightUnitIndex);
                                        szNew = m_lbEnemyName.text;
                                        break;
                                    case 1:
                                        szWiner = m_lbEnemyName.text;
                                        szLoser = m_lbPlayerName.text;
                                        for (int i = 0; i < m_goBattleUnit.Length / 2; i++)
                                            m_goBattleUnit[i].GetComponent<BattleUnit>().ClearAtlas();
                                        Resources.UnloadUnusedAssets();
                                        System.GC.Collect();
                                        InitLeftUnits(++m_iLeftUnitIndex);
                                        szNew = m_lbPlayerName.text;
                                        break;
                                    default:
                                        Debug.LogError("NULL WINER:" + BattleMultiplayer.m_iWinners[m_iCurrentBattleIndex - 1]);
                                        break;
                                }
                                Debug.Log(szWiner + "击败了" + szLoser + ", " + szNew + "上阵!");
                                // Shows the team-swap message near the centre, and the delayed
                                // Destroy removes it after 1.5 seconds.
                                AssetBundleLoader.AddChild(GameObject.Find("AnchorCenter/PanelUI"), "DynamicPrefabs/SkillText/sktxt_sys", null, (go) =>
                                {
                                    GameObject skillText = go;

                                    skillText.name = "ExchangeInfo";
                                    skillText.GetComponent<UILabel>().text = szWiner + "击败了" + szLoser + ", " + szNew + "上阵!";
                                    skillText.transform.localPosition = new Vector3(0, -40, -2);
                                    skillText.transform.localScale = new Vector3(30, 30, 1);
                                    Destroy(skillText, 1.5f);
                                });
                            }
                        }
                        else
                        {
                            m_iCurrentFrameIndex++;
                            ChangeActionState(ActionState.Start);
                            m_ActionStart.Reset(m_iCurrentFrameIndex);
                        }
                    }
                    else
                    {
                        m_ActionEnd.Progress();
                    }
                }
                break;
            case ActionState.BattleEnd:
                {
                    ActionBattleEnd();
                }
                break;
        }
    }

    void PlayerSkillCast()
    {
        // Reacts only when the raw attacker value equals the player master's slot. The frame's
        // action is compared with the three equipped skill IDs and the first matching button
        // casts. Locked slots hold 0, and IDs are only set once their icon atlas has loaded.
        if (BattleMultiplayer.m_FightData[m_iCurrentFrameIndex].cbAttackUser == m_iPlayerMasterPosition)
        {
            for (int i = 0; i < 3; i++)
            {
                if (BattleMultiplayer.m_FightData[m_iCurrentFrameIndex].cbAction == m_iPlayerSkills[i])
                {
                    m_tPlayerSkills[i].GetComponent<BattleSkill>().CastOnce();
                    break;
                }
            }
        }
    }

    void ChangeActionState(ActionState act)
    {
        // Every transition restarts the phase timer, which the NULL and BattleEnd states use for
        // their one-second waits.
        m_fTimer = 0.0f;
        m_ActionState = act;
    }

    //战斗结束
    void ActionBattleEndStart()
    {
        // Opens the result window, but only when the frame index is on the last frame; otherwise
        // it logs an error and returns. ButtonStroySkip and UserEndBattle set the index to the
        // last frame before ending for this reason. World boss battles and single-team clan boss
        // battles use their own windows with their reward records; every other type goes through
        // ShowWndBattleResult.
        Debug.Log("ActionBattleEndStart");
        if (m_iBattleTotalFrames - 1 != m_iCurrentFrameIndex)
        {
            Debug.LogError("Battle End Error");
            return;
        }
        string path = "DynamicPrefabs/WndBattleResult";
        string pathBoss = "DynamicPrefabs/WorldBoss/WndBossBattleResult";
        string pathClanBoss = "DynamicPrefabs/WndClanBossResult";
        if (m_BattleType == BattleType.WorldBossPVE)
        {
            AssetBundleLoader.AddChild(GameObject.Find("AnchorCenter/PanelUI"), pathBoss, null, (go) =>
            {
                go.GetComponent<WndBossBattleResult>().InterfaceInit(m_WorldBossReward);
            });
        }
        else if (m_BattleType == BattleType.TeamBossPVE && !m_bMultiplayerBattle)
        {
            AssetBundleLoader.AddChild(GameObject.Find("AnchorCenter/PanelUI"), pathClanBoss, null, (go) =>
            {
                go.GetComponent<WndClanBossResult>().InterfaceInit(m_FTBossReward);
            });
        }
        else
        {
            AssetBundleLoader.AddChild(GameObject.Find("AnchorCenter/PanelUI"), path, null, (go) =>
            {
                ShowWndBattleResult(go);
            });
        }
    }

    void ShowWndBattleResult(GameObject go)
    {
        // Centres the window at depth -10 and picks the variant by final winner and battle type; a
        // null or draw result shows nothing.
        GameObject wndBattle = go;
        wndBattle.transform.localScale = Vector3.one;
        wndBattle.transform.localPosition = new Vector3(0, 0, -10);
        Debug.Log("winer : " + m_iFinalWinner);
        switch (m_iFinalWinner)
        {
            case (int)BattleUnit.WINER.WINER_NULL:
                {
                }
                break;
            case (int)BattleUnit.WINER.WINER_DRAW:
                {
                }
                break;
            // On a left win, dungeon-like types use MobWin with m_StarMax for Duplicate and Replay
            // and 6 for the others. TowerPVE uses TowerWin with 6, and PvP-like types use PvpWin.
            // Unlisted types such as Scene or WorldBossPVE only log an error, but the win sound
            // still plays.
            case (int)BattleUnit.WINER.WINER_LEFT:
                {
                    Debug.Log("WINER_LEFT");
                    int starMax = 6;
                    if (m_BattleType == BattleType.Duplicate || m_BattleType == BattleType.Replay)
                        starMax = m_StarMax;

                    switch (m_BattleType)
                    {
                        case BattleType.Duplicate:
                        case BattleType.Event://主线的挑Boss战
                        case BattleType.Replay://副本的剧情回顾
                        case BattleType.TeamPVE:
                        case BattleType.TeamBossPVE:
                        case BattleType.DragonIslandPVE:
                            go.GetComponent<WndBattleResultNew>().SetWnd(WndBattleResultNew.EWndType.MobWin);
                            go.GetComponentInChildren<WndBrMobWin>().SetData(m_FightReward,starMax);
                            break;
                        case BattleType.TowerPVE:
                            go.GetComponent<WndBattleResultNew>().SetWnd(WndBattleResultNew.EWndType.TowerWin);
                            go.GetComponentInChildren<WndBrMobWin>().SetData(m_FightReward,6);
                            break;
                        case BattleType.PVP:
                        case BattleType.Watch:
                        case BattleType.TowerPVP:
                        case BattleType.SeekPVP:
                            go.GetComponent<WndBattleResultNew>().SetWnd(WndBattleResultNew.EWndType.PvpWin);
                            go.GetComponentInChildren<WndBrPvpWin>().SetData(m_FightPvpReward);
                            break;
                        default:
                            Debug.LogError("m_BattleType: " + m_BattleType);
                            break;
                    }
                    AudioMain.PlaySoundAudio(AudioMain.AUDIO_NAME_BATTLE_WIN, AudioMain.STYLE.New);
                }
                break;
            // On a right win, every PvE type including TowerPVE uses MobLose, and PvP types use
            // PvpLose. Unlisted types log an error and the lose sound still plays.
            case (int)BattleUnit.WINER.WINER_RIGHT:
                {
                    Debug.Log("WINER_RIGHT");
                    switch (m_BattleType)
                    {
                        case BattleType.Duplicate:
                        case BattleType.Event:
                        case BattleType.Replay:
                        case BattleType.TeamPVE:
                        case BattleType.TowerPVE:
                        case BattleType.TeamBossPVE:
                        case BattleType.DragonIslandPVE:
                            go.GetComponent<WndBattleResultNew>().SetWnd(WndBattleResultNew.EWndType.MobLose);
                            go.GetComponentInChildren<WndBrMobLose>().SetData(m_FightReward);
                            break;
                        case BattleType.PVP:
                        case BattleType.Watch:
                        case BattleType.TowerPVP:
                        case BattleType.SeekPVP:
                            go.GetComponent<WndBattleResultNew>().SetWnd(WndBattleResultNew.EWndType.PvpLose);
                            go.GetComponentInChildren<WndBrPvpLose>().SetData(m_FightPvpReward);
                            break;
                        default:
                            Debug.LogError("m_BattleType: " + m_BattleType);
                            break;
                    }

                    AudioMain.PlaySoundAudio(AudioMain.AUDIO_NAME_BATTLE_LOSE, AudioMain.STYLE.New);
                }
                break;
            default:
                break;
        }
    }

    void ActionBattleEnd()
    {
        // Fires once, a little over one second after entering BattleEnd. Non-Scene battles open
        // the result window. Scene battles open the opening dialog unless the story was skipped.
        if (!m_bInitResult && (m_fTimer > 1.0f))
        {
            m_bInitResult = true;
            if (m_BattleType != BattleType.Scene)
                ActionBattleEndStart();
            else if (!isStroySkip)
                InitEndBattleDialog();
        }
    }

    void ButtonStroySkip()
    {
        // Click handler wired by name in SceneInit. It jumps to the final frame and BattleEnd so
        // ActionBattleEnd fires, and sets isStroySkip to suppress the dialog. It then removes the
        // current popup and its queue and opens the lord creation panel.
        Debug.LogError("开场动画跳过，弹出创角界面 ==========================");
        m_ButtonStroySkip.SetActive(false);
        isStroySkip = true;
        m_iCurrentFrameIndex = m_iBattleTotalFrames - 1;
        ChangeActionState(ActionState.BattleEnd);

        if (PopupWnd.Instance != null)
            Destroy(PopupWnd.Instance.gameObject);
        PopupWnd.ClearQueue();
        CreateLordsPanel.Create();

    }

    void InitEndBattleDialog()
    {
        // Reached only from ActionBattleEnd for Scene battles whose story was not skipped; it
        // hides the skip button before the dialog starts.
        m_ButtonStroySkip.SetActive(false);
        GuideStory.OpeningDialog(2);//开场动画的领主对话
        Debug.LogError("开场动画引导 2 ==========================");
    }

    public void UserEndBattle()
    {
		// Ends the battle outside normal playback. The first call jumps to the last frame, enters
		// BattleEnd and opens the result at once, setting m_bInitResult so ActionBattleEnd does
		// not repeat it. Later calls do nothing except in Scene battles, where they load the town.
		Debug.Log("m_bInitResult" + m_bInitResult);
        if (!m_bInitResult)
        {
            m_bInitResult = true;
            m_iCurrentFrameIndex = m_iBattleTotalFrames - 1;
            ChangeActionState(ActionState.BattleEnd);
            ActionBattleEndStart();
        }
        else if (m_BattleType == BattleType.Scene)
        {
            Loading.LoadLevel("Town");  // 开场战斗已打完(开场对话之后): 新领主进城
        }
    }

    //不同战斗形式所需数据初始化
    #region PVE PVP初始化数据

    //Atcion Data
    public static void SetFightData(CMD_Net_Mes NetData)
    {
        // Decodes a single-team fight message. A CMD_G_FightingInfo header is marshalled from the
        // first SizeOf bytes, and the frame records follow, decompressed with CLZF2 when
        // bCompression is nonzero. The frame count is iLen divided by the record size: with
        // made-up sizes, iLen 640 and 32-byte records give 20 frames, and integer division drops
        // any remainder.
        m_bMultiplayerBattle = false;
        Debug.Log("SetFightData");
        int headByteLength = System.Runtime.InteropServices.Marshal.SizeOf(typeof(CMD_G_FightingInfo));
        int dataStructLength = System.Runtime.InteropServices.Marshal.SizeOf(typeof(CMD_G_FightingSave));

        // The header bytes are copied to unmanaged memory so PtrToStructure can read them in the
        // struct's layout; the memory is freed straight after.
        IntPtr pFightingInfo = Marshal.AllocHGlobal(headByteLength);
        Marshal.Copy(NetData.byteData, 0, pFightingInfo, headByteLength);
        CMD_G_FightingInfo c_gFightingInfo = (CMD_G_FightingInfo)Marshal.PtrToStructure(pFightingInfo, typeof(CMD_G_FightingInfo));
        Marshal.FreeHGlobal(pFightingInfo);

        // Everything after the header is the frame payload, compressed or not.
        byte[] tBuffer = new byte[NetData.byteData.Length - headByteLength];
        Array.Copy(NetData.byteData, headByteLength, tBuffer, 0, NetData.byteData.Length - headByteLength);

        if (c_gFightingInfo.bCompression != 0)
            tBuffer = CLZF2.DllDecompress(tBuffer);

        BattleMultiplayer.m_iLengths = new int[1];
        BattleMultiplayer.m_iWinners = new int[1];

        BattleMultiplayer.m_iWinners[0] = (int)c_gFightingInfo.iWiner;
        BattleMultiplayer.m_iLengths[0] = (int)c_gFightingInfo.iLen / dataStructLength;

        // Scans the winners from last to first and keeps the first decisive result, left or right.
        // If there are only draws or nulls, m_iFinalWinner keeps its previous value.
        for (int i = BattleMultiplayer.m_iWinners.Length - 1; i >= 0; i--)
        {
            if (BattleMultiplayer.m_iWinners[i] == (int)BattleUnit.WINER.WINER_LEFT || BattleMultiplayer.m_iWinners[i] == (int)BattleUnit.WINER.WINER_RIGHT)
            {
                m_iFinalWinner = BattleMultiplayer.m_iWinners[i];
                break;
            }
        }

        m_iBattleTotalFrames = BattleMultiplayer.m_iLengths[0];
        BattleMultiplayer.m_FightData = StructTool.StructsFromBytes<CMD_G_FightingSave>(tBuffer, 0);
        DuplicateMessage.lastBattleResult = m_iFinalWinner;//大章副本战斗胜利结果记录，用于五星奖励计算
    }

    //Enemy
    public static void SetPvpEnemyData(CMD_Net_Mes NetData)
    {
        // Stores the PvP opponent as the only right-side team (index 0).
        Debug.Log("SetPvpEnemyData");
        BattleMultiplayer.m_RightUnitsData = new CMD_G_MasterInfo[1];
        BattleMultiplayer.m_RightUnitsData[0] = Converter.Bytes2Struct<CMD_G_MasterInfo>(NetData.byteData);

    }

    void InitRightUnits(int iIndex)
    {
        // Loads right team iIndex. A replacement team first has its sprites pushed one screen
        // width past the right edge. Right HP totals are reset, the enemy name, level and avatar
        // are filled, the side roster is updated in multi-team mode, and finally the units load
        // through UnitsInit.
        if (iIndex != 0)
        {//贴到右边背景墙外
            for (int i = 0; i < (int)CMD_UPG_Hero.ENUM_Hero_Position.Position_maxcount; i++)
            {
                m_goBattleUnit[(int)CMD_UPG_Hero.ENUM_Hero_Position.Position_maxcount + i].transform.FindChild("SpObj").localPosition = new Vector3(Screen.width, 0, 0);
            }
        }

        BattleUnit.m_iRightTotalHpMax = 0;
        BattleUnit.m_iRightTotalHpCurrent = 0;

        CMD_G_MasterInfo mi = BattleMultiplayer.m_RightUnitsData[iIndex];

        #region 左上角头像
        // A nonzero occupation means a player master, so name, level and avatar come from the team
        // record. Monster teams take them from m_BattleHeadInfo[1] in SeekPVP, or otherwise from
        // the top-name, top-level and top-avatar arrays at this index.
        if (mi.iOccupation != 0)
        {
            if (null != m_EnemyLevel)
                m_EnemyLevel.SetValueEffect(mi.iGrade, ArtDigits.EAlign.Middle, ArtDigits.EEffect.None);

            if (null != m_lbEnemyName)
                m_lbEnemyName.text = Converter.RealTrim(ref mi.cNickName);

            if (null != m_EnemyAvatar)
            {
                AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + mi.iOccupation.ToString(), null, (atlas, sp) =>
                {
                    m_EnemyAvatar.atlas = atlas;
                });
            }
        }
        else
        {
            BattleMain.BattleHeadInfo headInfo = new BattleHeadInfo();
            if (m_BattleType == BattleType.SeekPVP)
            {
                headInfo = m_BattleHeadInfo[1];
            }
            else
            {
                headInfo.sName = BattleMultiplayer.m_RightUnitTopNames[iIndex];
                headInfo.iLevel = BattleMultiplayer.m_RightUnitTopLevels[iIndex];
                headInfo.iOccupation = BattleMultiplayer.m_RightUnitTopAvatars[iIndex];
            }

            if (null != m_EnemyLevel)
            {
                // Event battles show the player's own grade as the enemy level, and World Boss
                // battles show the boss grade. Both also overwrite m_RightUnitTopLevels[0].
                if (m_BattleType == BattleType.Event)
                {
                    CMD_G_MasterData MyInfo = TownMain.GetMasterInfo();
                    BattleMultiplayer.m_RightUnitTopLevels[0] = MyInfo.iGrade;
                    headInfo.iLevel = BattleMultiplayer.m_RightUnitTopLevels[0];
                }
                else if (m_BattleType == BattleType.WorldBossPVE)
                {
                    BattleMultiplayer.m_RightUnitTopLevels[0] = ((WorldBossData)PlayerData.GlobalData[(int)PlayerData.EGlobalData.eWorldBoss]).bossGrade;
                    headInfo.iLevel = BattleMultiplayer.m_RightUnitTopLevels[0];
                }

                m_EnemyLevel.SetValueEffect(headInfo.iLevel, ArtDigits.EAlign.Middle, ArtDigits.EEffect.None);
            }

            if (null != m_lbEnemyName)
                m_lbEnemyName.text = headInfo.sName;

            if (null != m_EnemyAvatar)
            {
                AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + headInfo.iOccupation, null,
                (atlas, sp) =>
                {
                    m_EnemyAvatar.atlas = atlas;
                });
            }
        }
        #endregion //左上角头像

        #region 右上角多人模式头像
        // The side roster shows the two other teams: upcoming teams in white, teams already beaten
        // in grey with the cross shown. At index 0 the slots show teams 1 and 2. At index 1 they
        // show team 2, then team 0 greyed. At index 2 they show teams 0 and 1, both greyed. A zero
        // avatar clears its slot.
        if (m_bMultiplayerBattle)
        {
            switch (iIndex)
            {
                case 0:
                    {
                        if (BattleMultiplayer.m_RightUnitTopAvatars[1] != 0)
                        {
                            AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + BattleMultiplayer.m_RightUnitTopAvatars[1], null, (atlas, sp) =>
                            {
                                m_RightRole1Sp.atlas = atlas;
                                m_RightRole1Lvl.SetValueEffect(BattleMultiplayer.m_RightUnitTopLevels[1], ArtDigits.EAlign.Middle, ArtDigits.EEffect.None);
                                m_RightRole1Sp.color = Color.white;
                                m_RightRole1SpX.gameObject.SetActive(false);
                            });
                        }
                        else
                        {
                            m_RightRole1Sp.atlas = null;
                            m_RightRole1Lvl.ClearDigits();
                            m_RightRole1Sp.color = Color.white;
                            m_RightRole1SpX.gameObject.SetActive(false);
                        }

                        if (BattleMultiplayer.m_RightUnitTopAvatars[2] != 0)
                        {
                            AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + BattleMultiplayer.m_RightUnitTopAvatars[2], null, (atlas, sp) =>
                            {
                                m_RightRole2Sp.atlas = atlas;
                                m_RightRole2Lvl.SetValueEffect(BattleMultiplayer.m_RightUnitTopLevels[2], ArtDigits.EAlign.Middle, ArtDigits.EEffect.None);
                                m_RightRole2Sp.color = Color.white;
                                m_RightRole2SpX.gameObject.SetActive(false);
                            });
                        }
                        else
                        {
                            m_RightRole2Sp.atlas = null;
                            m_RightRole2Lvl.ClearDigits();
                            m_RightRole2Sp.color = Color.white;
                            m_RightRole2SpX.gameObject.SetActive(false);
                        }
                    }
                    break;
                case 1:
                    {
                        if (BattleMultiplayer.m_RightUnitTopAvatars[2] != 0)
                        {
                            AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + BattleMultiplayer.m_RightUnitTopAvatars[2], null, (atlas, sp) =>
                            {
                                m_RightRole1Sp.atlas = atlas;
                                m_RightRole1Lvl.SetValueEffect(BattleMultiplayer.m_RightUnitTopLevels[2], ArtDigits.EAlign.Middle, ArtDigits.EEffect.None);
                                m_RightRole1Sp.color = Color.white;
                                m_RightRole1SpX.gameObject.SetActive(false);
                            });
                        }
                        else
                        {
                            m_RightRole1Sp.atlas = null;
                            m_RightRole1Lvl.ClearDigits();
                            m_RightRole1Sp.color = Color.white;
                            m_RightRole1SpX.gameObject.SetActive(false);
                        }

                        if (BattleMultiplayer.m_RightUnitTopAvatars[0] != 0)
                        {
                            AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + BattleMultiplayer.m_RightUnitTopAvatars[0], null, (atlas, sp) =>
                            {
                                m_RightRole2Sp.atlas = atlas;
                                m_RightRole2Lvl.SetValueEffect(BattleMultiplayer.m_RightUnitTopLevels[0], ArtDigits.EAlign.Middle, ArtDigits.EEffect.None);
                                m_RightRole2Sp.color = Color.grey;
                                m_RightRole2SpX.gameObject.SetActive(true);
                            });
                        }
                        else
                        {
                            m_RightRole2Sp.atlas = null;
                            m_RightRole2Lvl.ClearDigits();
                            m_RightRole2Sp.color = Color.white;
                            m_RightRole2SpX.gameObject.SetActive(false);
                        }
                    }
                    break;
                case 2:
                    {
                        if (BattleMultiplayer.m_RightUnitTopAvatars[0] != 0)
                        {
                            AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + BattleMultiplayer.m_RightUnitTopAvatars[0], null, (atlas, sp) =>
                            {
                                m_RightRole1Sp.atlas = atlas;
                                m_RightRole1Lvl.SetValueEffect(BattleMultiplayer.m_RightUnitTopLevels[0], ArtDigits.EAlign.Middle, ArtDigits.EEffect.None);
                                m_RightRole1Sp.color = Color.grey;
                                m_RightRole1SpX.gameObject.SetActive(true);
                            });
                        }
                        else
                        {
                            m_RightRole1Sp.atlas = null;
                            m_RightRole1Lvl.ClearDigits();
                            m_RightRole1Sp.color = Color.white;
                            m_RightRole1SpX.gameObject.SetActive(false);
                        }

                        if (BattleMultiplayer.m_RightUnitTopAvatars[1] != 0)
                        {
                            AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + BattleMultiplayer.m_RightUnitTopAvatars[1], null, (atlas, sp) =>
                            {
                                m_RightRole2Sp.atlas = atlas;
                                m_RightRole2Lvl.SetValueEffect(BattleMultiplayer.m_RightUnitTopLevels[1], ArtDigits.EAlign.Middle, ArtDigits.EEffect.None);
                                m_RightRole2Sp.color = Color.grey;
                                m_RightRole2SpX.gameObject.SetActive(true);
                            });
                        }
                        else
                        {
                            m_RightRole2Sp.atlas = null;
                            m_RightRole2Lvl.ClearDigits();
                            m_RightRole2Sp.color = Color.white;
                            m_RightRole2SpX.gameObject.SetActive(false);
                        }
                    }
                    break;
                default:
                    Debug.LogError("index err:" + iIndex);
                    break;
            }
        }
        #endregion //右上角多人模式头像

        //units
        UnitsInit(mi, BattleInitState.RightData);
    }

    //SceneMonseter
    public static void SetMonsterData(CMD_Net_Mes NetData)
    {
        // Builds the right-side record from monster data with occupation 0, so InitRightUnits
        // reads the name, level and avatar from the top arrays. Those are taken from the
        // highest-grade monster, and the strict comparison keeps the first of equal grades: grades
        // 3, 5, 5 select the second monster. If no monster has a grade above 0, the arrays keep 0
        // and null.
        Debug.Log("SetMonsterData");
        CMD_G_MonsterInfo mi = new CMD_G_MonsterInfo();
        mi = StructTool.StructFromBytes<CMD_G_MonsterInfo>(NetData.byteData);

        BattleMultiplayer.m_RightUnitsData = new CMD_G_MasterInfo[1];
        BattleMultiplayer.m_RightUnitsData[0].iOccupation = 0;
        BattleMultiplayer.m_RightUnitsData[0].iArmyID = mi.iMonsterID;
        BattleMultiplayer.m_RightUnitsData[0].iHpMax = mi.iMaxHP;
        BattleMultiplayer.m_RightUnitsData[0].iMpMax = mi.iMaxMP;
        // Five empty equip entries, which UnitsInit reads per slot when it calls SetHeraldryData.
        BattleMultiplayer.m_RightUnitsData[0].iSkillEquip = new EnuipSkillInfo[5];

        BattleMultiplayer.m_RightUnitTopAvatars = new int[1];
        BattleMultiplayer.m_RightUnitTopLevels = new int[1];
        BattleMultiplayer.m_RightUnitTopNames = new string[1];

        int temp = 0;
        G_MonsterBaseInfo mbi = new G_MonsterBaseInfo();
        for (int i = 0; i < (int)CMD_UPG_Hero.ENUM_Hero_Position.Position_maxcount; i++)
        {
            if (BattleMultiplayer.m_RightUnitsData[0].iArmyID[i] != 0)
            {
                ScriptInfo.GetMonsterBaseInfoData(BattleMultiplayer.m_RightUnitsData[0].iArmyID[i], ref mbi);
                if (mbi.iGrade > temp)
                {
                    temp = mbi.iGrade;
                    BattleMultiplayer.m_RightUnitTopLevels[0] = mbi.iGrade;
                    BattleMultiplayer.m_RightUnitTopAvatars[0] = mbi.iType;
                    BattleMultiplayer.m_RightUnitTopNames[0] = Converter.RealTrim(ref mbi.cName);
                }
            }
        }
    }

    //Main
    public static void SetMasterData(CMD_Net_Mes NetData)
    {
        // Stores the player's data as the only left-side team (index 0).
        Debug.Log("SetMasterData");
        BattleMultiplayer.m_LeftUnitsData = new CMD_G_MasterInfo[1];
        BattleMultiplayer.m_LeftUnitsData[0] = Converter.Bytes2Struct<CMD_G_MasterInfo>(NetData.byteData);
    }

    void InitSceneUnits(CMD_G_MonsterInfo leftMi, CMD_G_MonsterInfo rightMi)
    {

        // Scene battles build both lineups from script monster data and load each nonzero army
        // slot. Left units use the master atlas path and class status keyed by army ID; right
        // units use monster base info. Each load is counted under SceneData so Update waits for
        // them all.
        BattleMultiplayer.m_LeftUnitsData = new CMD_G_MasterInfo[1];
        BattleMultiplayer.m_RightUnitsData = new CMD_G_MasterInfo[1];

        BattleMultiplayer.m_RightUnitTopAvatars = new int[1];
        BattleMultiplayer.m_RightUnitTopLevels = new int[1];
        BattleMultiplayer.m_RightUnitTopNames = new string[1];

        BattleMultiplayer.m_LeftUnitsData[0].iArmyID = leftMi.iMonsterID;
        BattleMultiplayer.m_LeftUnitsData[0].iHpMax = leftMi.iMaxHP;
        BattleMultiplayer.m_LeftUnitsData[0].iMpMax = leftMi.iMaxMP;

        BattleMultiplayer.m_RightUnitsData[0].iArmyID = rightMi.iMonsterID;
        BattleMultiplayer.m_RightUnitsData[0].iHpMax = rightMi.iMaxHP;
        BattleMultiplayer.m_RightUnitsData[0].iMpMax = rightMi.iMaxMP;
        BattleMultiplayer.m_RightUnitsData[0].iSkillEquip = new EnuipSkillInfo[5];

        #region left
        for (int i = 0; i < (int)CMD_UPG_Hero.ENUM_Hero_Position.Position_maxcount; i++)
        {
            if (BattleMultiplayer.m_LeftUnitsData[0].iArmyID[i] != 0)
            {
                // index and goAlly are copied each iteration, so the later callback sees this slot
                // rather than the loop's final value.
                int index = i;
                GameObject goAlly = m_goBattleUnit[index];

                m_InitState.AddInit(BattleInitState.SceneData, "Left", 1);
                goAlly.GetComponent<BattleUnit>().LoadAtlas("DynamicPrefabs/BattleUnit/Masters/" + BattleMultiplayer.m_LeftUnitsData[0].iArmyID[index] + "/ma" + BattleMultiplayer.m_LeftUnitsData[0].iArmyID[index], false, string.Empty, BattleMultiplayer.m_LeftUnitsData[0].iArmyID[index],
                                                            () =>
                                                            {
                                                                goAlly.SetActive(true);
                                                                G_ClassStatus cs = new G_ClassStatus();
                                                                ScriptInfo.GetClassStatus(BattleMultiplayer.m_LeftUnitsData[0].iArmyID[index], ref cs);
                                                                if (cs.iHitSound != 0)
                                                                    goAlly.GetComponent<BattleUnit>().LoadHitSound("BattleSfx/bsfx_" + cs.iHitSound.ToString());

                                                                goAlly.transform.FindChild("SpObj/sp").gameObject.GetComponent<UISpriteAnimationEx>().SetDefaultSprite("daiji");
                                                                goAlly.transform.FindChild("SpObj/sp").gameObject.GetComponent<UISpriteAnimationEx>().SetCurSprite("daiji", false, null);
                                                                goAlly.GetComponent<BattleUnit>().SetMaxHpMp(BattleMultiplayer.m_LeftUnitsData[0].iHpMax[index], BattleMultiplayer.m_LeftUnitsData[0].iMpMax[index], 0);

                                                                m_InitState.SetFinishNum(BattleInitState.SceneData, "Left", 1);

                                                            });

            }
        }
        #endregion

        #region right
        int temp = 0;
        G_MonsterBaseInfo mbi = new G_MonsterBaseInfo();
        for (int i = 0; i < (int)CMD_UPG_Hero.ENUM_Hero_Position.Position_maxcount; i++)
        {
            int index = i;
            if (BattleMultiplayer.m_RightUnitsData[0].iArmyID[index] != 0)
            {
                ScriptInfo.GetMonsterBaseInfoData(BattleMultiplayer.m_RightUnitsData[0].iArmyID[index], ref mbi);
                if (mbi.iGrade > temp)
                {
                    temp = mbi.iGrade;
                    BattleMultiplayer.m_RightUnitTopLevels[0] = mbi.iGrade;
                    BattleMultiplayer.m_RightUnitTopAvatars[0] = mbi.iType;
                    BattleMultiplayer.m_RightUnitTopNames[0] = Converter.RealTrim(ref mbi.cName);
                }

                GameObject goEnemy = m_goBattleUnit[index + (int)CMD_UPG_Hero.ENUM_Hero_Position.Position_maxcount];
                // hitSound and baseMP are copied because mbi is a single variable that the next
                // iteration overwrites before this callback runs.
                int hitSound = mbi.iHitSound;
                int baseMP = mbi.iBaseMP;
                m_InitState.AddInit(BattleInitState.SceneData, "Right", 1);
                goEnemy.GetComponent<BattleUnit>().LoadAtlas("DynamicPrefabs/BattleUnit/Monsters/" + mbi.iType.ToString() + "/mo" + mbi.iType.ToString(), false, Converter.RealTrim(ref mbi.cName), 0,
                                                            () =>
                                                            {
                                                                goEnemy.SetActive(true);
                                                                if (hitSound != 0)
                                                                    goEnemy.GetComponent<BattleUnit>().LoadHitSound("BattleSfx/bsfx_" + hitSound.ToString());

                                                                goEnemy.transform.FindChild("SpObj/sp").gameObject.GetComponent<UISpriteAnimationEx>().SetDefaultSprite("daiji");
                                                                goEnemy.transform.FindChild("SpObj/sp").gameObject.GetComponent<UISpriteAnimationEx>().SetCurSprite("daiji", false, null);
                                                                goEnemy.GetComponent<BattleUnit>().SetMaxHpMp(BattleMultiplayer.m_RightUnitsData[0].iHpMax[index], BattleMultiplayer.m_RightUnitsData[0].iMpMax[index], baseMP);

                                                                m_InitState.SetFinishNum(BattleInitState.SceneData, "Right", 1);
                                                            });
            }
        }
        #endregion

        // The enemy head shows the highest-grade right monster chosen in the loop above.
        if (null != m_EnemyLevel)
            m_EnemyLevel.SetValue(BattleMultiplayer.m_RightUnitTopLevels[0], ArtDigits.EAlign.Middle);

        if (null != m_lbEnemyName)
            m_lbEnemyName.text = BattleMultiplayer.m_RightUnitTopNames[0];

        if (null != m_EnemyAvatar)
        {
            AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + BattleMultiplayer.m_RightUnitTopAvatars[0], null, (atlas, sp) =>
            {
                m_EnemyAvatar.atlas = atlas;
            });
        }

    }

    void InitSceneFightSave(CMD_G_FightingSave[] fightData)
    {
        // Scene frames come from the script as one sub-battle covering all of them.
        BattleMultiplayer.m_FightData = fightData;
        BattleMultiplayer.m_iLengths = new int[1];
        BattleMultiplayer.m_iLengths[0] = fightData.Length;
        m_iBattleTotalFrames = fightData.Length;
    }

    //玩家
    void InitLeftUnits(int iIndex)
    {
        #region 初始化人物位置
        // A replacement team (index above 0) starts with its sprites one screen width past the
        // left edge.
        if (iIndex != 0)
        {//屏幕左侧外
            for (int i = 0; i < (int)CMD_UPG_Hero.ENUM_Hero_Position.Position_maxcount; i++)
            {
                m_goBattleUnit[i].transform.FindChild("SpObj").localPosition = new Vector3(-Screen.width, 0, 0);
            }
        }
        #endregion

        BattleUnit.m_iLeftTotalHpMax = 0;
        BattleUnit.m_iLeftTotalHpCurrent = 0;

        CMD_G_MasterInfo mi = BattleMultiplayer.m_LeftUnitsData[iIndex];

        m_iPlayerMasterPosition = (int)mi.iPosition;//记录玩家站位来放技能效果

        #region 左下角头像
        BattleMain.BattleHeadInfo headInfo = new BattleHeadInfo();
        // Player masters use their own record. Monster-only teams use m_BattleHeadInfo[0], filled
        // by SetHeadInfo with pos 100.
        if (mi.iOccupation != 0)
        {
            headInfo.sName = mi.cNickName;
            headInfo.iLevel = mi.iGrade;
            headInfo.iOccupation = mi.iOccupation;
        }
        else
        {
            headInfo = BattleMain.m_BattleHeadInfo[0];
        }

        if (null != m_MasterLevel)
            m_MasterLevel.SetValueEffect(headInfo.iLevel, ArtDigits.EAlign.Middle, ArtDigits.EEffect.None);

        if (null != m_lbPlayerName)
            m_lbPlayerName.text = Converter.RealTrim(ref headInfo.sName);

        if (null != m_PlayerAvatar)
        {
            AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + headInfo.iOccupation, null, (atlas, sp) =>
            {
                m_PlayerAvatar.atlas = atlas;
            });
            Debug.Log("mi avatar:" + mi.iOccupation);
        }
        #endregion

        #region 右下角多人模式头像
        // Same layout as the right roster, but read from the left team records' occupation and
        // grade.
        if (m_bMultiplayerBattle)
        {
            switch (iIndex)
            {
                case 0:
                    {
                        if (BattleMultiplayer.m_LeftUnitsData[1].iOccupation != 0)
                        {
                            AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + BattleMultiplayer.m_LeftUnitsData[1].iOccupation, null, (atlas, sp) =>
                            {
                                m_LeftRole1Sp.atlas = atlas;
                                m_LeftRole1Lvl.SetValueEffect(BattleMultiplayer.m_LeftUnitsData[1].iGrade, ArtDigits.EAlign.Middle, ArtDigits.EEffect.None);
                                m_LeftRole1Sp.color = Color.white;
                                m_LeftRole1SpX.gameObject.SetActive(false);
                            });
                        }
                        else
                        {
                            m_LeftRole1Sp.atlas = null;
                            m_LeftRole1Lvl.ClearDigits();
                            m_LeftRole1Sp.color = Color.white;
                            m_LeftRole1SpX.gameObject.SetActive(false);
                        }

                        if (BattleMultiplayer.m_LeftUnitsData[2].iOccupation != 0)
                        {
                            AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + BattleMultiplayer.m_LeftUnitsData[2].iOccupation, null, (atlas, sp) =>
                            {
                                m_LeftRole2Sp.atlas = atlas;
                                m_LeftRole2Lvl.SetValueEffect(BattleMultiplayer.m_LeftUnitsData[2].iGrade, ArtDigits.EAlign.Middle, ArtDigits.EEffect.None);
                                m_LeftRole2Sp.color = Color.white;
                                m_LeftRole2SpX.gameObject.SetActive(false);
                            });
                        }
                        else
                        {
                            m_LeftRole2Sp.atlas = null;
                            m_LeftRole2Lvl.ClearDigits();
                            m_LeftRole2Sp.color = Color.white;
                            m_LeftRole2SpX.gameObject.SetActive(false);
                        }
                    }
                    break;
                case 1:
                    {
                        if (BattleMultiplayer.m_LeftUnitsData[2].iOccupation != 0)
                        {
                            AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + BattleMultiplayer.m_LeftUnitsData[2].iOccupation, null, (atlas, sp) =>
                            {
                                m_LeftRole1Sp.atlas = atlas;
                                m_LeftRole1Lvl.SetValueEffect(BattleMultiplayer.m_LeftUnitsData[2].iGrade, ArtDigits.EAlign.Middle, ArtDigits.EEffect.None);
                                m_LeftRole1Sp.color = Color.white;
                                m_LeftRole1SpX.gameObject.SetActive(false);
                            });
                        }
                        else
                        {
                            m_LeftRole1Sp.atlas = null;
                            m_LeftRole1Lvl.ClearDigits();
                            m_LeftRole1Sp.color = Color.white;
                            m_LeftRole1SpX.gameObject.SetActive(false);
                        }

                        if (BattleMultiplayer.m_LeftUnitsData[0].iOccupation != 0)
                        {
                            AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + BattleMultiplayer.m_LeftUnitsData[0].iOccupation, null, (atlas, sp) =>
                            {
                                m_LeftRole2Sp.atlas = atlas;
                                m_LeftRole2Lvl.SetValueEffect(BattleMultiplayer.m_LeftUnitsData[0].iGrade, ArtDigits.EAlign.Middle, ArtDigits.EEffect.None);
                                m_LeftRole2Sp.color = Color.grey;
                                m_LeftRole2SpX.gameObject.SetActive(true);
                            });
                        }
                        else
                        {
                            m_LeftRole2Sp.atlas = null;
                            m_LeftRole2Lvl.ClearDigits();
                            m_LeftRole2Sp.color = Color.white;
                            m_LeftRole2SpX.gameObject.SetActive(false);
                        }
                    }
                    break;
                case 2:
                    {
                        if (BattleMultiplayer.m_LeftUnitsData[0].iOccupation != 0)
                        {
                            AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + BattleMultiplayer.m_LeftUnitsData[0].iOccupation, null, (atlas, sp) =>
                            {
                                m_LeftRole1Sp.atlas = atlas;
                                m_LeftRole1Lvl.SetValueEffect(BattleMultiplayer.m_LeftUnitsData[0].iGrade, ArtDigits.EAlign.Middle, ArtDigits.EEffect.None);
                                m_LeftRole1Sp.color = Color.grey;
                                m_LeftRole1SpX.gameObject.SetActive(true);
                            });
                        }
                        else
                        {
                            m_LeftRole1Sp.atlas = null;
                            m_LeftRole1Lvl.ClearDigits();
                            m_LeftRole1Sp.color = Color.white;
                            m_LeftRole1SpX.gameObject.SetActive(false);
                        }

                        if (BattleMultiplayer.m_LeftUnitsData[1].iOccupation != 0)
                        {
                            AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + BattleMultiplayer.m_LeftUnitsData[1].iOccupation, null, (atlas, sp) =>
                            {
                                m_LeftRole2Sp.atlas = atlas;
                                m_LeftRole2Lvl.SetValueEffect(BattleMultiplayer.m_LeftUnitsData[1].iGrade, ArtDigits.EAlign.Middle, ArtDigits.EEffect.None);
                                m_LeftRole2Sp.color = Color.grey;
                                m_LeftRole2SpX.gameObject.SetActive(true);
                            });
                        }
                        else
                        {
                            m_LeftRole2Sp.atlas = null;
                            m_LeftRole2Lvl.ClearDigits();
                            m_LeftRole2Sp.color = Color.white;
                            m_LeftRole2SpX.gameObject.SetActive(false);
                        }
                    }
                    break;
                default:
                    Debug.LogError("index err:" + iIndex);
                    break;
            }
        }
        #endregion

        #region skills
        // Each slot shows its icon from ICOSkill, named sk_<icon>, or the lock sprite when the ID
        // is 0. m_iPlayerSkills is filled inside the same callbacks, so PlayerSkillCast can match
        // a skill only after its atlas has loaded. The loop variable is copied to index for the
        // callbacks.
        for (int i = 0; i < mi.iSkillID.Length; i++)
        {
            int index = i;
            if (mi.iSkillID[i] != 0)
            {
                Debug.Log("skills:" + mi.iSkillID[index]);
                AssetBundleLoader.LoadAtlas("DynamicPrefabs/Icon/ICOSkill", null, (atlas, sp) =>
                {
                    m_tPlayerSkills[index].GetComponent<UISprite>().atlas = atlas;
                    G_SkillMain gsm = new G_SkillMain();
                    ScriptInfo.GetSkillMain(mi.iSkillID[index], ref gsm);
                    m_tPlayerSkills[index].GetComponent<UISprite>().spriteName = "sk_" + gsm.iIcon;

                    m_iPlayerSkills[index] = (int)mi.iSkillID[index];
                });
            }
            else
            {
                AssetBundleLoader.LoadAtlas("Atlas/UI/UICommon", null, (atlas, sp) =>
                {
                    m_tPlayerSkills[index].GetComponent<UISprite>().atlas = atlas;
                    m_tPlayerSkills[index].GetComponent<UISprite>().spriteName = "win_suo";
                    m_tPlayerSkills[index].GetComponent<UISprite>().MakePixelPerfect();
                    m_iPlayerSkills[index] = 0;
                });
            }
        }

        // The chance labels and arrows for skills 2 and 3 start hidden for every team.
        m_lbSkill2Chance.gameObject.SetActive(false);
        m_spSkill2Arrow.SetActive(false);
        m_lbSkill3Chance.gameObject.SetActive(false);
        m_spSkill3Arrow.SetActive(false);
        #endregion

        //units
        UnitsInit(mi, BattleInitState.LeftData);
    }

    private void AddInitInfo(string name, int num)
    {

    }

    public void UnitsInit(CMD_G_MasterInfo mi, BattleInitState initState, DelegateFinish func = null)
    {
        // Loads one team into the left half, or into the right half offset by Position_maxcount
        // when initState is RightData. A record with an occupation puts the master at iPosition
        // with its class hit sound, HP, MP and heraldry, and adds its pet except in SeekPVP. Every
        // other nonzero army slot loads a monster, and on the left the master's slot is skipped.
        // Each load is counted as pending.
        int offset = initState == BattleInitState.RightData ? (int)CMD_UPG_Hero.ENUM_Hero_Position.Position_maxcount : 0;//左右half

        if (mi.iOccupation != 0)
        {//master
            GameObject goMaster = m_goBattleUnit[mi.iPosition + offset];
            goMaster.SetActive(true);
            Debug.LogWarning("mi atlas:" + mi.iOccupation);
            m_InitState.AddInit(BattleInitState.LeftData, "master", 1);
            goMaster.GetComponent<BattleUnit>().LoadAtlas("DynamicPrefabs/BattleUnit/Masters/" + mi.iOccupation.ToString() + "/ma" + mi.iOccupation.ToString(), true, Converter.RealTrim(ref mi.cNickName), mi.iOccupation, () =>
            {
                G_ClassStatus cs = new G_ClassStatus();
                ScriptInfo.GetClassStatus(mi.iOccupation, ref cs);
                if (cs.iHitSound != 0)
                    goMaster.GetComponent<BattleUnit>().LoadHitSound("BattleSfx/bsfx_" + cs.iHitSound.ToString());

                goMaster.transform.FindChild("SpObj/sp").gameObject.GetComponent<UISpriteAnimationEx>().SetDefaultSprite("daiji");
                goMaster.transform.FindChild("SpObj/sp").gameObject.GetComponent<UISpriteAnimationEx>().SetCurSprite("daiji", false, null);
                goMaster.GetComponent<BattleUnit>().SetMaxHpMp(mi.iHpMax[mi.iPosition], mi.iMpMax[mi.iPosition], mi.iMP);
                goMaster.GetComponent<BattleUnit>().SetHeraldryData(mi.iSkillEquip[mi.iPosition], true);
                m_InitState.SetFinishNum(BattleInitState.LeftData, "master", 1);

            });

            G_PetAddition gpa = new G_PetAddition();
            ScriptInfo.GetPetAddition(mi.iPetChange, ref gpa);
            int petID = gpa.iTID;
            // In SeekPVP the master gets no pet here; the monster of type 1031 in the loop below
            // gets the pet sprite instead.
            if (m_BattleType != BattleType.SeekPVP)
            {
                AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnit/Monsters/" + petID + "/mo" + petID, goMaster.GetComponent<BattleUnit>().m_spPet, (atlas, sp) =>
                 {
                     sp.atlas = atlas;
                     sp.alpha = 1;
                     sp.MakePixelPerfect();
                     sp.GetComponent<UISpriteAnimationEx>().SetDefaultSprite("daiji");
                     sp.GetComponent<UISpriteAnimationEx>().SetCurSprite("daiji", false, null);
                 });
            }
        }

        //moster
        for (int i = 0; i < (int)CMD_UPG_Hero.ENUM_Hero_Position.Position_maxcount; i++)
        {
            if ((mi.iPosition == i) && (initState == BattleInitState.LeftData))
                continue;

            if (mi.iArmyID[i] != 0)
            {
                // mbi is declared inside the loop, so each callback has its own variable and can
                // read it directly.
                G_MonsterBaseInfo mbi = new G_MonsterBaseInfo();
                ScriptInfo.GetMonsterBaseInfoData(mi.iArmyID[i], ref mbi);
                Debug.Log("Army:" + mi.iArmyID[i] + "," + mbi.iType);
                int index = i + offset;
                int pos = i;
                GameObject goAlly = m_goBattleUnit[index];
                goAlly.SetActive(true);
                m_InitState.AddInit(BattleInitState.LeftData, "moster", 1);
                BattleUnit battleUnit = goAlly.GetComponent<BattleUnit>();
                battleUnit.LoadAtlas("DynamicPrefabs/BattleUnit/Monsters/" + mbi.iType.ToString() + "/mo" + mbi.iType.ToString(), false, Converter.RealTrim(ref mbi.cName), 0,
                                     () =>
                                     {
                                         if (mbi.iHitSound != 0)
                                             battleUnit.LoadHitSound("BattleSfx/bsfx_" + mbi.iHitSound.ToString());

                                         goAlly.transform.FindChild("SpObj/sp").gameObject.GetComponent<UISpriteAnimationEx>().SetDefaultSprite("daiji");
                                         goAlly.transform.FindChild("SpObj/sp").gameObject.GetComponent<UISpriteAnimationEx>().SetCurSprite("daiji", false, null);
                                         battleUnit.SetMaxHpMp(mi.iHpMax[pos], mi.iMpMax[pos], mbi.iBaseMP);
                                         battleUnit.SetHeraldryData(mi.iSkillEquip[pos], true);
                                         m_InitState.SetFinishNum(BattleInitState.LeftData, "moster", 1);

                                     });
                //多 pvp方才可以
                if (m_BattleType == BattleType.SeekPVP && mbi.iType == 1031)
                {
                    G_PetAddition gpa = new G_PetAddition();
                    ScriptInfo.GetPetAddition(mi.iPetChange, ref gpa);
                    int petID = gpa.iTID;
                    AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnit/Monsters/" + petID + "/mo" + petID, goAlly.GetComponent<BattleUnit>().m_spPet, (atlas, sp) =>
                    {
                        sp.atlas = atlas;
                        sp.alpha = 1;
                        sp.MakePixelPerfect();
                        sp.GetComponent<UISpriteAnimationEx>().SetDefaultSprite("daiji");
                        sp.GetComponent<UISpriteAnimationEx>().SetCurSprite("daiji", false, null);
                    });
                }
            }
        }

    }

    #region 战斗结束，获取战利品
    public static void SetResultData(CMD_Net_Mes NetData)
    {
        // Marks reward data as received, stores the reward, and adds experience, gold, diamonds,
        // potential and skill points to the cached master info.
        m_BattleDataInitState |= (int)BattleDataInitState.RewardData;
        m_FightReward = StructTool.StructFromBytes<CMD_G_FightingReward>(NetData.byteData);

        CMD_G_MasterData MyInfo = TownMain.GetMasterInfo();
        MyInfo.iGradeXp += m_FightReward.iExperience;
        MyInfo.iGold += m_FightReward.iGold;
        MyInfo.iDiamond += m_FightReward.iDiamond;
        MyInfo.iPotential += m_FightReward.iPotential;
        MyInfo.iSkillSoul += m_FightReward.iSkillPoint;
        TownMain.SetMasterInfo(MyInfo, false);
    }
    public static void SetResultData(CMD_G_FightingReward fr)
    {
        // Same as the message overload, but takes an already decoded reward record.
        m_BattleDataInitState |= (int)BattleDataInitState.RewardData;
        m_FightReward = fr;
        CMD_G_MasterData MyInfo = TownMain.GetMasterInfo();
        MyInfo.iGradeXp += m_FightReward.iExperience;
        MyInfo.iGold += m_FightReward.iGold;
        MyInfo.iDiamond += m_FightReward.iDiamond;
        MyInfo.iPotential += m_FightReward.iPotential;
        MyInfo.iSkillSoul += m_FightReward.iSkillPoint;
        TownMain.SetMasterInfo(MyInfo, false);
    }

    public static void SetResultData(CMD_G_WorldBossBattleReward wbr)
    {
        // World boss rewards add diamonds, gold and experience to the cached master info.
        m_BattleDataInitState |= (int)BattleDataInitState.RewardData;
        m_WorldBossReward = wbr;

        CMD_G_MasterData MyInfo = TownMain.GetMasterInfo();
        MyInfo.iDiamond += wbr.iDiamod;
        MyInfo.iGold += wbr.iGold;
        MyInfo.iGradeXp += wbr.iCurrentExp;
        TownMain.SetMasterInfo(MyInfo, false);
    }

    public static void SetResultData(CMD_G_FTTimeBossFightReturn ftr)
    {
        // The clan boss result is only stored and flagged; master info is left unchanged.
        m_BattleDataInitState |= (int)BattleDataInitState.RewardData;
        m_FTBossReward = ftr;
    }

    public static void SetPvpResultData(CMD_Net_Mes NetData)
    {
        // PvP rewards add gold, experience and rank experience. This overload leaves
        // m_BattleDataInitState unchanged.
        m_FightPvpReward = Converter.Bytes2Struct<CMD_G_PVPFightingReward>(NetData.byteData);

        CMD_G_MasterData MyInfo = TownMain.GetMasterInfo();
        MyInfo.iGold += m_FightPvpReward.iGold;
        MyInfo.iGradeXp += m_FightPvpReward.iCurrentExp;
        MyInfo.iRankXp += m_FightPvpReward.iRankExp;
        TownMain.SetMasterInfo(MyInfo, false);
    }
    #endregion


    public static void SetTowerParam(int towerID, bool isPass)
    {
        // Prepares a tower battle: background 7, the same as the tower default in Start. The tower
        // ID goes to m_iSceneIndex for the tint, and the passed flag keeps the end-battle button
        // visible when true.
        m_iSceneBg = 7;
        m_iSceneIndex = towerID;
        m_bScenarioPassed = isPass;
    }

    public static bool IsBattleDataFull()
    {
        // True only when the bitset equals all three battle-data bits plus the reward bit, which
        // is 4369.
        if (m_BattleDataInitState == BattleDataFullNum)
            return true;
        else
            return false;
    }

    public static void ClearResultData()
    {
        // Replaces the ordinary, PvP and world boss reward records with empty ones.
        m_FightPvpReward = new CMD_G_PVPFightingReward();
        m_FightReward = new CMD_G_FightingReward();
        m_WorldBossReward = new CMD_G_WorldBossBattleReward();
    }
    #endregion //PVE PVP 初始化数据

    /// <summary>
    /// 获取战斗界面状态
    /// </summary>
    public static ActionState GetActionState
    {
        get
        {
            return m_ActionState;
        }
    }

    public static void SetReOpenWndName(string name)
    {
        reOpenWndName = name;
    }

    public static string GetReOpenWndName()
    {
        return reOpenWndName;
    }

    /// <summary>
    /// 设置战斗界面头信息
    /// </summary>
    /// <param name="pos">左(下)右（上）</param>
    /// <param name="sName">名字</param>
    /// <param name="iLevel">等级</param>
    /// <param name="iOccupation">头像</param>
    public static void SetHeadInfo(int pos, string sName, int iLevel, int iOccupation)
    {
        // pos 100 fills the left entry and 101 the right one; any other value is ignored.
        switch (pos)
        {
            case 100:
                m_BattleHeadInfo[0].sName = sName;
                m_BattleHeadInfo[0].iLevel = iLevel;
                m_BattleHeadInfo[0].iOccupation = iOccupation;
                break;
            case 101:
                m_BattleHeadInfo[1].sName = sName;
                m_BattleHeadInfo[1].iLevel = iLevel;
                m_BattleHeadInfo[1].iOccupation = iOccupation;
                break;
        }
    }
}
