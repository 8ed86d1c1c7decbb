/*
 * Shows a popup that describes one resource spot and lets the player act on it. Create opens the
 * window through MasterWnd2 with the spot data. Ready casts that data and calls InitPanel, which
 * binds the spot and calls UpdateDisplayIn to choose one of three layouts: a monster spot, a spot
 * held by the player's own team, or a spot held by another team. Each layout fills the labels,
 * costs and timers, shows its own set of buttons and fills the depend slots. Button handlers
 * registered in Awake check leadership and resources before sending requests through
 * ResourceGrabNetMsg. A static instance, set in Awake and cleared in OnDestroy, lets UpdateSpot
 * refresh an open panel from outside.
 */
using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// 资源点界面
/// </summary>
public class ResourceSpotPanel : BaseResourceGrabPopup {

    /// <summary>
    /// 资源点名字
    /// </summary>
    public UILabel m_lbSpotName;
    /// <summary>
    /// 资源点产出
    /// </summary>
    public PropItem m_propGoldPer;
    /// <summary>
    /// 资源点剩余产出
    /// </summary>
    public PropItem m_propGoldCur;
    /// <summary>
    /// 资源点占领消耗
    /// </summary>
    public PropItem m_propFoodOrWorker;
    /// <summary>
    /// 占领消耗提示
    /// </summary>
    public UILabel m_lbCostTip;
    /// <summary>
    /// 队伍名字
    /// </summary>
    public UILabel m_lbTeamName;
    /// <summary>
    /// 胜利宣言
    /// </summary>
    public UILabel m_lbVictorySign;


    /// <summary>
    /// 资源点保护时间
    /// </summary>
    public CityTime m_protectTime;
    /// <summary>
    /// 资源点占领时间
    /// </summary>
    public CityTime m_occupyTime;

    /// <summary>
    /// 队伍依附武将表
    /// </summary>
    public DependItem[] m_dependPlayers = new DependItem[3];
    /// <summary>
    /// 占领按钮
    /// </summary>
    public GameObject m_btOccupy;
    /// <summary>
    /// 生产开始按钮
    /// </summary>
    public GameObject m_btProduct;
    /// <summary>
    /// 生产终止按钮
    /// </summary>
    public GameObject m_btProductStop;
    /// <summary>
    /// 设置出战阵容按钮
    /// </summary>
    public GameObject m_btDepend;
    /// <summary>
    /// 放弃点按钮
    /// </summary>
    public GameObject m_btGiveUp;

    /// <summary>
    /// 出产界面
    /// </summary>
    public GameObject m_productPanel;

    public GameObject m_btClose;

    /// <summary>
    /// 资源点图标
    /// </summary>
    public UISprite m_spSpotIcon;

    /// <summary>
    /// Parent of m_protectTime. SetProtectTime looks it up on its first call and reuses it after
    /// that.
    /// </summary>
    private GameObject m_objProtectTime;

    /// <summary>
    /// The spot this panel shows. Once it is set, InitPanel ignores any spot that compares unequal
    /// to it.
    /// </summary>
    private ResourceSpotData m_spotData = null;

    /// <summary>
    /// The panel whose Awake ran last. It is null when no panel exists, and then the static
    /// UpdateSpot calls do nothing.
    /// </summary>
    private static ResourceSpotPanel m_hInstance = null;

    /// <summary>
    /// Opens the panel and passes spotData along as the window parameter.
    /// </summary>
    public static void Create(ResourceSpotData spotData)
    {
        MasterWnd2.Create("ResourceGrab/ResourceSpotPanel", null, spotData, EventBlocker.EventBlockType.Cancel);
    }

    private void Ready(object param)
    {
        // The parameter must be a ResourceSpotData. Any other type makes this cast throw
        // InvalidCastException.
        ResourceSpotData spotData = (ResourceSpotData)param;

        InitPanel(spotData);
    }

