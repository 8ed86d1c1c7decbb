/*
 * Drives one resource spot's marker on the map. Create loads the prefab under a parent with the
 * spot data. Ready names the object after the spot key and calls Init, which caches and hides the
 * slider, team-name and head groups, then calls UpdateItem to draw the current state. UpdateItem
 * picks a monster, own-team or other-team layout, and turns the burst effect on when the spot is
 * not normal. A click harvests an own spot that holds output; otherwise it opens
 * ResourceSpotPanel.
 */
using UnityEngine;

// 预设挂点脚本
public class SpotItem : MonoBehaviour
{
    #region 实例化预设变量
    // 实例化预设
    public const string PATH = "DynamicPrefabs/ResourceGrab/SpotItem";

    // 队伍名字
    public UILabel m_lbTeamName;

    public UILabel m_lbSpotName;

    // 金币出产进度条
    public UISlider m_goldSlider;
    // 头部状态
    public BuildingHeadState m_headStatus;
    // 特别标志星
    public GameObject m_star;
    // 资源点图标
    public UISprite m_spSpotIcon;

    /// <summary>
    /// m_propRes shows the count inside the production slider. m_propTip shows the output tip on
    /// monster and other-team spots.
    /// </summary>
    public PropItem m_propRes;
    public PropItem m_propTip;

    // 进度条物体
    private GameObject m_objProductSlider;
    /// <summary>
    /// Parent of the team-name label. InitTeamName caches it and SetTeamName toggles it.
    /// </summary>
    private GameObject m_objTeamName;
    // 特效物体
    private UISpriteAnimationEx m_effect;
    /// <summary>
    /// The spot this marker draws. Init must run before UpdateItem or OnClick uses it.
    /// </summary>
    private ResourceSpotData m_spotData;
    
    /// <summary>
    /// Maps the spot's effect type to the suffix of the effect prefab name. GetEffectName falls
    /// back to key 1 for types not listed.
    /// </summary>
    private static readonly XMap<int, string> m_strEffectName = new XMap<int, string>()
        {
            {1, "5027"},
            {2, "5029"},
            {3, "5030"},
            {4, "5031"}
        };
    #endregion 实例化预设变量结束

    void Start()
    {
    }

    void Update()
    {
    }
    public static void Create(GameObject parent, ResourceSpotData spotData, AssetBundleLoader.DelegateAdded onFinish)
    {
        AssetBundleLoader.AddChild(parent, PATH, spotData, onFinish);
    }
    public void Ready(object param)
    {
        ResourceSpotData spotData = (ResourceSpotData)param;

        gameObject.name = spotData.GetKey().ToString();

        Init(spotData);
    }

    public void Init(ResourceSpotData spotData)
    {
        m_spotData = spotData;

        // These helpers must run before UpdateItem. They cache the parent objects that the Set
        // methods toggle and start every group hidden.
        InitHeadStatus();
        InitProductSlider();
        InitTeamName();
        InitStar();

        UpdateItem();
    }

    public void UpdateItem()
    {
        // 野怪施政堂特殊处理
        m_spSpotIcon.spriteName = m_spotData.GetIconName();
        m_spSpotIcon.MakePixelPerfect();
        if (m_spotData.IsMonster())          
        {
            SetMonsterStatus();
        }
        else if (m_spotData.IsMine())
        {
            SetMyTeamStatus();
        }
        else
        {
            SetOtherTeamStatus();
        }
        // The burst effect follows IsNomal in every layout: it is created when the spot is not
        // normal and removed otherwise.
        SetEffect(!m_spotData.IsNomal());
    }

    /// <summary>
    /// 左键事件
    /// </summary>
    private void OnClick()
    {
        // Clicking an own spot with pending output harvests it without opening the panel. Any
        // other spot opens ResourceSpotPanel.
        if (m_spotData.IsMine() &&
            m_spotData.GetResCountCur() > 0)
        {
            CMD_G_ResSpotInfo spotInfo = m_spotData.GetSpotInfo();
            ResourceGrabNetMsg.SendHarvestApply(spotInfo.teamInfo.dwTeamID, spotInfo.iScenceID, spotInfo.iSpotID);
        }
        else
        {
            // 创建界面			
            ResourceSpotPanel.Create(m_spotData);
        }
    }

    #region 资源点状态有关函数
    private void InitHeadStatus()
    {
        // The head icon forwards its clicks to OnClick, so tapping it works the same as tapping
        // the marker.
        GlobalMethod.RegistObjectMessage(m_headStatus.gameObject, gameObject, "OnClick");
 
        SetHeadStatus(false);
    }

    /// <summary>
    /// 设置头部状态
    /// </summary>
    /// <param name="bActive"></param>
    private void SetHeadStatus(bool bActive)
    {
        // Toggles only when the state differs. The pick-up icon is set up again each time it is
        // shown.
        if (m_headStatus.gameObject.activeSelf != bActive)
        {
            m_headStatus.gameObject.SetActive(bActive);
        }
        if (bActive)
        {
            m_headStatus.Init("icon_shiqu",false);
        }
    }

    private void InitStar()
    {
        SetStar(false);
    }

    private void SetStar(bool bActive)
    {
        if (m_star.activeSelf != bActive)
        {
            m_star.SetActive(bActive);
        }
    }

    private void InitProductSlider()
    {
        m_objProductSlider = m_goldSlider.transform.parent.gameObject;
        SetProductSlider(false);
    }

