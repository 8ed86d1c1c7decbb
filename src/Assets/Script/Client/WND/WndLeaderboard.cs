/*
 * Shows a tabbed leaderboard with seven ranking lists and the player's own rank, rank change and
 * arrow. Switching tabs destroys the old tab panel and its rows, loads the new tab's prefab, and
 * once that load finishes RequestData fills the self-rank header. RequestData then either asks the
 * server for the list or, when the cached list is still fresh, draws the rows at once. Server
 * replies reach HandleNetMsg, which strips the reply header, decompresses the payload if it is
 * flagged, stores the array and a timestamp in static caches backed by PlayerData, and redraws
 * through WriteData. The same handler also processes challenge failures, battle starts and reward
 * results.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Only one tab panel and one grid of rows exist at a time. The list data and the fetch timestamps
/// are static, so a reopened window reuses what an earlier instance fetched until that data
/// expires.
/// </summary>
public class WndLeaderboard : MasterWnd
{
    /// <summary>
    /// Each member name is used verbatim in prefab paths ("PnLb" + name and "LB" + name + "Item").
    /// Its integer value is the key for that tab's ranking status. Renaming or renumbering a member
    /// therefore breaks prefab loading or makes the tab read another record.
    /// </summary>
    public enum EActiveLeaderboard : int
    {
        Level = 0,
        Power = 1,
        Name = 2,
        Chain = 3,
        Team = 4,
        Flag = 5,
        Plunder = 6,
    }

    public UIGrid m_ListGrid;                       // 玩家列表Grid
    public UILabel m_lbSelfIndicator;               // 指示自己排行的名词
    public UILabel m_lbChange;                      // 排名升降数值
    public ArtDigits m_adRank;                      // 当前排名
    public UISprite m_spArrow;                      // 排名升降箭头

    private const int LIST_COUNT = 50;              // 列表中显示的玩家数量
    /// <summary>
    /// Twelve hours in seconds. It is the first step CheckDataExpired adds to midnight, which makes
    /// noon the first refresh boundary of a day.
    /// </summary>
    private const int REQUEST_DATA_COOLTIME = 43200;

    /// <summary>
    /// Static, so it survives between window instances, but InitTab resets it to Level each time
    /// the window displays. ChangeTab compares against it to skip reloading the tab already shown.
    /// </summary>
    public static EActiveLeaderboard m_eActiveTab = EActiveLeaderboard.Level; // 当前激活的tab

    /// <summary>
    /// Set in the OpenTab load callback and destroyed by CloseTab.
    /// </summary>
    private GameObject m_goActiveTabe = null;        // 当前激活页的实例

    /// <summary>
    /// Shows the remaining challenge cooldown. Only the Chain tab turns it on, through
    /// UpdateChallengeCooltime.
    /// </summary>
    public UILabel m_lbCooltime;

    /// <summary>
    /// Each stamp holds the time of the last list reply, in the seconds
    /// GlobalMethod.CalcTotalSeconds returns. A stamp of 0 never passes the first check in
    /// CheckDataExpired, so that list counts as stale whenever now is past midnight.
    /// </summary>
    private static float m_iNameDataStamp = 0;
    private static float m_iLevelDataStamp = 0;
    private static float m_iPowerDataStamp = 0;
    private static float m_iTeamDataStamp = 0;
    private static float m_iChainDataStamp = 0;
    private static float m_iFlagDataStamp = 0;
    private static float m_iPlunderStamp = 0;

    /// <summary>
    /// Each cache property forwards to a static PlayerData array, so fetched lists are shared
    /// outside this window. Each stays null until its first reply, and RequestData fetches whenever
    /// it is null, regardless of its stamp.
    /// </summary>
    private static CMD_G_TopRanking[] m_NameData
    {
        get
        {
            return PlayerData.arraryNameData;
        }
        set
        {
            PlayerData.arraryNameData = value;
        }
    }
    private static CMD_G_TopGrade[] m_LevelData
    {
        get
        {
            return PlayerData.arraryLevelData;
        }
        set
        {
            PlayerData.arraryLevelData = value;
        }
    }
    private static CMD_G_TopFightingPower[] m_PowerData
    {
        get
        {
            return PlayerData.arraryPowerData;
        }
        set
        {
            PlayerData.arraryPowerData = value;
        }
    }
    private static CMD_G_TopFightingTeam[] m_TeamData
    {
        get
        {
            return PlayerData.arraryTeamData;
        }
        set
        {
            PlayerData.arraryTeamData = value;
        }
    }
    private static CMD_G_TopContinuousWin[] m_ChainData
    {
        get
        {
            return PlayerData.arraryChainData;
        }
        set
        {
            PlayerData.arraryChainData = value;
        }
    }
    private static CMD_G_TopFightingFlag[] m_FlagData
    {
        get
        {
            return PlayerData.arraryFlagData;
        }
        set
        {
            PlayerData.arraryFlagData = value;
        }
    }
    private static CMD_G_TopPlunder[] m_PlunderData
    {
        get
        {
            return PlayerData.arraryPlunderData;
        }
        set
        {
            PlayerData.arraryPlunderData = value;
        }
    }

    /// <summary>
    /// Steps added to today's midnight in CheckDataExpired: first 43200 seconds to reach noon, then
    /// 86400 more to reach noon of the next day. The loop never takes more steps than this list
    /// holds.
    /// </summary>
    private static List<float> listStamp = new List<float>()
    {
        REQUEST_DATA_COOLTIME,
        86400,
    };


    /// <summary>
    /// Registers the leaderboard net events as the component starts.
    /// </summary>
    void Start()
    {
        RNE();
    }

    /// <summary>
    /// Yields one frame, then opens the Level tab.
    /// </summary>
    protected override IEnumerator InitDisplay()
    {
        yield return null;

        InitTab();
    }

    /// <summary>
    /// Runs the base teardown first, then drops the net events registered in RNE.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        UnregisterNetEventSelf();
    }

    /// <summary>
    /// Always starts on Level, even if a different tab was active when an earlier instance closed.
    /// OpenTab is called without CloseTab, so nothing already in the grid is removed here.
    /// </summary>
    private void InitTab()
    {
        m_eActiveTab = EActiveLeaderboard.Level;
        OpenTab();

        Debug.Log(Time.time);
    }

    /// <summary>
    /// Registers twelve sub IDs. All are under MAIN_G_TOP_ENV except the battle start
    /// SUB_G_TOP_FIGHTING, which is registered under MAIN_G_FIGHTING_EVENT.
    /// </summary>
    private void RNE()
    {
        RegisterNetEvent(CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_RANKING_INFO);
        RegisterNetEvent(CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_GRADE_INFO);
        RegisterNetEvent(CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_FIGHTINGPOWER_INFO);
        RegisterNetEvent(CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_FIGHTINGTEAM_INFO);
        RegisterNetEvent(CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_CONTINUOUS_WIN_INFO);
        RegisterNetEvent(CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_FIGHTINGFLAG_INFO);
        RegisterNetEvent(CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_TOP_FIGHTING);
        RegisterNetEvent(CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_RETURN_FAIL);
        RegisterNetEvent(CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_PLUNDER_INFO);
        RegisterNetEvent(CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_REWARD_FAIL);
        RegisterNetEvent(CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_REWARD_SUC);
        RegisterNetEvent(CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_REWARD_INFO);
    }

    /// <summary>
    /// Selecting the tab already shown does nothing. Otherwise the new tab is stored before
    /// CloseTab and OpenTab run, so the RequestData call in the load callback works on the new tab.
    /// </summary>
    public void ChangeTab(EActiveLeaderboard activeTab)
    {
        if (m_eActiveTab == activeTab)
        {
            return;
        }

        m_eActiveTab = activeTab;
        CloseTab();
        OpenTab();
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so the old panel and rows still exist
    /// until then.
    /// </summary>
    private void CloseTab()
    {
        // 移除当前tab
        if (null != m_goActiveTabe)
        {
            Destroy(m_goActiveTabe);
            m_goActiveTabe = null;
        }

        // 移除当前排行数据
        if (null != m_ListGrid)
        {
            // Calling Destroy while iterating the children is fine, because Destroy only marks
            // each child and does not change the child list during the loop.
            foreach (Transform child in m_ListGrid.transform)
            {
                Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// The prefab path is built from the enum name; for example, Power loads
    /// "DynamicPrefabs/Leaderboard/PnLbPower". RequestData runs only inside the load callback, so
    /// header filling and the data request happen after the panel is loaded.
    /// </summary>
    private void OpenTab()
    {
        // 加载当前activeTab
        string sPrefab = "DynamicPrefabs/Leaderboard/PnLb" + m_eActiveTab.ToString();
        AssetBundleLoader.AddChild(this.gameObject, sPrefab, null, delegate(GameObject go)
        {
            m_goActiveTabe = go;
            m_goActiveTabe.transform.localPosition = new Vector3(0, 0, -1);
            RequestData();

            UIFloatMenu.Close();
        });
    }

    /// <summary>
    /// Decides whether a cached list is stale by finding the refresh boundary that follows its
    /// stamp. Starting at today's midnight, it adds 12 hours and then 24 hours while the boundary
    /// is still not past the stamp. It reports stale once now is past that boundary.
    /// </summary>
    private bool CheckDataExpired(float stamp)
    {
        float today, now;
        int iCount = 0;

        now = GlobalMethod.CalcTotalSeconds(System.DateTime.Now);
        today = GlobalMethod.CalcTotalSeconds(System.DateTime.Today);

        // Example: a stamp at 09:00 today moves the boundary to 12:00, so the list is refetched
        // after noon. A stamp at 13:00 moves it to 12:00 and then to 12:00 tomorrow. After
        // midnight, that same stamp lies before the new day's midnight, so the loop does not run
        // and the list is stale.
        while (today < stamp && iCount < listStamp.Count)
        {
            today += listStamp[iCount++];
        }

        Debug.Log("[Leaderboard] >> " + (int)now + "|" + (int)today);
        return (now > today);
    }

    /// <summary>
    /// Called every second by InvokeRepeating while the Chain tab is shown. leftTime is compared
    /// with the current second count, so it is an absolute end time in the same seconds. For
    /// example, leftTime 1000 with now 940 leaves 60 and shows the label; any leftTime at or below
    /// now hides it.
    /// </summary>
    private void UpdateChallengeCooltime()
    {
        CMD_G_CooldownData data = PlayerData.MyData.GetData<CMD_G_CooldownData>(14, 5L);
        long lTimeLeft = data.leftTime - GlobalMethod.CalcTotalSeconds(System.DateTime.Now);
        if (lTimeLeft > 0)
        {
            m_lbCooltime.gameObject.SetActive(true);
            m_lbCooltime.text = UILabelEx.Get(GSTR.dictTopChallengErrorTxt[ENUM_TopChallenge.TOPCHALLENGE_TIME]) + GlobalMethod.GetLeftTime(data.leftTime);
        }
        else
        {
            m_lbCooltime.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the self-rank header for the active tab, then either sends a fetch request or draws
    /// the cached rows straight away. The request payload is the same for every tab (only the
    /// player's game ID); the sub ID chooses which list the server returns. Each case either sends
    /// or calls WriteData, never both; after a send, drawing happens when the reply arrives.
    /// </summary>
    private void RequestData()
    {
        Debug.Log("RequestData");
        byte[] bytesSelf = Converter.Struct2Bytes(new CMD_G_PVPRanking() { dwUserID = PlayerInfo.m_dwGameID });
        // The cooldown label and its timer are reset on every call, so they run only while the
        // Chain tab is active; the Chain case restarts them.
        m_lbCooltime.gameObject.SetActive(false);
        CancelInvoke("UpdateChallengeCooltime");
        switch (m_eActiveTab)
        {
            case EActiveLeaderboard.Chain:
                {
                    if (null != m_lbSelfIndicator)
                        m_lbSelfIndicator.text = UILabelEx.Get("我的连胜排行:");

                    // The ranking status is keyed by the tab's enum value (Chain is 3), so each
                    // tab reads its own record.
                    CMD_G_RankingListStatus data = PlayerData.MyData.GetData<CMD_G_RankingListStatus>(25, (long)m_eActiveTab);

                    int iChange = data.iRankingChange;
                    // Only the size of the change is printed, inside the colour tag [0e7300] that
                    // [-] closes. Direction comes from the arrow: a positive change shows
                    // win_jiantou1, and zero or negative shows win_jiantou2. For example,
                    // iRankingChange -4 prints 4 with the second arrow.
                    int iChangeAbs = iChange > 0 ? iChange : -iChange;
                    if (null != m_lbChange) m_lbChange.text = "[0e7300]" + iChangeAbs + UILabelEx.Get("[-]位");
                    if (null != m_adRank) m_adRank.SetValue(data.iRankingCur, ArtDigits.EAlign.Middle);
                    if (null != m_spArrow) m_spArrow.spriteName = (iChange > 0) ? "win_jiantou1" : "win_jiantou2";

                    // Refetches when the cache is stale or was never filled; otherwise rows are
                    // built from the cache now.
                    if (CheckDataExpired(m_iChainDataStamp) || m_ChainData == null)
                    {
                        HandleGameNetMessage.SendNetData(bytesSelf, CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_CONTINUOUS_WIN);
                    }
                    else
                    {
                        WriteData();
                    }

                    // Starts the per-second cooldown refresh with no delay. The next RequestData
                    // call cancels it again at its top.
                    InvokeRepeating("UpdateChallengeCooltime", 0, 1.0f);
                }
                break;
            // Same header and cache flow as Chain, without the cooldown timer. The Name, Power,
            // Flag and Plunder cases below repeat it with their own stamp, cache and sub ID.
            case EActiveLeaderboard.Level:
                {
                    if (null != m_lbSelfIndicator)
                        m_lbSelfIndicator.text = UILabelEx.Get("我的等级排行:");

                    CMD_G_RankingListStatus data = PlayerData.MyData.GetData<CMD_G_RankingListStatus>(25, (long)m_eActiveTab);

                    int iChange = data.iRankingChange;
                    int iChangeAbs = iChange > 0 ? iChange : -iChange;
                    if (null != m_lbChange) m_lbChange.text = "[0e7300]" + iChangeAbs + UILabelEx.Get("[-]位");
                    if (null != m_adRank) m_adRank.SetValue(data.iRankingCur, ArtDigits.EAlign.Middle);
                    if (null != m_spArrow) m_spArrow.spriteName = (iChange > 0) ? "win_jiantou1" : "win_jiantou2";

                    if (CheckDataExpired(m_iLevelDataStamp) || m_LevelData == null)
                    {
                        HandleGameNetMessage.SendNetData(bytesSelf, CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_GRADE);
                    }
                    else
                    {
                        WriteData();
                    }
                }
                break;
            case EActiveLeaderboard.Name:
                {
                    if (null != m_lbSelfIndicator)
                        m_lbSelfIndicator.text = UILabelEx.Get("我的称号排行:");
                    
                    CMD_G_RankingListStatus data = PlayerData.MyData.GetData<CMD_G_RankingListStatus>(25, (long)m_eActiveTab);

                    int iChange = data.iRankingChange;
                    int iChangeAbs = iChange > 0 ? iChange : -iChange;
                    if (null != m_lbChange) m_lbChange.text = "[0e7300]" + iChangeAbs + UILabelEx.Get("[-]位");
                    if (null != m_adRank) m_adRank.SetValue(data.iRankingCur, ArtDigits.EAlign.Middle);
                    if (null != m_spArrow) m_spArrow.spriteName = (iChange > 0) ? "win_jiantou1" : "win_jiantou2";

                    if (CheckDataExpired(m_iNameDataStamp) || m_NameData == null)
                    {
                        HandleGameNetMessage.SendNetData(bytesSelf, CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_RANKING);
                    }
                    else
                    {
                        WriteData();
                    }
                }
                break;
            case EActiveLeaderboard.Power:
                {
                    if (null != m_lbSelfIndicator)
                        m_lbSelfIndicator.text = UILabelEx.Get("我的战斗力排行:");

                    CMD_G_RankingListStatus data = PlayerData.MyData.GetData<CMD_G_RankingListStatus>(25, (long)m_eActiveTab);

                    int iChange = data.iRankingChange;
                    int iChangeAbs = iChange > 0 ? iChange : -iChange;
                    if (null != m_lbChange) m_lbChange.text = "[0e7300]" + iChangeAbs + UILabelEx.Get("[-]位");
                    if (null != m_adRank) m_adRank.SetValue(data.iRankingCur, ArtDigits.EAlign.Middle);
                    if (null != m_spArrow) m_spArrow.spriteName = (iChange > 0) ? "win_jiantou1" : "win_jiantou2";

                    if (CheckDataExpired(m_iPowerDataStamp) || m_PowerData == null)
                    {
                        HandleGameNetMessage.SendNetData(bytesSelf, CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_FIGHTINGPOWER);
                    }
                    else
                    {
                        WriteData();
                    }
                }
                break;
            case EActiveLeaderboard.Team:
                {
                    if (null != m_lbSelfIndicator)
                        m_lbSelfIndicator.text = UILabelEx.Get("我的战队排行:");

                    // The team rank comes from the player's clan record instead of the ranking
                    // status. Without a clan, the default struct is kept, so iTop and iPrevTop are
                    // 0, the rank shows 0 and the change stays 0.
                    int iChange = 0;
                    CMD_G_FightTeamBase data = new CMD_G_FightTeamBase();
                    if (ClanData.MyData != null)
                    {
                        data = ClanData.MyData.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO);
                    }

                    // A previous rank of 0 leaves the change at 0. Otherwise, iPrevTop 10 and iTop
                    // 7 give +3 and the first arrow, while 5 and 8 give -3, shown as 3 with the
                    // second arrow.
                    if (data.iPrevTop != 0)
                    {
                        iChange = data.iPrevTop - data.iTop;
                    }

                    int iChangeAbs = iChange > 0 ? iChange : -iChange;
                    if (null != m_lbChange) m_lbChange.text = "[0e7300]" + iChangeAbs + UILabelEx.Get("[-]位");
                    if (null != m_adRank) m_adRank.SetValue(data.iTop, ArtDigits.EAlign.Middle);
                    if (null != m_spArrow) m_spArrow.spriteName = (iChange > 0) ? "win_jiantou1" : "win_jiantou2";

                    if (CheckDataExpired(m_iTeamDataStamp) || m_TeamData == null)
                    {
                        HandleGameNetMessage.SendNetData(bytesSelf, CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_FIGHTINGTEAM);
                    }
                    else
                    {
                        WriteData();
                    }
                }
                break;
            case EActiveLeaderboard.Flag:
                {
                    if (null != m_lbSelfIndicator)
                        m_lbSelfIndicator.text = UILabelEx.Get("我的纹章排行:");
                   
                    CMD_G_RankingListStatus data = PlayerData.MyData.GetData<CMD_G_RankingListStatus>(25, (long)m_eActiveTab);
                    
                    int iChange = data.iRankingChange;
                    int iChangeAbs = iChange > 0 ? iChange : -iChange;
                    if (null != m_lbChange) m_lbChange.text = "[0e7300]" + iChangeAbs + UILabelEx.Get("[-]位");
                    if (null != m_adRank) m_adRank.SetValue(data.iRankingCur, ArtDigits.EAlign.Middle);
                    if (null != m_spArrow) m_spArrow.spriteName = (iChange > 0) ? "win_jiantou1" : "win_jiantou2";

                    if (CheckDataExpired(m_iFlagDataStamp) || m_FlagData == null)
                    {
                        HandleGameNetMessage.SendNetData(bytesSelf, CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_FIGHTINGFLAG);
                    }
                    else
                    {
                        WriteData();
                    }
                }
                break;
            case EActiveLeaderboard.Plunder:
                {
                    if (null != m_lbSelfIndicator)
                        m_lbSelfIndicator.text = UILabelEx.Get("我的掠夺排行:");

                    CMD_G_RankingListStatus data = PlayerData.MyData.GetData<CMD_G_RankingListStatus>(25, (long)m_eActiveTab);

                    int iChange = data.iRankingChange;
                    int iChangeAbs = iChange > 0 ? iChange : -iChange;
                    if (null != m_lbChange) m_lbChange.text = "[0e7300]" + iChangeAbs + UILabelEx.Get("[-]位");
                    if (null != m_adRank) m_adRank.SetValue(data.iRankingCur, ArtDigits.EAlign.Middle);
                    if (null != m_spArrow) m_spArrow.spriteName = (iChange > 0) ? "win_jiantou1" : "win_jiantou2";

                    if (CheckDataExpired(m_iPlunderStamp) || m_PlunderData == null)
                    {
                        HandleGameNetMessage.SendNetData(bytesSelf, CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_PLUNDER);
                    }
                    else
                    {
                        WriteData();
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Builds one row per entry of the active tab's cached array into m_ListGrid, then moves the
    /// list back to the top. Rows are added to whatever the grid already holds; only CloseTab
    /// clears it. It draws the active tab's array whichever list was just received, and a null
    /// array draws nothing but still resets the scroll position.
    /// </summary>
    private void WriteData()
    {
        Debug.Log("WriteData");

        switch (m_eActiveTab)
        {
            case EActiveLeaderboard.Chain:
                {
                    // The row prefab name comes from the enum name, e.g. LBChainItem for Chain,
                    // and the component read from the row has that same name.
                    string sPrefab = "DynamicPrefabs/Leaderboard/LB" + m_eActiveTab.ToString() + "Item";
                    if (m_ChainData == null)
                        break;
                    for (int iIndex = 0; iIndex < m_ChainData.Length;  iIndex++)
                    {
                        AssetBundleLoader.AddChild(m_ListGrid.gameObject, sPrefab, null, delegate(GameObject go)
                        {
                            // Rows are placed by hand, one cell height apart going down. For
                            // example, with a cell height of 80 the row at index 3 sits at y -240.
                            // Every tab below also sets z to -1 and names the row after its
                            // zero-based index, which is passed to SetData unchanged.
                            go.transform.localPosition = new Vector3(0, -iIndex * m_ListGrid.cellHeight, -1);
                            go.GetComponent<LBChainItem>().SetData(m_ChainData[iIndex].dwUserID, iIndex, m_ChainData[iIndex].iContinuousWinNum,
                                m_ChainData[iIndex].iOccupation, m_ChainData[iIndex].iGrade, Converter.RealTrim(ref m_ChainData[iIndex].cName), m_ChainData[iIndex].iFightingPower);
                            go.name = iIndex.ToString();
                        });
                    }
                }
                break;
            case EActiveLeaderboard.Level:
                {
                    string sPrefab = "DynamicPrefabs/Leaderboard/LB" + m_eActiveTab.ToString() + "Item";
                    if (m_LevelData == null)
                        break;
                    for (int iIndex = 0; iIndex < m_LevelData.Length; iIndex++)
                    {
                        AssetBundleLoader.AddChild(m_ListGrid.gameObject, sPrefab, null, delegate(GameObject go)
                        {
                            go.transform.localPosition = new Vector3(0, -iIndex * m_ListGrid.cellHeight, -1);
                            go.GetComponent<LBLevelItem>().SetData(m_LevelData[iIndex].dwUserID, iIndex, Converter.RealTrim(ref m_LevelData[iIndex].cName),
                                m_LevelData[iIndex].iGrade, m_LevelData[iIndex].iOccupation, m_LevelData[iIndex].iFightingPower,
                                Converter.RealTrim(ref m_LevelData[iIndex].cFightingTeam));
                            go.name = iIndex.ToString();
                        });
                    }
                }
                break;
            case EActiveLeaderboard.Name:
                {
                    G_RankStatus rs = new G_RankStatus();
                    string sPrefab = "DynamicPrefabs/Leaderboard/LB" + m_eActiveTab.ToString() + "Item";
                    if (m_NameData == null)
                        break;
                    for (int iIndex = 0; iIndex < m_NameData.Length; iIndex++)
                    {
                        // The rank title for each entry is looked up from iRankingGrade into the
                        // rs struct before the row is requested. Its name goes to the row as the
                        // last argument.
                        ScriptInfo.GetRankStatus(m_NameData[iIndex].iRankingGrade, ref rs);
                        AssetBundleLoader.AddChild(m_ListGrid.gameObject, sPrefab, null, delegate(GameObject go)
                        {
                            go.transform.localPosition = new Vector3(0, -iIndex * m_ListGrid.cellHeight, -1);
                            go.GetComponent<LBNameItem>().SetData(m_NameData[iIndex].dwUserID, iIndex, m_NameData[iIndex].iWinTimes,
                                m_NameData[iIndex].iOccupation, m_NameData[iIndex].iGrade, Converter.RealTrim(ref m_NameData[iIndex].cName), m_NameData[iIndex].iFightingPower,
                                Converter.RealTrim(ref rs.strName));
                            go.name = iIndex.ToString();
                        });
                    }
                }
                break;
            case EActiveLeaderboard.Power:
                {
                    string sPrefab = "DynamicPrefabs/Leaderboard/LB" + m_eActiveTab.ToString() + "Item";
                    if (m_PowerData == null)
                        break;
                    for (int iIndex = 0; iIndex < m_PowerData.Length; iIndex++)
                    {
                        AssetBundleLoader.AddChild(m_ListGrid.gameObject, sPrefab, null, delegate(GameObject go)
                        {
                            go.transform.localPosition = new Vector3(0, -iIndex * m_ListGrid.cellHeight, -1);
                            go.GetComponent<LBPowerItem>().SetData(m_PowerData[iIndex].dwUserID, iIndex, Converter.RealTrim(ref m_PowerData[iIndex].cName), m_PowerData[iIndex].iGrade,
                                m_PowerData[iIndex].iOccupation, m_PowerData[iIndex].iFightingPower, Converter.RealTrim(ref m_PowerData[iIndex].cFightingTeam));
                            go.name = iIndex.ToString();
                        });
                    }
                }
                break;
            case EActiveLeaderboard.Team:
                {
                    string sPrefab = "DynamicPrefabs/Leaderboard/LB" + m_eActiveTab.ToString() + "Item";
                    if (m_TeamData == null)
                        break;
                    for (int iIndex = 0; iIndex < m_TeamData.Length; iIndex++)
                    {
                        AssetBundleLoader.AddChild(m_ListGrid.gameObject, sPrefab, null, delegate(GameObject go)
                        {
                            go.transform.localPosition = new Vector3(0, -iIndex * m_ListGrid.cellHeight, -1);
                            // Team rows pass dwFightingTeamID where other tabs pass a user ID,
                            // followed by cMasterName, iPlayerNum, the team name and the team's
                            // power.
                            go.GetComponent<LBTeamItem>().SetData(m_TeamData[iIndex].dwFightingTeamID, iIndex, Converter.RealTrim(ref m_TeamData[iIndex].cMasterName),
                                m_TeamData[iIndex].iPlayerNum, Converter.RealTrim(ref m_TeamData[iIndex].cFightingTeamName), m_TeamData[iIndex].iFightingPower);
                            go.name = iIndex.ToString();
                        });
                    }
                }
                break;
            case EActiveLeaderboard.Flag:
                {
                    string sPrefab = "DynamicPrefabs/Leaderboard/LB" + m_eActiveTab.ToString() + "Item";
                    if (m_FlagData == null)
                        break;
                    for (int iIndex = 0; iIndex < m_FlagData.Length; iIndex++)
                    {
                        AssetBundleLoader.AddChild(m_ListGrid.gameObject, sPrefab, null, delegate(GameObject go)
                        {
                            go.transform.localPosition = new Vector3(0, -iIndex * m_ListGrid.cellHeight, -1);
                            // Flag rows pass iFightingFlagPower in the slot where Power rows pass
                            // iFightingPower.
                            go.GetComponent<LBFlagItem>().SetData(m_FlagData[iIndex].dwUserID, iIndex, Converter.RealTrim(ref m_FlagData[iIndex].cName), m_FlagData[iIndex].iGrade,
                                m_FlagData[iIndex].iOccupation, m_FlagData[iIndex].iFightingFlagPower, Converter.RealTrim(ref m_FlagData[iIndex].cFightingTeam));
                            go.name = iIndex.ToString();
                        });
                    }
                }
                break;
            case EActiveLeaderboard.Plunder:
                {
                    string sPrefab = "DynamicPrefabs/Leaderboard/LB" + m_eActiveTab.ToString() + "Item";
                    if (m_PlunderData == null)
                        break;
                    for (int iIndex = 0; iIndex < m_PlunderData.Length; iIndex++)
                    {
                        AssetBundleLoader.AddChild(m_ListGrid.gameObject, sPrefab, null, delegate(GameObject go)
                        {
                            go.transform.localPosition = new Vector3(0, -iIndex * m_ListGrid.cellHeight, -1);
                            // Plunder rows pass iPlunderNum in that same slot.
                            go.GetComponent<LBPlunderItem>().SetData(m_PlunderData[iIndex].dwUserID, iIndex, Converter.RealTrim(ref m_PlunderData[iIndex].cName), m_PlunderData[iIndex].iGrade,
                                m_PlunderData[iIndex].iOccupation, m_PlunderData[iIndex].iPlunderNum, Converter.RealTrim(ref m_PlunderData[iIndex].cFightingTeam));
                            go.name = iIndex.ToString();
                        });
                    }
                }
                break;
            default:
                break;
        }

        // Moves the grid's parent back to y 0 so the list starts scrolled to its top.
        Vector3 pos = m_ListGrid.transform.parent.localPosition;
        pos.y = 0;
        m_ListGrid.transform.parent.localPosition = pos;
        pos = m_ListGrid.transform.parent.localPosition;
        pos.y = 0;
        m_ListGrid.transform.parent.localPosition = pos;
        // The parent is expected to carry a UIPanel; without one the next line throws. The clip
        // range centre y is set to -15, and Refresh applies the new clipping at once.
        UIPanel panel = m_ListGrid.transform.parent.GetComponent<UIPanel>();
        Vector4 vec = panel.clipRange;
        vec.y = -15;
        panel.clipRange = vec;
        panel.Refresh();
    }

    /// <summary>
    /// Splits a list reply into its CMD_G_TOPINFO header and its payload. The header bytes are
    /// copied to unmanaged memory and marshalled into a struct; the buffer can be freed right after
    /// because the struct is a managed copy. The remaining bytes are the payload: for example, a
    /// 4-byte header in a 404-byte message leaves 400 bytes. The payload is passed through
    /// CLZF2.DllDecompress when bCompression is nonzero.
    /// </summary>
    private byte[] DecodeNetMsg(byte[] bData)
    {
        int length = System.Runtime.InteropServices.Marshal.SizeOf(typeof(CMD_G_TOPINFO));
        IntPtr ptr = Marshal.AllocHGlobal(length);
        Marshal.Copy(bData, 0, ptr, length);
        CMD_G_TOPINFO data = (CMD_G_TOPINFO)Marshal.PtrToStructure(ptr, typeof(CMD_G_TOPINFO));
        Marshal.FreeHGlobal(ptr);
        byte[] output = new byte[bData.Length - length];
        Array.Copy(bData, length, output, 0, bData.Length - length);
        Debug.Log("compress:" + data.bCompression);
        if (data.bCompression != 0)
        {
            output = CLZF2.DllDecompress(output);
        }

        return output;
    }

    /// <summary>
    /// Routes replies by sub ID. List replies are unwrapped by DecodeNetMsg, parsed from offset 0
    /// into that tab's cache, stamped with the current time and then drawn by the WriteData call at
    /// the end. Reward replies return before that call; challenge failures and battle starts reach
    /// it.
    /// </summary>
    public override void HandleNetMsg(CMD_Net_Mes netData)
    {
        Debug.Log("Recieved Data");

        switch ((CMD_GAME)netData.dwSubID)
        {
            case CMD_GAME.SUB_G_TOP_RANKING_INFO:
                m_NameData = Converter.Bytes2Structs<CMD_G_TopRanking>(DecodeNetMsg(netData.byteData), 0);
                m_iNameDataStamp = GlobalMethod.CalcTotalSeconds(System.DateTime.Now);
                break;

            case CMD_GAME.SUB_G_TOP_GRADE_INFO:
                m_LevelData = Converter.Bytes2Structs<CMD_G_TopGrade>(DecodeNetMsg(netData.byteData), 0);
                m_iLevelDataStamp = GlobalMethod.CalcTotalSeconds(System.DateTime.Now);
                break;

            case CMD_GAME.SUB_G_TOP_FIGHTINGPOWER_INFO:
                m_PowerData = Converter.Bytes2Structs<CMD_G_TopFightingPower>(DecodeNetMsg(netData.byteData), 0);
                m_iPowerDataStamp = GlobalMethod.CalcTotalSeconds(System.DateTime.Now);
                break;

            case CMD_GAME.SUB_G_TOP_FIGHTINGTEAM_INFO:
                m_TeamData = Converter.Bytes2Structs<CMD_G_TopFightingTeam>(DecodeNetMsg(netData.byteData), 0);
                m_iTeamDataStamp = GlobalMethod.CalcTotalSeconds(System.DateTime.Now);
                break;

            case CMD_GAME.SUB_G_TOP_CONTINUOUS_WIN_INFO:
                m_ChainData = Converter.Bytes2Structs<CMD_G_TopContinuousWin>(DecodeNetMsg(netData.byteData), 0);
                m_iChainDataStamp = GlobalMethod.CalcTotalSeconds(System.DateTime.Now);
                break;

            case CMD_GAME.SUB_G_TOP_VIEW_USER_INFO:
                break;

            case CMD_GAME.SUB_G_TOP_FIGHTINGFLAG_INFO:
                m_FlagData = Converter.Bytes2Structs<CMD_G_TopFightingFlag>(DecodeNetMsg(netData.byteData), 0);
                m_iFlagDataStamp = GlobalMethod.CalcTotalSeconds(System.DateTime.Now);
                break;

            case CMD_GAME.SUB_G_TOP_FIGHTING:
                // The raw message goes to BattleMultiplayer.SetTeamPVP before
                // DuplicateMessage.LoadBattle is called.
                BattleMultiplayer.SetTeamPVP(netData);
                DuplicateMessage.LoadBattle();
                break;

            case CMD_GAME.SUB_G_TOP_PLUNDER_INFO:
                m_PlunderData = Converter.Bytes2Structs<CMD_G_TopPlunder>(DecodeNetMsg(netData.byteData), 0);
                m_iPlunderStamp = GlobalMethod.CalcTotalSeconds(System.DateTime.Now);
                break;

            case CMD_GAME.SUB_G_TOP_RETURN_FAIL:
                // Failure replies are parsed straight from the raw bytes, without DecodeNetMsg.
                // The error code selects the text from GSTR.dictTopChallengErrorTxt.
                CMD_G_TopChallengeFail fail = Converter.Bytes2Struct<CMD_G_TopChallengeFail>(netData.byteData);
                switch ((ENUM_TopChallenge)fail.iErrorCode)
                {
                    // Asks for confirmation, showing the cost as an absolute value. On confirm, it
                    // retries through LBChainItem.Challenge with the same target and the signed
                    // iDiamond.
                    case ENUM_TopChallenge.TOPCHANLLENGE_PAY:
                        MessageBox.Show(MessageBox.MB.CONFIRM,
                            UILabelEx.Format(GSTR.dictTopChallengErrorTxt[(ENUM_TopChallenge)fail.iErrorCode], Mathf.Abs(fail.iDiamond)),
                            delegate()
                            {
                                LBChainItem.Challenge(fail.dwDstUserID, fail.iDiamond);
                            }, null);
                        break;
                    case ENUM_TopChallenge.TOPCHALLENGE_TIME:
                        // Appends the remaining time from lLeftTime to the message.
                        Toast.Show(UILabelEx.Get(GSTR.dictTopChallengErrorTxt[(ENUM_TopChallenge)fail.iErrorCode]) + GlobalMethod.GetLeftTime(fail.lLeftTime), null, "DynamicPrefabs/UIToast/Toast");
                        break;
                    default:
                        Toast.Show(UILabelEx.Get(GSTR.dictTopChallengErrorTxt[(ENUM_TopChallenge)fail.iErrorCode]), null, "DynamicPrefabs/UIToast/Toast");
                        break;
                }
                break;

            // 领奖信息
            case CMD_GAME.SUB_G_TOP_REWARD_INFO:
                {
                    // Returns without redrawing the list after parsing the reward status.
                    CMD_G_TopRewardStatus TopReward = Converter.Bytes2Struct<CMD_G_TopRewardStatus>(netData.byteData);
                }
                return;

            // 成功领奖
            case CMD_GAME.SUB_G_TOP_REWARD_SUC:
                {
                    CMD_G_TopRewardReturn TopReturn = Converter.Bytes2Struct<CMD_G_TopRewardReturn>(netData.byteData);

                    // When LeaderboardItemSlot.mObjGetReward is set, the Icon under its Item child
                    // gets the sprite gd_436. The field is then cleared, so a later success
                    // message does not change the same slot again.
                    if (LeaderboardItemSlot.mObjGetReward != null)
                    {
                        Item iScript = LeaderboardItemSlot.mObjGetReward.gameObject.GetComponentInChildren<Item>();

                        Transform findtran;
                        findtran = iScript.gameObject.transform.FindChild("Icon");
                        if (findtran != null)
                        {
                            findtran.GetComponent<UISprite>().spriteName = "gd_436";
                        }

                        LeaderboardItemSlot.mObjGetReward = null;
                    }
                }
                return;

            case CMD_GAME.SUB_G_TOP_REWARD_FAIL:
                // A reward failure returns with no message and no redraw.
                return;
            default:
                break;
        }

        // Every message that reaches here redraws the active tab, except one whose sub ID is
        // 130018.
        if (netData.dwSubID != 130018u)
            WriteData();
    }
}
