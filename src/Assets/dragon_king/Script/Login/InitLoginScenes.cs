/*
 * Starts the login flow when the scene starts: Start hides the version label and shows the start
 * panel. The static instance set in Awake lets SetVasion reach the label. GetNetLogin hands out
 * one shared object, created on first call, that survives scene loads.
 */
using UnityEngine;

/// <summary>
/// 登录场景：打开开始界面，保存登录用的网络对象
/// </summary>
public class InitLoginScenes : MonoBehaviour
{
    const string NET_LOGIN = "NetLogin";
    static GameObject m_netLogin;
    static InitLoginScenes m_instance;
    public UILabel m_lbVersion;

    void Awake()
    {
        m_instance = this;
    }

    void Start()
    {
        SetVasion(false);
        StartLoginPanel.Create();
    }

    void OnDestroy()
    {
        // Clears the reference only if a newer instance has not already replaced it.
        if (m_instance == this)
            m_instance = null;
    }

    /// <summary>
    /// 平台、验证服务器的连接挂在这个物体上，切场景不销毁
    /// </summary>
    public static GameObject GetNetLogin()
    {
        if (m_netLogin == null)
        {
            m_netLogin = new GameObject(NET_LOGIN);
            DontDestroyOnLoad(m_netLogin);
        }
        return m_netLogin;
    }

    /// <summary>
    /// 显示版本号
    /// </summary>
    public static void SetVasion(bool bShow)
    {
        if (m_instance == null || m_instance.m_lbVersion == null)
            return;
        m_instance.m_lbVersion.gameObject.SetActive(bShow);
        // The sub version is zero-padded to three digits, so MAIN_VER 1 and SUB_VER 7 give
        // "v1.007".
        m_instance.m_lbVersion.text = string.Format("v{0}.{1:000}", VersionDefine.MAIN_VER, VersionDefine.SUB_VER);
    }
}
