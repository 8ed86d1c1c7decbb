/*
 * Registration panel. The register button checks the account and password locally and shows a
 * toast on error. Otherwise it reconnects to the platform server and hands it a send of the
 * account with the password's MD5 hash. The back button returns to account login.
 */
using UnityEngine;

/// <summary>
/// 注册账号
/// </summary>
public class RegisterPanel : MasterWnd
{
    public const string WIN_PATH = "Login/RegisterPanel";
    public GameObject m_btRegister;
    public GameObject m_btBack;
    public UIInput m_inputAccount;
    public UIInput m_inputPassword;

    void Start()
    {
        // The handlers are named by string, so ClickRegister and ClickBack must keep these names.
        GlobalMethod.RegistObjectMessage(m_btRegister, gameObject, "ClickRegister", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(m_btBack, gameObject, "ClickBack", UIButtonMessage.Trigger.OnClick, true);
    }

    void ClickRegister()
    {
        string strAccount = m_inputAccount.text;
        string strPassword = m_inputPassword.text;
        E_AccountPasswordError error = PlayerInfo.CheckAccountPassword(strAccount, strPassword);
        if (error != E_AccountPasswordError.NoError)
        {
            // The tip is picked by the error's integer value, so m_AccountPasswordTip needs an
            // entry for each error value.
            Toast.Show(UILabelEx.Get(PlayerInfo.m_AccountPasswordTip[(int)error]), null, "DynamicPrefabs/UIToast/Toast");
            return;
        }
        PlatformServer.Close();
        PlatformServer.ConnectPlatform(() => PlatformServer.SendRegisterInfo(strAccount, ToolEncode.GetMd5(strPassword)));
    }

    void ClickBack()
    {
        AccountLoginPanel.Create();
    }

    public static void Create()
    {
        MasterWnd.Create(WIN_PATH);
    }
}