    private void Awake()
    {
        // The strings name the Click handler methods below, so they must stay in step with those
        // method names.
        GlobalMethod.RegistObjectMessage(m_btOccupy, gameObject, "ClickOccupy");
        GlobalMethod.RegistObjectMessage(m_btProduct, gameObject, "ClickProduct");
        GlobalMethod.RegistObjectMessage(m_btProductStop, gameObject, "ClickProductStop");
        GlobalMethod.RegistObjectMessage(m_btDepend, gameObject, "ClickDepend");
        GlobalMethod.RegistObjectMessage(m_btGiveUp, gameObject, "ClickGiveUp");
        GlobalMethod.RegistObjectMessage(m_btClose, gameObject, "ClickClose");

        m_hInstance = this;

        // This replaces the inspector value of m_productPanel with the parent of the occupy timer.
        // That parent is the group the layouts show and hide.
        m_productPanel = m_occupyTime.transform.parent.gameObject;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    private void InitPanel(ResourceSpotData spotData)
    {
        // When a spot is already bound, a call for a different spot returns without changing
        // anything. The first call, or a call with the same spot, rebinds and redraws.
        if (null != m_spotData && m_spotData != spotData)
        {
            return;
        }

        m_spotData = spotData;

        UpdateDisplayIn();
    }

    public static void UpdateSpot(ResourceSpotData spotData)
    {
        if (null != m_hInstance)
        {
            m_hInstance.InitPanel(spotData);
        }
    }

    /// <summary>
    /// Redraws the open panel from its bound spot, for when that spot's data has changed in place.
    /// </summary>
    public static void UpdateSpot()
    {
        if (null != m_hInstance)
        {
            m_hInstance.InitPanel(m_hInstance.m_spotData);
        }
    }

    /// <summary>
    /// Sets the icon, then picks one layout. The monster test runs first, so a monster spot is
    /// never drawn as the player's own, even if IsMine is also true.
    /// </summary>
    public override void UpdateDisplayIn()
    {
        m_spSpotIcon.spriteName = m_spotData.GetIconName();
        m_spSpotIcon.MakePixelPerfect();
        if (m_spotData.IsMonster())
        {
            SetMonsterStatus();
        }
        else if (m_spotData.IsMine())
        {
            SetMineTeamStatus();
        }
        else
        {
            SetOtherTeamStatus();
        }
    }

    /// <summary>
    /// 设置保护时间显示
    /// </summary>
    /// <param name="bActive"></param>
    private void SetProtectTime(bool bActive, int iTime)
    {
        // The label's parent is the group that gets shown or hidden. It is looked up once and
        // cached.
        if (null == m_objProtectTime)
        {
            m_objProtectTime = m_protectTime.transform.parent.gameObject;
        }
        // SetActive is called only when the state actually changes.
        if (bActive != m_objProtectTime.activeSelf)
        {
            m_objProtectTime.SetActive(bActive);
        }
        if (bActive)
        {
            // The time is written only when the group is visible, so a hidden timer keeps its last
            // value.
            m_protectTime.SetTime(iTime);
        }
    }
    /// <summary>
    /// 初始化依附玩家单位
    /// </summary>
    private void InitDependItem()
    {
        // Monster spots take their defenders from the quality table. Team spots take theirs from
        // the spot's depend members.
        if (m_spotData.IsMonster())
        {
            G_ResourceQuality qualityData = m_spotData.GetQuality();
            int index = 0;
            // Nonzero monster IDs fill slots from the front, in order. For example, IDs 11, 0, 12
            // put 11 in slot 0 and 12 in slot 1, and slot 2 is not touched. The index check stops
            // at the array length.
            if (index < m_dependPlayers.Length && qualityData.iMonsterID1 != 0)
            {
                m_dependPlayers[index++].Init((uint)qualityData.iMonsterID1);
            }
            if (index < m_dependPlayers.Length && qualityData.iMonsterID2 != 0)
            {
                m_dependPlayers[index++].Init((uint)qualityData.iMonsterID2);
            }
            if (index < m_dependPlayers.Length && qualityData.iMonsterID3 != 0)
            {
                m_dependPlayers[index++].Init((uint)qualityData.iMonsterID3);
            }
        }
        else
        {
            ResFightTeamMemInfo[] infos = m_spotData.GetDependMem();
            // Slot i shows member i. This method does not touch slots past infos.Length.
            for (int i = 0; i < infos.Length; ++i)
            {
                m_dependPlayers[i].Init(infos[i]);
            }
        }
    }
    /// <summary>
    /// 设置均匀每小时产出
    /// </summary>
    private void SetProductPer()
    {
        G_NomalValue nValue = m_spotData.GetProductValue();
        // The shown count comes from GetProductCount, not from the product value's own count.
        nValue.iCount = m_spotData.GetProductCount();
        m_propGoldPer.SetInfoNew(nValue, 30, 30, string.Empty, false);
        // Appends the interval in whole minutes using integer division. An iInterval of 3600 gives
        // 60, and 90 gives 1.
        m_propGoldPer.m_labelNum.text += " " + UILabelEx.Format("/每{0}分钟", m_spotData.GetQuality().iInterval / 60);
    }

    /// <summary>
    /// 设置当前产出
    /// </summary>
    private void SetProductCur()
    {
        G_NomalValue nValue = m_spotData.GetProductValue();
        // Shows the product value with its count unchanged, unlike SetProductPer, which replaces
        // the count.
        m_propGoldCur.SetInfoNew(nValue, 30, 30, string.Empty, false);
    }

    /// <summary>
    /// 设置野怪状态
    /// </summary>
    private void SetMonsterStatus()
    {
        bool bNomal = m_spotData.IsNomal();
        // The spot name is prefixed with the formatted spot ID. A spot that is not normal also
        // gets the 爆发中 suffix.
        m_lbSpotName.text = GlobalMethod.getIDStr(m_spotData.GetID()) + m_spotData.GetSpotName();

        if (!bNomal)
        {
            m_lbSpotName.text += "（爆发中）";
        }

        SetProductPer();

        // 占领消耗
        m_lbCostTip.text = "占领消耗：";
        // The cost item is built fresh with a fixed type and ID, and its count is the negated
        // GetFoodCost. All three layouts build it the same way.
        G_NomalValue nValue = new G_NomalValue();
        nValue.iType = 1;
        nValue.iID = 4;
        nValue.iCount = -m_spotData.GetFoodCost();
        m_propFoodOrWorker.SetInfoNew(nValue, 30, 30, string.Empty, true);

        // 队伍所有者
        m_lbTeamName.text = "[00ff00]当前可占领[-]";

        m_lbVictorySign.text = "我是野怪我怕谁!";

        // 保护时间
        SetProtectTime(false,0);

        //当前占领时间
        m_occupyTime.SetTime(m_spotData.GetOccupyLeftTime());

        // 出产状态显示
        m_btOccupy.SetActive(true);
        // Monster layout: only the occupy button is shown, and the whole production group is
        // hidden.
        m_btProduct.SetActive(false);
        m_btProductStop.SetActive(false);
        m_btDepend.SetActive(false);
        m_btGiveUp.SetActive(false);
        m_productPanel.SetActive(false);

        // Filled last, from the monster IDs in the quality table.
        InitDependItem();
    }

    /// <summary>
    /// 设置其他施政堂状态
    /// </summary>
    private void SetOtherTeamStatus()
    {
        bool bNomal = m_spotData.IsNomal();
        m_lbSpotName.text = GlobalMethod.getIDStr(m_spotData.GetID()) + m_spotData.GetSpotName();

        if (!bNomal)
        {
            m_lbSpotName.text += "（爆发中）";
        }
    
        SetProductPer();

        // 占领消耗
        m_lbCostTip.text = "占领消耗：";
        G_NomalValue nValue = new G_NomalValue();
        nValue.iType = 1;
        nValue.iID = 4;
        nValue.iCount = -m_spotData.GetFoodCost();
        m_propFoodOrWorker.SetInfoNew(nValue, 30, 30, string.Empty, true);

        // 队伍所有者
        m_lbTeamName.text = "[ff0000]" + m_spotData.GetTeamName() + "[-]";

        m_lbVictorySign.text = m_spotData.GetVectorySign();

        // 保护时间
        SetProtectTime(true, m_spotData.GetProtectLeftTime());

        //当前占领时间
        m_occupyTime.SetTime(m_spotData.GetOccupyLeftTime());

        // 出产状态显示
        m_btOccupy.SetActive(true);
        // On another team's spot, occupy is the only button offered.
        m_btProduct.SetActive(false);
        m_btProductStop.SetActive(false);
        m_btDepend.SetActive(false);
        m_btGiveUp.SetActive(false);
        // The production group is shown with its timers, but the current-output item is hidden
        // just below.
        m_productPanel.SetActive(true);

        m_propGoldCur.gameObject.SetActive(false);

        InitDependItem();
    }

    /// <summary>
    /// 设置自身施政堂状态
    /// </summary>
    private void SetMineTeamStatus()
    {
        bool bNomal = m_spotData.IsNomal();
        m_lbSpotName.text = GlobalMethod.getIDStr(m_spotData.GetID()) + m_spotData.GetSpotName();

        if (!bNomal)
        {
            m_lbSpotName.text += "（爆发中）";
        }

        SetProductPer();

        // 占领消耗
        m_lbCostTip.text = "占领消耗：";
        G_NomalValue nValue = new G_NomalValue();
        nValue.iType = 1;
        nValue.iID = 4;
        nValue.iCount = -m_spotData.GetFoodCost();
        m_propFoodOrWorker.SetInfoNew(nValue, 30, 30, string.Empty, true);

        // 队伍所有者
        m_lbTeamName.text = "[0000ff]" + m_spotData.GetTeamName() + "[-]";

        m_lbVictorySign.text = m_spotData.GetVectorySign();

        // 保护时间
        SetProtectTime(true, m_spotData.GetProtectLeftTime());

        //当前占领时间
        m_occupyTime.SetTime(m_spotData.GetOccupyLeftTime());

        // 出产状态显示
        m_btOccupy.SetActive(false);
        // The produce button appears only when the status is SPOT_FULL. In every other status it
        // is hidden.
        if (ENUM_RES_SPOT_STATUS.SPOT_FULL == m_spotData.GetStatus())
        {
            m_btProduct.SetActive(true);
        }
        else
        {
            m_btProduct.SetActive(false);
        }
        m_btProductStop.SetActive(false);
        // Owner layout: setting the lineup and giving up are shown, and occupying is not.
        m_btDepend.SetActive(true);
        m_btGiveUp.SetActive(true);
        m_productPanel.SetActive(true);

        // Current output is filled only in the owner layout.
        SetProductCur();
        InitDependItem();
    }

    /// <summary>
    /// 强制占领
    /// </summary>
    private void ClickOccupy()
    {
        // The checks run in a fixed order: region fully open, caller is leader, enough team food,
        // free spot capacity, then protection. Each failure shows a toast and stops.
        ResourceRegionData region = m_spotData.GetScenceData().GetRegionData();
        if (!region.IsAllOpen())
        {
            Toast.Show(UILabelEx.Get("队长等级不符合要求"));
            return;
        }
        if (!m_spotData.IsLeader())
        {
            Toast.Show(UILabelEx.Get("您不是队长，无权进行此操作！"));
            return;
        }
        CMD_G_FightTeamBase baseMsg = ClanData.MyData.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO);
        Debug.Log(baseMsg.iResource);
        // Food is checked only for normal spots. GetFoodCost is negated before the compare, so a
        // cost of -50 against an iResource of 30 gives 50 > 30 and is refused.
        if (m_spotData.IsNomal() && (-m_spotData.GetFoodCost()) > baseMsg.iResource)
        {
            Toast.Show(UILabelEx.Get("您的战队食物不足！"));
            return;
        }
        //------加载战队等级来获取战队资源点数
        List<ResourceSpotData> spots = ResourceSpotData.GetMySpot();
        // The spot cap comes from the upgrade row for the team's current grade. Holding that many
        // spots or more blocks another occupy.
        G_FightTeamUpgrade teamUpgrade = FightTeamStructs.GetFightTeamUpgrade(baseMsg.iGrade, 1);
        if (spots.Count >= teamUpgrade.iResoureSpot)
        {
            Toast.Show(UILabelEx.Get("您战队的资源点数已达到上限"));
            return;
        }

        // 保护期内需强攻
        if (m_spotData.GetProtectLeftTime() > 0)
        {
            int iGoldCount = 0;
            int iFoodCount = 0;
            G_ResourceArea areaData = m_spotData.GetAreaData();
            // Normal spots get a choice box showing both the gold and the food price from the area
            // data, each negated for display.
            if (m_spotData.IsNomal())
            {
                iGoldCount = -areaData.iFocusOccupyNomal;
                iFoodCount = -areaData.iFocusOccupyNomalFood;
                string sMsg = UILabelEx.Format("是否对[FFC104]{0}[-]战队的[FFC104]{1}[-]\\n矿点进行强攻？", m_spotData.GetTeamName(), m_spotData.GetSpotName());
                SelectBox.CreateSpotFocus(sMsg, string.Empty, GlobalMethod.FormatValue(iGoldCount), GlobalMethod.FormatValue(iFoodCount), gameObject, "FucusOccupy", gameObject, "FucusOccupy", 2, 4);
            }
            else
            {
                // Other spots take a single price from GetFocusOccupyCost. Its ID picks the
                // resource name and is also handed back to FucusOccupy as the resource type.
                G_NomalValue nValue = m_spotData.GetFocusOccupyCost();
                string sType = "[FFC104]" + UILabelEx.Get(GWord.dictResType[nValue.iID]) + "x" + GlobalMethod.FormatValue(-nValue.iCount) + "[-]";
                string sMsg = UILabelEx.Format("是否消耗{0}对[FFC104]{1}[-]战队的[FFC104]{1}[-]矿点进行强攻？", sType, m_spotData.GetTeamName(), m_spotData.GetSpotName());
                MessageBox.Show(MessageBox.MB.CONFIRM, sMsg, gameObject, "FucusOccupy", nValue.iID);
            }
            return;
        }

        //直接占领
        CMD_G_ResSpotInfo spotInfo = m_spotData.GetSpotInfo();
        // A spot without protection is requested at once, with a resource type of 0.
        ResourceGrabNetMsg.SendOccupyApply(spotInfo.iScenceID, spotInfo.iSpotID, ClanData.MyData.ClanID, 0);
    }
    /// <summary>
    /// 强制占领
    /// </summary>
    /// <param name="iResType">2:金币</param>
    private void FucusOccupy(int iResType)
    {
        // Runs from the confirmation dialogs with the resource type chosen for payment. Per the
        // parameter note, 2 means gold.
        G_ResourceArea areaData = m_spotData.GetAreaData();
        LackRes[] lackRes = new LackRes[1];
        lackRes[0].iType = 0;
        lackRes[0].iID = iResType;
        // The price comes from the area data, negated: the Nomal fields for normal spots and the
        // ACTV fields otherwise. For example, an iFocusOccupyNomal of -200 with iResType 2 gives a
        // count of 200.
        if (m_spotData.IsNomal())
        {
            lackRes[0].iCount = iResType == 2 ? -areaData.iFocusOccupyNomal : -areaData.iFocusOccupyNomalFood;
        }
        else
        {
            lackRes[0].iCount = iResType == 2 ? -areaData.iFocusOccupyACTV : -areaData.iFocusOccupyACTVFood;
        }

        // Gold goes through MasterData.CalcLackResource, and the action stops when that returns
        // false. Any other type is compared against the team's iResource.
        if (iResType == 2)
        {
            if (!MasterData.CalcLackResource(ref lackRes, true))
            {
                return;
            }
        }
        else
        {
            if (ClanData.MyData.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO).iResource < lackRes[0].iCount)
            {
                Toast.Show(UILabelEx.Get("战队资源不足"));
                return;
            }
        }