    /// <summary>
    /// 设置出产队列
    /// </summary>
    /// <param name="bActive"></param>
    /// <param name="iType"></param>
    /// <param name="iID"></param>
    /// <param name="iCur"></param>
    /// <param name="iTotal"></param>
    private void SetProductSlider(bool bActive, int iType = 1, int iID = 0, int iCur = 1, int iTotal = 1)
    {
        if (m_objProductSlider.activeSelf != bActive)
        {
            m_objProductSlider.SetActive(bActive);
        }

        // The defaults describe a hidden slider. When shown, the count label gets iCur and the bar
        // gets the ratio of iCur to iTotal.
        if (bActive)
        {
            G_NomalValue nValue;

            nValue = new G_NomalValue();
            nValue.iType = iType; nValue.iID = iID; nValue.iCount = iCur;
            m_propRes.SetInfoNew(nValue, 30, 30, string.Empty, false);

            // A total of 0 shows a full bar instead of dividing by zero.
            if (0 == iTotal)
            {
                m_goldSlider.sliderValue = 1;
            }
            else
            {
                // The float cast keeps the fraction: 30 of 120 gives 0.25, where integer division
                // would give 0.
                m_goldSlider.sliderValue = ((float)iCur)/iTotal;
            }
        }
    }

    private void InitTeamName()
    {
        m_objTeamName = m_lbTeamName.transform.parent.gameObject;
        SetTeamName(false);
    }

    private void SetTeamName(bool bActive, string str = "")
    {
        if (bActive != m_objTeamName.activeSelf)
        {
            m_objTeamName.SetActive(bActive);
        }
        if (bActive)
        {
            m_lbTeamName.text = str;
        }
    }

    /// <summary>
    /// 设置怪物状态
    /// </summary>
    private void SetMonsterStatus()
    {
        m_lbSpotName.text = m_spotData.GetSpotName();
        SetStar(false);
        SetTeamName(false);
        SetHeadStatus(false);
        SetProductSlider(false);
        G_NomalValue nValue = m_spotData.GetProductValue();
        // The count is zeroed so the tip shows the resource without an amount. The tip is shown
        // only when the spot is not normal.
        nValue.iCount = 0;
        SetProductTip(!m_spotData.IsNomal(), nValue);
    }

    /// <summary>
    /// 设置他战队
    /// </summary>
    private void SetOtherTeamStatus()
    {
        m_lbSpotName.text = m_spotData.GetSpotName();
        SetStar(false);

        SetTeamName(true, "[ffc001]" + m_spotData.GetTeamName() + "[-]");     
        SetHeadStatus(false);
        SetProductSlider(false);
        G_NomalValue nValue = m_spotData.GetProductValue();
        nValue.iCount = 0;
        SetProductTip(!m_spotData.IsNomal(), nValue);
    }

    /// <summary>
    /// 设置自己战队
    /// </summary>
    private void SetMyTeamStatus()
    {
        m_lbSpotName.text = m_spotData.GetSpotName();
        SetTeamName(true, "[0000ff]" + m_spotData.GetTeamName() + "[-]");

        CMD_G_ResSpotInfo spotInfo = m_spotData.GetSpotInfo();

        SetProductTip(false,new G_NomalValue());
        // The tip is hidden for the own team. SPOT_FULL shows the head icon, SPOT_IDLE the star
        // and SPOT_PRODUCTING the progress bar. Any other status leaves those three as they were.
        switch (spotInfo.iStatuts)
        {
            case ENUM_RES_SPOT_STATUS.SPOT_FULL:
                SetStar(false);
                SetProductSlider(false);
                SetHeadStatus(true);
                break;
            case ENUM_RES_SPOT_STATUS.SPOT_IDLE:
                SetStar(true);
                SetProductSlider(false);
                SetHeadStatus(false);
                break;
            case ENUM_RES_SPOT_STATUS.SPOT_PRODUCTING:
                SetStar(false);
                G_NomalValue nValue = m_spotData.GetProductValue();
                // Progress is the product value's count measured against GetResCountTotal.
                SetProductSlider(true,nValue.iType,nValue.iID,nValue.iCount,m_spotData.GetResCountTotal());
                SetHeadStatus(false);
                break;
        }
    }
    #endregion 资源点状态有关函数结束

    #region 特效特效
    private void DestroyEffect()
    {
        if (null != m_effect)
        {
            Destroy(m_effect.transform.parent.gameObject);
            m_effect = null;
        }
    }

    private void SetEffect(bool bActive)
    {
        //创建特效
        if (bActive)
        {
            // The prefab path comes from the spot's effect type through GetEffectName.
            GlobalMethod.CreateEffectAnimation(gameObject, GetEffectName(m_spotData.GetEffectType()));
        }
        else
        {
            GlobalMethod.DeleteEffectAnimation(gameObject);
        }
    }
    #endregion 特效特效结束

    #region 产出提示

    private void SetProductTip(bool bActive, G_NomalValue nValue)
    {
        // Unlike the other Set methods, this one calls SetActive on every call, whether or not the
        // state changes.
        m_propTip.gameObject.SetActive(bActive);
        if (bActive)
        {
            // For type 2, the ID is swapped for a fixed item ID before display.
            if (nValue.iType == 2)
            {
                nValue.iID = 19312;
            }
            m_propTip.SetInfoNew(nValue, 30, 30, string.Empty, false);
        }
    }

    #endregion 产出提示结束

    /// <summary>
    /// 获取资源点特效名称
    /// </summary>
    /// <param name="iType"></param>
    /// <returns></returns>
    private static string GetEffectName(int iType)
    {
        UnityEngine.Debug.LogError(iType);
        string sName;
        // Types not in the map use the entry for key 1. For example, type 9 gets the same effect
        // as type 1.
        if (!m_strEffectName.TryGetValue(iType, out sName))
        {
            sName = m_strEffectName[1];
        }

        // The result is a prefab path under UIEffects, with the ui_ prefix added to the suffix.
        return "DynamicPrefabs/UIEffects/ui_" + sName;
    }
}
