/*
 * Account login window. On start it wires the button clicks, fills the account field and the
 * remember mark from saved player data, and builds a drop-down of saved accounts. Picking an
 * account copies its name and stored password hash into PlayerInfo. Login and fast login both
 * close any platform connection and reconnect, then send credentials from the connect callback.
 * When a saved password exists, the password field holds DEFALT_PASSWORD in place of the real
 * password, and SendLoginInfo sends the stored hash while the field still holds it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class AccountLoginPanel : MasterWnd
{
    public const string WIN_PATH = "Login/AccountLoginPanel";
    const string DEFALT_PASSWORD = "~!@#$%";
    public GameObject m_btLogin;
    public GameObject m_btBack;
    public GameObject m_btRegister;
    public GameObject m_btFastLogin;

    public GameObject m_btRemenber;
    public UILabel m_btChangePassword;

    public UIInput m_inputAccount;
    public UIInput m_inputPassword;
    public UISprite m_spRight;
    public UIPopupList m_btDown;
     

    List<AccountPassword> m_accountList = new List<AccountPassword>();

    /// <summary>
    /// A saved account and its stored password value, both trimmed through Converter.RealTrim when
    /// built.
    /// </summary>
    struct AccountPassword
    {
        public AccountPassword(string bName, string bPassword)
        {
            strAccount = Converter.RealTrim(bName);
            strPassword = Converter.RealTrim(bPassword);
        }

        public string strAccount;
        public string strPassword;
    };
	void Start ()
    {
        InitLoginScenes.SetVasion(true);
        GlobalMethod.RegistObjectMessage(m_btLogin, this.gameObject, "ClickLogin", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(m_btRegister, this.gameObject, "ClickRegister", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(m_btFastLogin, this.gameObject, "ClickFastLogin", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(m_btBack, this.gameObject, "ClickBack", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(m_btRemenber, this.gameObject, "ClickRemenber", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(m_btChangePassword.gameObject, this.gameObject, "ClickChangePassword", UIButtonMessage.Trigger.OnClick, true);
        PlayerInfo.m_loginType = E_LoginType.NomalLogin;

        // With no saved account, the remember mark starts on and the password field is empty.
        if(PlayerInfo.HasSavedAccount())
        {
            m_inputAccount.text = PlayerInfo.m_strAccount;
            if (PlayerInfo.HasSavedPsw())
                SetRemenberAndPassward(true, DEFALT_PASSWORD);
            else
                SetRemenberAndPassward(false, string.Empty);
        }
        else
            SetRemenberAndPassward(true, string.Empty);

        InitPopupList();
    }
     

    /// <summary>
    /// m_accountList and the popup items are filled in the same order from
    /// PlayerInfo.m_saveAccountInfo. OnAccountChange matches by account name, so when two entries
    /// share a name the first one wins.
    /// </summary>
    void InitPopupList()
    {
        List<string> items = new List<string>();
        foreach (SaveAccountPassword value in PlayerInfo.m_saveAccountInfo)
        {
            AccountPassword accountPassword = new AccountPassword(value.cUserAccount, value.cUserPassWord);
            m_accountList.Add(accountPassword);
            items.Add(accountPassword.strAccount);
            
        }
        m_btDown.onSelectionChange = OnAccountChange;
        m_btDown.items = items;
    }
    void OnAccountChange(string item)
    {
        foreach (AccountPassword value in m_accountList)
        {
            if(item == value.strAccount)
            {
                PlayerInfo.m_strAccount = value.strAccount;
                PlayerInfo.m_strPasswordMD5 = value.strPassword;
                m_inputAccount.text = PlayerInfo.m_strAccount;
                if (PlayerInfo.HasSavedPsw())
                    SetRemenberAndPassward(true, DEFALT_PASSWORD);
                else
                    SetRemenberAndPassward(false, string.Empty);
                break;
            }
        }
    }
    void ClickLogin()
    {
        // The validation result indexes PlayerInfo.m_AccountPasswordTip, so the enum's integer
        // values must follow that table's order.
        if (PlayerInfo.CheckAccountPassword(m_inputAccount.text, m_inputPassword.text) != E_AccountPasswordError.NoError)
        {
            Toast.Show(UILabelEx.Get(PlayerInfo.m_AccountPasswordTip[(int)PlayerInfo.CheckAccountPassword(m_inputAccount.text, m_inputPassword.text)]), null, "DynamicPrefabs/UIToast/Toast");
            return;
        }
        // The connection is closed before reconnecting, and credentials are sent only from the
        // connect callback.
        PlatformServer.Close();
        PlatformServer.ConnectPlatform(SendLoginInfo);
    }
    void SetRemenberAndPassward(bool bRemenber, string strPassword = "")
    {
        SetRemenber(bRemenber);
        m_inputPassword.text = strPassword;
    }
    void SendLoginInfo()
    {
        // Typing exactly the placeholder text is treated the same as keeping the saved password,
        // so the stored hash is sent.
        if (m_inputPassword.text == DEFALT_PASSWORD)
        {
			PlatformServer.SendLoginInfo(m_inputAccount.text, PlayerInfo.m_strPasswordMD5);
        }
        else
        {
            string strPassword = ToolEncode.GetMd5(m_inputPassword.text);
            PlatformServer.SendLoginInfo(m_inputAccount.text, strPassword);
        }
       
    }
    void ClickBack()
    {
        StartLoginPanel.BackHere();
    }
    void ClickRegister()
    {
        RegisterPanel.Create();
    }
    void ClickFastLogin()
    {
        PlatformServer.Close();
        PlatformServer.ConnectPlatform(PlatformServer.SendFastLoginInfo);
    }
    /// <summary>
    /// When SdkControl reports valid, the start panel opens in place of this window.
    /// </summary>
    public static void Create()
    {
        if(!SdkControl.IsValid())
            MasterWnd.Create(WIN_PATH);
        else
        {
            StartLoginPanel.Create();
        }
    }
    void ClickRemenber()
    {
        if (PlayerInfo.m_bRemenberPassword)
            SetRemenber(false);
        else
             SetRemenber(true);
    }
    /// <summary>
    /// This window is destroyed before the change-password prefab is created. ChangePassword's back
    /// button brings it back through Create.
    /// </summary>
    void ClickChangePassword()
    {
        GameObject.Destroy(gameObject);
        ChangePassword.Create();
    }
    /// <summary>
    /// The remember flag lives in PlayerInfo, and the check sprite only mirrors it.
    /// </summary>
    void SetRemenber(bool bRemenber)
    {
        PlayerInfo.m_bRemenberPassword = bRemenber;
        m_spRight.gameObject.SetActive(bRemenber);
    }
}