        //直接占领
        CMD_G_ResSpotInfo spotInfo = m_spotData.GetSpotInfo();
        // Sends the same request as a direct occupy, but with the chosen resource type instead of
        // 0.
        ResourceGrabNetMsg.SendOccupyApply(spotInfo.iScenceID, spotInfo.iSpotID, ClanData.MyData.ClanID, iResType);

    }
    /// <summary>
    /// 开始生产
    /// </summary>
    private void ClickProduct()
    {
        CMD_G_ResSpotInfo spotInfo = m_spotData.GetSpotInfo();
        // Sends the owning team's ID with the scene and spot IDs. The panel shows this button only
        // for a SPOT_FULL spot.
        ResourceGrabNetMsg.SendProductApply(spotInfo.teamInfo.dwTeamID, spotInfo.iScenceID, spotInfo.iSpotID);
    }
    /// <summary>
    /// 结束生产
    /// </summary>
    private void ClickProductStop()
    {
        Toast.Show("no this command!");
    }
    /// <summary>
    /// 设置出战阵容
    /// </summary>
    private void ClickDepend()
    {
        // This panel is closed before the settings panel opens for the same spot.
        if (m_spotData.CanSet())
        {
            OnClose();
            SpotSettingPanel.Create(m_spotData);
        }
        else
        {
            Toast.Show(UILabelEx.Get("您不是队长，无权进行此操作！"));
        }
    }
    /// <summary>
    /// 放弃资源点
    /// </summary>
    private void ClickGiveUp()
    {
        // Only a caller that passes CanSet sends the give-up request. Anyone else gets a toast.
        if (m_spotData.CanSet())
        {
            CMD_G_ResSpotInfo spotInfo = m_spotData.GetSpotInfo();
            ResourceGrabNetMsg.SendGiveUpApply(spotInfo.teamInfo.dwTeamID, spotInfo.iScenceID, spotInfo.iSpotID);
        }
        else
        {
            Toast.Show("您不是队长，无权进行此操作！");
        }
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    private void ClickClose()
    {
        OnClose();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Clears the static handle, so UpdateSpot does nothing until another panel wakes.
        m_hInstance = null;
    }
}
