/*
 * Start panel. Its login button uses the SDK login when SdkControl reports it valid, and otherwise
 * opens the account login panel. BackHere simply recreates this panel.
 */
using UnityEngine;

/// <summary>
/// 开始界面：进入账号登录（或SDK登录）
/// </summary>
public class StartLoginPanel : MasterWnd
{
    public const string WIN_PATH = "Login/StartLoginPanel";
    public GameObject m_btLogin;

    void Start()
    {
        GlobalMethod.RegistObjectMessage(m_btLogin, gameObject, "ClickLogin", UIButtonMessage.Trigger.OnClick, true);
    }

    void ClickLogin()
    {
        if (SdkControl.IsValid())
            SdkControl.Login();
        else
            AccountLoginPanel.Create();
    }

    public static void Create()
    {
        MasterWnd.Create(WIN_PATH);
    }

    /// <summary>
    /// 回到开始界面（主窗口同时只开一个，打开时关掉登录过程中的界面）
    /// </summary>
    public static void BackHere()
    {
        Create();
    }
}
