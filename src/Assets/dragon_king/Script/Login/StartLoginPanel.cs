using UnityEngine;

/// <summary>
/// 开始界面：进入账号登录（或SDK登录）
/// </summary>
public class StartLoginPanel : MasterWnd
{
    public const string WIN_PATH = "Login/StartLoginPanel";
    public GameObject m_btLogin;
    static GameObject m_instance;

    void Start()
    {
        GlobalMethod.RegistObjectMessage(m_btLogin, gameObject, "ClickLogin", UIButtonMessage.Trigger.OnClick, true);
    }

    void ClickLogin()
    {
        if (SdkControl.IsValid())
            SdkControl.Login();
        else
        {
            AccountLoginPanel.Create();
            Close();
        }
    }

    void Close()
    {
        Destroy(gameObject);
        m_instance = null;
    }

    public static void Create()
    {
        if (m_instance == null)
            m_instance = MasterWnd.Create(WIN_PATH);
    }

    /// <summary>
    /// 回到开始界面：关掉登录过程中打开的界面
    /// </summary>
    public static void BackHere()
    {
        foreach (MasterWnd wnd in (MasterWnd[])FindObjectsOfType(typeof(MasterWnd)))
        {
            if (!(wnd is StartLoginPanel))
                Destroy(wnd.gameObject);
        }
        Create();
    }
}
