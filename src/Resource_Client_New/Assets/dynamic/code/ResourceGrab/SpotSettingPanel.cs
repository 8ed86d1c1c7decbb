/*
 * Lets a leader edit the defender line-up and victory sign for one ResourceSpotData. Ready takes
 * the spot, clones its defender array and fills the sign input. ClickJoin edits only that cloned
 * array and redraws the DependItem slots. Nothing reaches the spot or the server until
 * ClickConfirm sends the whole line-up with SendDependApply and closes the panel; closing without
 * confirming discards the edits.
 */
using UnityEngine;

/// <summary>
/// 资源点出战阵容设置界面：防守者和胜利宣言
/// </summary>
public class SpotSettingPanel : BaseResourceGrabPopup
{
    public const string PATH = "DynamicPrefabs/ResourceGrab/SpotSettingPanel";

    /// <summary>
    /// 防守者
    /// </summary>
    public DependItem[] m_dependPlayers = new DependItem[InfoDefine.SPOT_GUARD_MEMBER];
    /// <summary>
    /// 胜利宣言
    /// </summary>
    public UIInput m_inputSign;
    /// <summary>
    /// 自己加入防守
    /// </summary>
    public GameObject m_btJoin;
    /// <summary>
    /// 确定
    /// </summary>
    public GameObject m_btConfirm;
    public GameObject m_btClose;

    private ResourceSpotData m_spotData;
    private ResFightTeamMemInfo[] m_depends;

    public static void Create(ResourceSpotData spotData)
    {
        // Opens the prefab on the message-box layer with the spot as its parameter, which Ready
        // casts back to ResourceSpotData.
        AssetBundleLoader.AddChild(GetLayer(LAYER_MESSAGEBOX), PATH, spotData);
    }

    private void Awake()
    {
        // Clicks are routed by method name, so renaming ClickJoin, ClickConfirm or ClickClose
        // breaks the wiring.
        GlobalMethod.RegistObjectMessage(m_btJoin, gameObject, "ClickJoin");
        GlobalMethod.RegistObjectMessage(m_btConfirm, gameObject, "ClickConfirm");
        GlobalMethod.RegistObjectMessage(m_btClose, gameObject, "ClickClose");
    }

    private void Ready(object param)
    {
        m_spotData = (ResourceSpotData)param;
        // Edits go to this cloned array, and the spot's stored array is never written by this
        // panel.
        m_depends = (ResFightTeamMemInfo[])m_spotData.GetDependMem().Clone();
        m_inputSign.text = m_spotData.GetVectorySign();
        UpdateDisplayIn();
    }

    public override void UpdateDisplayIn()
    {
        // The loop is bounded by both lengths, so a short defender array or fewer slot widgets
        // cannot index out of range.
        for (int i = 0; i < m_dependPlayers.Length && i < m_depends.Length; ++i)
        {
            m_dependPlayers[i].Init(m_depends[i]);
        }
    }

    /// <summary>
    /// 自己加入第一个空的防守位
    /// </summary>
    private void ClickJoin()
    {
        uint dwUserID = PlayerData.MyData.UserID;
        // Refuses a second entry for the same user before looking for a free slot.
        foreach (ResFightTeamMemInfo info in m_depends)
        {
            if (info.dwUserID == dwUserID)
            {
                Toast.Show(UILabelEx.Get("您已在防守阵容中"));
                return;
            }
        }
        for (int i = 0; i < m_depends.Length; ++i)
        {
            // A user ID of 0 marks an empty slot. The first empty slot gets the master's ID,
            // nickname and occupation.
            if (0 == m_depends[i].dwUserID)
            {
                CMD_G_MasterData master = PlayerData.MyData.GetData<CMD_G_MasterData>((int)MASTER_DATA.MASTER);
                m_depends[i].dwUserID = dwUserID;
                m_depends[i].cNickName = master.cNickName;
                m_depends[i].iOccupation = master.iOccupation;
                UpdateDisplayIn();
                return;
            }
        }
        Toast.Show(UILabelEx.Get("防守阵容已满"));
    }

    /// <summary>
    /// 发送防守阵容和胜利宣言
    /// </summary>
    private void ClickConfirm()
    {
        // Every slot is sent, with empty ones as 0, so the slot order is kept.
        int[] iDependPlayers = new int[m_depends.Length];
        for (int i = 0; i < m_depends.Length; ++i)
        {
            iDependPlayers[i] = (int)m_depends[i].dwUserID;
        }
        CMD_G_ResSpotInfo spotInfo = m_spotData.GetSpotInfo();
        // The team ID comes from the spot's stored info, not from the local clan data.
        ResourceGrabNetMsg.SendDependApply(spotInfo.teamInfo.dwTeamID, spotInfo.iScenceID, spotInfo.iSpotID, iDependPlayers, m_inputSign.text);
        OnClose();
    }

    private void ClickClose()
    {
        OnClose();
    }
}
