/*
 * Handles the resource-grab feature's messages on the game connection. Start registers each sub
 * message of MAIN_G_RES_GRAB that the switch in HandleNetMsg handles. The static Send methods
 * serialize request structs with Converter and send them under the same main id. Each server reply
 * updates the shared ResourceSpotData for the spot, found by scene and spot id. UpdateSpot then
 * refreshes the spot panel, the portal state and, if it is open, the map window kept in m_map.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 资源争夺的网络消息：发送占领、生产、收获、放弃的申请，处理服务器的资源点消息
/// </summary>
public class ResourceGrabNetMsg : GameMsgHandler
{
    /// <summary>
    /// Maps occupy failure codes to the text Toast.Error shows for the iLostCode in the failure
    /// reply.
    /// </summary>
    private static readonly XMap<ENUM_RES_SPOT_OCCUPY_LOST, string> m_dictOccupyLost = new XMap<ENUM_RES_SPOT_OCCUPY_LOST, string>()
        {
            {ENUM_RES_SPOT_OCCUPY_LOST.OCCUPY_LOST_LEVEL, "禁止互殴"},
            {ENUM_RES_SPOT_OCCUPY_LOST.OCCUPY_LOST_TEAMLEADER, "您不是队长，无权进行此操作！"},
            {ENUM_RES_SPOT_OCCUPY_LOST.OCCUPY_LOST_PROTECTTIME, "资源点处于保护期"},
            {ENUM_RES_SPOT_OCCUPY_LOST.OCCUPY_LOST_FULLLIMIT, "您战队的资源点数已达到上限"},
            {ENUM_RES_SPOT_OCCUPY_LOST.OCCUPY_LOST_RESLESS, "您的战队食物不足！"},
            {ENUM_RES_SPOT_OCCUPY_LOST.OCCUPY_LOST_OCCUPY, "资源点已被占领"},
            {ENUM_RES_SPOT_OCCUPY_LOST.OCCUPY_LOST_GRADE, "队长等级不符合要求"},
            {ENUM_RES_SPOT_OCCUPY_LOST.OCCUPY_LOST_DIAMOD, "钻石不足"},
            {ENUM_RES_SPOT_OCCUPY_LOST.OCCUPY_LOST_RESTYPE_ERR, "资源类型不符"},
        };

    /// <summary>
    /// Messages for the iLostCode in a failed production reply.
    /// </summary>
    private static readonly XMap<ENUM_RES_SPOT_PRODUCT_LOSE, string> m_dictProductLost = new XMap<ENUM_RES_SPOT_PRODUCT_LOSE, string>()
        {
            {ENUM_RES_SPOT_PRODUCT_LOSE.SPOT_PRODUCT_LOSE_TEAM, "生产失败"},
            {ENUM_RES_SPOT_PRODUCT_LOSE.SPOT_PRODUCT_LOSE_USER_NOT_IN_TEAM, "您不在战队中"},
            {ENUM_RES_SPOT_PRODUCT_LOSE.SPOT_PRODUCT_LOSE_RES_NOT_FIND, "资源点资源不足"},
        };

    /// <summary>
    /// Messages for the iLoseCode in a failed give-up reply.
    /// </summary>
    private static readonly XMap<ENUM_RES_SPOT_GIVEUP_FAIL, string> m_dictGiveUpFail = new XMap<ENUM_RES_SPOT_GIVEUP_FAIL, string>()
        {
            {ENUM_RES_SPOT_GIVEUP_FAIL.SPOT_GIVEUP_LOSE_TEAMLEADER, "您不是队长，无权进行此操作！"},
            {ENUM_RES_SPOT_GIVEUP_FAIL.SPOT_GIVEUP_LOSE_NO_TEAM, "您不在战队中"},
            {ENUM_RES_SPOT_GIVEUP_FAIL.SPOT_GIVEUP_LOSE_SPOT, "资源点已不属于您的战队"},
        };

    void Start()
    {
        // Each registration here needs a matching case in HandleNetMsg, or that message reaches
        // this handler and is ignored.
        RegisterNetEvent(CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_SCENCE_INFO);
        RegisterNetEvent(CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_OCCUPY_APPLY_SUC);
        RegisterNetEvent(CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_OCCUPY_APPLY_FALSE);
        RegisterNetEvent(CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_OCCUPY_CHANGE);
        RegisterNetEvent(CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_PRODUCT_INFO);
        RegisterNetEvent(CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_PRODUCT_APPLY_SUC);
        RegisterNetEvent(CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_PRODUCT_APPLY_LOST);
        RegisterNetEvent(CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_HARVEST_APPLY_SUC);
        RegisterNetEvent(CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_HARVEST_APPLY_LOST);
        RegisterNetEvent(CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_GIVEUP_APPLY_SUC);
        RegisterNetEvent(CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_GIVEUP_APPLY_FAIL);
        RegisterNetEvent(CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_DEPEND_APPLY_SUC_POST);
        RegisterNetEvent(CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_ACTIVE_OPEN);
        RegisterNetEvent(CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_ACTIVE_CLOSE);
    }

    /// <summary>
    /// 资源点地图：传送门打开的窗口，每个资源点一个 SpotItem(名为资源点的 key)
    /// </summary>
    public const string MAP_PATH = "ResourceGrab/ResourceGrabMap";
    /// <summary>
    /// 资源争夺场景(只有一个场景；CMD_G_ResSenceApply.iAreaID 只用于多场景时[预留])
    /// </summary>
    public const int SCENCE_ID = 1;

    /// <summary>
    /// The open map window, or null when none has been created. UpdateSpot only touches SpotItems
    /// while it is set.
    /// </summary>
    private static GameObject m_map = null;

    /// <summary>
    /// 传送门：打开资源点地图，申请进入资源争夺场景，服务器回复场景里的资源点
    /// </summary>
    public static void OpenMap()
    {
        // The scene request is sent only after the window exists, so the SCENCE_INFO reply can add
        // its SpotItems to m_map.
        MasterWnd.Create(MAP_PATH, null, delegate(GameObject go)
        {
            m_map = go;
            SendScenceApply(SCENCE_ID);
        });
    }

    #region 发送申请
    private static uint MyUserID()
    {
        return PlayerData.MyData.UserID;
    }

    /// <summary>
    /// Shared by the production, harvest and give-up requests, which send the same fields and
    /// differ only in sub id.
    /// </summary>
    private static void SendSpotApply(CMD_GAME sub, uint dwTeamID, int iScenceID, int iSpotID)
    {
        CMD_G_ResSpotApply apply = new CMD_G_ResSpotApply();
        apply.dwUserID = MyUserID();
        apply.dwTeamID = dwTeamID;
        apply.iScenceID = iScenceID;
        apply.iSpotID = iSpotID;
        // HandleGameNetMessage queues this when the game connection isn't ready and sends it once
        // connected.
        HandleGameNetMessage.SendNetData(Converter.Struct2Bytes(apply), CMD_GAME.MAIN_G_RES_GRAB, sub);
    }

    /// <summary>
    /// 申请进入资源争夺场景
    /// </summary>
    public static void SendScenceApply(int iSceneID)
    {
        CMD_G_ResSenceApply apply = new CMD_G_ResSenceApply();
        apply.dwUserID = MyUserID();
        apply.iSceneID = iSceneID;
        HandleGameNetMessage.SendNetData(Converter.Struct2Bytes(apply), CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_SCENCE_APPLE);
    }

    /// <summary>
    /// 占领申请
    /// </summary>
    /// <param name="iResType">强攻消耗的资源，0 为直接占领</param>
    public static void SendOccupyApply(int iScenceID, int iSpotID, uint dwTeamID, int iResType)
    {
        CMD_G_ResSpotOccupyApply apply = new CMD_G_ResSpotOccupyApply();
        apply.dwUserID = MyUserID();
        apply.iScenceID = iScenceID;
        apply.iSpotID = iSpotID;
        apply.dwTeamID = dwTeamID;
        // Zero means a plain occupy. Other values name the resource spent to force the attack.
        apply.iResType = iResType;
        HandleGameNetMessage.SendNetData(Converter.Struct2Bytes(apply), CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_OCCUPY_APPLY);
    }

    /// <summary>
    /// 开始生产
    /// </summary>
    public static void SendProductApply(uint dwTeamID, int iScenceID, int iSpotID)
    {
        SendSpotApply(CMD_GAME.SUB_G_RESSPOT_PRODUCT_APPLY, dwTeamID, iScenceID, iSpotID);
    }

    /// <summary>
    /// 收取产出
    /// </summary>
    public static void SendHarvestApply(uint dwTeamID, int iScenceID, int iSpotID)
    {
        SendSpotApply(CMD_GAME.SUB_G_RESSPOT_HARVEST_APPLY, dwTeamID, iScenceID, iSpotID);
    }

    /// <summary>
    /// 放弃资源点
    /// </summary>
    public static void SendGiveUpApply(uint dwTeamID, int iScenceID, int iSpotID)
    {
        SendSpotApply(CMD_GAME.SUB_G_RESSPOT_GIVEUP_APPLY, dwTeamID, iScenceID, iSpotID);
    }

    /// <summary>
    /// 设置防守阵容和胜利宣言
    /// </summary>
    public static void SendDependApply(uint dwTeamID, int iScenceID, int iSpotID, int[] iDependPlayers, string cVictorySign)
    {
        CMD_G_ResSpotDependApply apply = new CMD_G_ResSpotDependApply();
        apply.dwUserID = MyUserID();
        apply.dwTeamID = dwTeamID;
        apply.iScenceID = iScenceID;
        apply.iSpotID = iSpotID;
        // The defender array and the victory text are marshaled by the struct's own layout during
        // Struct2Bytes.
        apply.iDependPlayers = iDependPlayers;
        apply.cVictorySign = cVictorySign;
        HandleGameNetMessage.SendNetData(Converter.Struct2Bytes(apply), CMD_GAME.MAIN_G_RES_GRAB, CMD_GAME.SUB_G_RESSPOT_DEPEND_APPLY);
    }
    #endregion 发送申请

    #region 服务器消息
    public override void HandleNetMsg(CMD_Net_Mes netData)
    {
        // Sub ids that aren't listed fall through and are ignored.
        switch ((CMD_GAME)netData.dwSubID)
        {
            case CMD_GAME.SUB_G_RESSPOT_SCENCE_INFO:
                RecvScenceInfo(netData.byteData);
                break;
            case CMD_GAME.SUB_G_RESSPOT_OCCUPY_APPLY_SUC:
                Toast.Show(UILabelEx.Get("占领成功"));
                break;
            case CMD_GAME.SUB_G_RESSPOT_OCCUPY_APPLY_FALSE:
                // The failure payload is decoded and its code is looked up in the occupy map for
                // the toast text.
                Toast.Error(m_dictOccupyLost, Converter.Bytes2Struct<CMD_G_ResSpotOccupyApplyLost>(netData.byteData).iLostCode);
                break;
            case CMD_GAME.SUB_G_RESSPOT_OCCUPY_CHANGE:
                RecvOccupyChange(netData.byteData);
                break;
            case CMD_GAME.SUB_G_RESSPOT_PRODUCT_INFO:
            // The periodic production update and a successful production request carry the same
            // payload and take the same path.
            case CMD_GAME.SUB_G_RESSPOT_PRODUCT_APPLY_SUC:
                RecvProduct(netData.byteData);
                break;
            case CMD_GAME.SUB_G_RESSPOT_PRODUCT_APPLY_LOST:
                Toast.Error(m_dictProductLost, Converter.Bytes2Struct<CMD_G_ResSpotApplyLost>(netData.byteData).iLostCode);
                break;
            case CMD_GAME.SUB_G_RESSPOT_HARVEST_APPLY_SUC:
                RecvHarvest(netData.byteData);
                break;
            case CMD_GAME.SUB_G_RESSPOT_HARVEST_APPLY_LOST:
                Toast.Show(UILabelEx.Get("收取失败"));
                break;
            case CMD_GAME.SUB_G_RESSPOT_GIVEUP_APPLY_SUC:
                RecvGiveUp(netData.byteData);
                break;
            case CMD_GAME.SUB_G_RESSPOT_GIVEUP_APPLY_FAIL:
                Toast.Error(m_dictGiveUpFail, Converter.Bytes2Struct<CMD_G_ResSpotGiveUpFaiL>(netData.byteData).iLoseCode);
                break;
            case CMD_GAME.SUB_G_RESSPOT_DEPEND_APPLY_SUC_POST:
                RecvDepend(netData.byteData);
                break;
            case CMD_GAME.SUB_G_RESSPOT_ACTIVE_OPEN:
                RecvActive(netData.byteData, true);
                break;
            case CMD_GAME.SUB_G_RESSPOT_ACTIVE_CLOSE:
                RecvActive(netData.byteData, false);
                break;
        }
    }

    /// 资源点变化：刷新资源点界面、地图上的资源点和传送门的头顶状态
    static void UpdateSpot(ResourceSpotData spot)
    {
        // The panel and the portal are refreshed even when the map isn't open.
        ResourceSpotPanel.UpdateSpot(spot);
        BuildingModel.SDoorUpdateState();
        if (null == m_map)
        {
            return;
        }
        // SpotItems are named after the spot key, so the first child with a matching name is
        // updated.
        foreach (SpotItem item in m_map.GetComponentsInChildren<SpotItem>())
        {
            if (item.name == spot.GetKey().ToString())
            {
                item.UpdateItem();
                return;
            }
        }
        // No item exists yet for this key, so a new one is added to the map.
        SpotItem.Create(m_map, spot, null);
    }

    /// 进入场景时的资源点信息
    void RecvScenceInfo(byte[] data)
    {
        // The payload is split into as many CMD_G_ResSpotInfo records as fit whole. An empty
        // payload gives no records.
        CMD_G_ResSpotInfo[] spots = Converter.Bytes2Structs<CMD_G_ResSpotInfo>(data);
        if (null == spots)
        {
            return;
        }
        foreach (CMD_G_ResSpotInfo info in spots)
        {
            UpdateSpot(ResourceSpotData.UpdateSpot(info));
        }
    }

    /// 资源点归属改变
    void RecvOccupyChange(byte[] data)
    {
        CMD_G_ResSpotOccupyChange change = Converter.Bytes2Struct<CMD_G_ResSpotOccupyChange>(data);
        // Spots are looked up by scene id plus spot id, the same pair the requests send.
        ResourceSpotData spot = ResourceSpotData.GetSpot(change.iScenceID, change.iSpotID);
        spot.SetTeam(change.teamInfo);
        UpdateSpot(spot);
    }

    /// 生产状态
    void RecvProduct(byte[] data)
    {
        CMD_G_ResSpotProduct product = Converter.Bytes2Struct<CMD_G_ResSpotProduct>(data);
        ResourceSpotData spot = ResourceSpotData.GetSpot(product.iScenceID, product.iSpotID);
        spot.SetProduct(product);
        UpdateSpot(spot);
    }

    /// 收获成功：产出飘到战队按钮上
    void RecvHarvest(byte[] data)
    {
        CMD_G_ResSpotHarvestSuc harvest = Converter.Bytes2Struct<CMD_G_ResSpotHarvestSuc>(data);
        ResourceSpotData spot = ResourceSpotData.GetSpot(harvest.iScenceID, harvest.iSpotID);
        G_NomalValue nValue = spot.GetProductValue();
        // The product value for the floating tip gets its count from the server's harvested
        // output.
        nValue.iCount = harvest.iOutput;
        spot.SetHarvested(harvest.iStatuts);
        UpdateSpot(spot);
        SpotProductTip.Create(nValue);
    }

    /// 放弃成功：资源点回到野怪手中
    void RecvGiveUp(byte[] data)
    {
        CMD_G_ResSpotGiveUpSuc giveUp = Converter.Bytes2Struct<CMD_G_ResSpotGiveUpSuc>(data);
        ResourceSpotData spot = ResourceSpotData.GetSpot(giveUp.iScenceID, giveUp.iSpotID);
        // An empty team record clears the owner, returning the spot to its unowned state.
        spot.SetTeam(new ResFightTeamInfo());
        UpdateSpot(spot);
        Toast.Show(UILabelEx.Get("已放弃资源点"));
    }

    /// 防守阵容
    void RecvDepend(byte[] data)
    {
        CMD_G_ResSpotDependPost depend = Converter.Bytes2Struct<CMD_G_ResSpotDependPost>(data);
        ResourceSpotData spot = ResourceSpotData.GetSpot(depend.iScenceID, depend.iSpotID);
        spot.SetDepend(depend.dependPlayersInfo, depend.cVictorySign);
        UpdateSpot(spot);
    }

    /// 资源点活动(爆发)开启、结束
    void RecvActive(byte[] data, bool bActive)
    {
        // Open and close share one payload layout and differ only in the flag passed to SetActive.
        CMD_G_ResActiveOpen active = Converter.Bytes2Struct<CMD_G_ResActiveOpen>(data);
        ResourceSpotData spot = ResourceSpotData.GetSpot(active.iScenceID, active.iSpotID);
        spot.SetActive(bActive);
        UpdateSpot(spot);
    }
    #endregion 服务器消息
}
