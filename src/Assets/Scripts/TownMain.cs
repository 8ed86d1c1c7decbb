/*
 * Builds the town scene hierarchy in code on Awake and keeps the lord's master data in a static
 * field. Awake builds the town first, then shows the opening story for a new lord, reopens the
 * window recorded before a battle and applies visit data, so each of those steps finds the town
 * objects already present. The building manager is created once and kept across scenes.
 * SetMasterInfo writes the master data here and into PlayerData. GetDataByType and SetDataByType
 * read and write single fields, chosen by resource type, on the info passed to them.
 */
using UnityEngine;

/// <summary>
/// 城镇场景：领主数据
/// </summary>
public class TownMain : MonoBehaviour
{
    /// <summary>
    /// Written only by SetMasterInfo and the MasterName setter.
    /// </summary>
    static CMD_G_MasterData m_masterInfo;

    /// <summary>
    /// 内政加成
    /// </summary>
    public static float DomesticRat = 1f;

    public const string GAME_ROOT = "PanelGame";

    void Awake()
    {
        BuildTown();
        // The flag is cleared before the story starts, so the story runs only once per new lord.
        if (ValidateServer.m_bNewLord && !ValidateServer.m_bEntering)
        {
            ValidateServer.m_bNewLord = false;
            OpeningStory.Create();
        }
        if (BattleMain.GetReOpenWndName() != string.Empty)
        {
            MasterWnd.Create(BattleMain.GetReOpenWndName());   // 战斗回城: 打开战斗前记下的窗口, 只开一次
            // The inner assignment empties MasterWnd.lastWindow and passes the empty string on, so
            // one call clears both records.
            BattleMain.SetReOpenWndName(MasterWnd.lastWindow = string.Empty);
        }
        if (PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] != null)
            VisitTown.CheckTownSeekData();  // 探访数据(收到的礼物、被抓的人、旗子)随城镇显示
    }

    /// <summary>
    /// 城镇场景: PanelGame/City(CityMap, WorkerMain, MapLock, ScenceMoveScript) 下
    /// BuildingList(各建筑, 名为 建筑ID+图片名, 带 Colliders、Skin/Sprite、Effect), PanelUI Building(建筑的头顶、进度条、等级), CityEvent(工人、奖励), TownItem(NPC), SeekTownItem/PlunderPanel, MapLocks(各区域的锁).
    /// 自己的建筑数据(BuildingManager)第一次进城时建立, 之后跨场景保留.
    /// </summary>
    void BuildTown()
    {
        // An empty list means this is the first entry to town. Later visits reuse the manager kept
        // alive by DontDestroyOnLoad.
        if (BuildingManager.buildingDataList.Count == 0)
        {
            GameObject manager = new GameObject("BuildingManager");
            DontDestroyOnLoad(manager);
            manager.AddComponent<BuildingManager>();
            BuildingManager.InitAllBuilding();
        }

        Transform root = new GameObject(GAME_ROOT).transform;
        GameObject city = NGUITools.AddChild(root.gameObject);
        city.name = "City";
        city.AddComponent<CityMap>();
        city.AddComponent<ScenceMoveScript>();
        GameObject buildingList = NGUITools.AddChild(city);
        buildingList.name = "BuildingList";
        GameObject panelUI = NGUITools.AddChild(city);
        panelUI.name = "PanelUI Building";
        GameObject cityEvent = NGUITools.AddChild(city);
        cityEvent.name = "CityEvent";
        // NPC(NPCRole.Born), 寻访时被抓的NPC(NPCRole.AddKidnap*)
        NGUITools.AddChild(city).name = "TownItem";
        GameObject seekTownItem = NGUITools.AddChild(city);
        seekTownItem.name = "SeekTownItem";
        NGUITools.AddChild(seekTownItem).name = "PlunderPanel";

        foreach (BuildingDataInfo data in BuildingManager.m_UserBuildingDataList.Values)
        {
            string skin = BuildingDefine.GetTypeDefine(data.iBuildingType).strSkinName;
            // The name is the building ID followed by the skin name with its first letter
            // upper-cased: ID 3 with skin "farm" gives "3Farm". The UI panel below reuses this
            // name, which pairs each building with its panel.
            string name = data.iBuildingID.ToString() + char.ToUpper(skin[0]) + skin.Substring(1);

            GameObject building = NGUITools.AddChild(buildingList);
            building.name = name;
            building.transform.localPosition = CityMap.GetPositon(data.iBuildingID);
            building.AddComponent<BoxCollider>();
            NGUITools.AddChild(building).name = "Colliders";
            NGUITools.AddChild(building).name = "Effect";
            GameObject skinObj = NGUITools.AddChild(building);
            skinObj.name = "Skin";
            NGUITools.AddWidget<UISprite>(skinObj).name = "Sprite";

            GameObject panel = NGUITools.AddChild(panelUI);
            panel.name = name;
            foreach (string child in new string[] { "Centor", "Head", "Time" })
            {
                NGUITools.AddChild(panel).name = child;
            }
            GameObject lv = NGUITools.AddChild(panel);
            lv.name = "LV";
            GameObject nameLv = NGUITools.AddChild(lv);
            nameLv.name = "NameLv";
            NGUITools.AddWidget<UILabel>(nameLv).name = "lbGrade";

            // m_iBuildingID is assigned after AddComponent, so it is already set when Start runs
            // but not during the component's Awake.
            BuildingModel model = building.AddComponent<BuildingModel>();
            model.m_iBuildingID = (E_BuildingID)data.iBuildingID;
        }

        // Added only after every building object exists.
        city.AddComponent<WorkerMain>();

        // 别人的城镇: 对方的信息和回城、掠夺按钮
        if (BuildingManager.GetTownType() != BuildingManager.TownType.Own)
        {
            OtherTownUI.Create(gameObject);
        }

        // 区域锁: 服务器发来已解锁的区域后去掉
        city.AddComponent<MapLock>();
        GameObject mapLocks = NGUITools.AddChild(city);
        mapLocks.name = "MapLocks";
        G_RegionList regions = new G_RegionList();
        ScriptInfo.GetRegionList(ref regions);
        // Creates one lock object per region ID from the script data, named by that ID.
        for (int i = 0; i < regions.iNum; ++i)
        {
            GameObject lockObj = NGUITools.AddChild(mapLocks);
            lockObj.name = regions.iRegionList[i].ToString();
            lockObj.AddComponent<BoxCollider>();
            lockObj.AddComponent<LockItem>().m_iLockID = regions.iRegionList[i];
        }
    }

    public static CMD_G_MasterData MasterInfo
    {
        get { return m_masterInfo; }
    }

    public static string MasterName
    {
        // A null nickname reads as empty. The setter changes only m_masterInfo and leaves
        // PlayerData.MyData as it was.
        get { return Converter.RealTrim(m_masterInfo.cNickName ?? string.Empty); }
        set { m_masterInfo.cNickName = value; }
    }

    public static CMD_G_MasterData GetMasterInfo()
    {
        return m_masterInfo;
    }

    /// <summary>
    /// With bUpdate false, the data is stored in both places, but there is no log and no main-UI
    /// refresh.
    /// </summary>
    public static void SetMasterInfo(CMD_G_MasterData info, bool bUpdate = true)
    {
        m_masterInfo = info;
        PlayerData.MyData[PlayerData.SDIC.MASTER] = info;   // 领主数据只此一份: PlayerData 里的与这里的同时写
        if (bUpdate)
        {
            Debug.Log(string.Format("Master {0}: grade {1}, gold {2}, diamond {3}", MasterName, info.iGrade, info.iGold, info.iDiamond));
            MainUI.UpdateLayout(null);  // 等级变了, 主界面按等级开启的按钮跟着变
        }
    }

    /// <summary>
    /// 按资源类型(ScriptInfo.VALUE_TYPE_*)取领主数据
    /// </summary>
    public static int GetDataByType(ref CMD_G_MasterData info, int iType)
    {
        // Any unlisted type returns 0. VALUE_TYPE_CIVILIXP reads iCiviliNum.
        switch (iType)
        {
            case ScriptInfo.VALUE_TYPE_GOLD: return info.iGold;
            case ScriptInfo.VALUE_TYPE_DIAMOND: return info.iDiamond;
            case ScriptInfo.VALUE_TYPE_WORKER: return info.iWorker;
            case ScriptInfo.VALUE_TYPE_FOOD: return info.iFood;
            case ScriptInfo.VALUE_TYPE_STAMINA: return info.iStamina;
            case ScriptInfo.VALUE_TYPE_TALENTNUM: return info.iPotential;
            case ScriptInfo.VALUE_TYPE_MASTERLEVEL: return info.iGrade;
            case ScriptInfo.VALUE_TYPE_RANKLEVEL: return info.iRank;
            case ScriptInfo.VALUE_TYPE_CIVILILEVEL: return info.iCiviliGrade;
            case ScriptInfo.VALUE_TYPE_MASTERXP: return info.iGradeXp;
            case ScriptInfo.VALUE_TYPE_RANKXP: return info.iRankXp;
            case ScriptInfo.VALUE_TYPE_CIVILIXP: return info.iCiviliNum;
        }
        return 0;
    }

    /// <summary>
    /// 按资源类型设领主数据，返回与原值之差
    /// </summary>
    public static int SetDataByType(int iType, int iValue, ref CMD_G_MasterData info)
    {
        // Returns the change: gold of 100 set to 250 returns 150. An unlisted type changes no
        // field and returns iValue, because its old value reads as 0. Only info is modified;
        // SetMasterInfo is needed to store it.
        int iOld = GetDataByType(ref info, iType);
        switch (iType)
        {
            case ScriptInfo.VALUE_TYPE_GOLD: info.iGold = iValue; break;
            case ScriptInfo.VALUE_TYPE_DIAMOND: info.iDiamond = iValue; break;
            case ScriptInfo.VALUE_TYPE_WORKER: info.iWorker = iValue; break;
            case ScriptInfo.VALUE_TYPE_FOOD: info.iFood = iValue; break;
            case ScriptInfo.VALUE_TYPE_STAMINA: info.iStamina = iValue; break;
            case ScriptInfo.VALUE_TYPE_TALENTNUM: info.iPotential = iValue; break;
            case ScriptInfo.VALUE_TYPE_MASTERLEVEL: info.iGrade = iValue; break;
            case ScriptInfo.VALUE_TYPE_RANKLEVEL: info.iRank = iValue; break;
            case ScriptInfo.VALUE_TYPE_CIVILILEVEL: info.iCiviliGrade = iValue; break;
            case ScriptInfo.VALUE_TYPE_MASTERXP: info.iGradeXp = iValue; break;
            case ScriptInfo.VALUE_TYPE_RANKXP: info.iRankXp = iValue; break;
            case ScriptInfo.VALUE_TYPE_CIVILIXP: info.iCiviliNum = iValue; break;
        }
        return iValue - iOld;
    }
}
