/*
 * Binds the player's fast-login account to a chosen account name and password. Start sets the bind
 * login type and reconnects the platform when its state is neither NSNone nor NSConnected.
 * ClickBind refuses if the account is already bound, validates the inputs, then connects with
 * SendFastLoginInfo as the callback. That callback sends the fast-login account, the new account
 * name and the MD5 of the first password. SaveBindPlayerInfo stores the new credentials and closes
 * the window.
 */
using UnityEngine;

public class BindAccount : MasterWnd
{
    public UIInput m_inputAccount;
    public UIInput m_inputPassword1;
    public UIInput m_inputPassword2;
    public UISprite m_spriteAccountTip;
    public UISprite m_spritePassword1Tip;
    public UISprite m_spritePassword2Tip;

    public GameObject m_btBack;
    public GameObject m_btBind;

	void Start ()
    {
        GlobalMethod.RegistObjectMessage(m_btBind, this.gameObject, "ClickBind", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(m_btBack, this.gameObject, "ClickBack", UIButtonMessage.Trigger.OnClick, true);
		// The tip marks stay hidden until the first bind attempt.
		m_spriteAccountTip.enabled = false;
		m_spritePassword1Tip.enabled =false;
		m_spritePassword2Tip.enabled = false;
        PlayerInfo.m_loginType = E_LoginType.BindAccountLogin;
        if (!(PlatformServer.GetNS() == NetState.NSNone || PlatformServer.GetNS() == NetState.NSConnected))
            PlatformServer.ConnectPlatform();
    }

    void ClickBind()
    {
        if(PlayerInfo.GetFastLoginState() == E_FastLoginState.eBinded)
        {
            Toast.Show("您暂时没有需要绑定的账号！", null, "DynamicPrefabs/UIToast/Toast");
            return;
        }
        if (CheckRegisterInfo(m_inputAccount.text, m_inputPassword1.text, m_inputPassword2.text))
        {
            PlatformServer.ConnectPlatform(SendFastLoginInfo);
        }
    }
    void SendFastLoginInfo()
    {
        string strFastAccount = string.Empty;
        string strFastPassword = string.Empty;
        string strPasswordMD5 = ToolEncode.GetMd5(m_inputPassword1.text);

        // CreateFastLoginInfo fills both strings by ref, but only the account is sent.
        PlayerInfo.CreateFastLoginInfo(ref strFastAccount, ref strFastPassword);
        
	    PlatformServer.SendBindAccountInfo(strFastAccount, m_inputAccount.text, strPasswordMD5);
    }
    void ClickBack()
    {
        PlatformServer.Close();
        OnClose();
    }
    public void SaveBindPlayerInfo()
    {
        // Saves the plain text of the first password, not its hash, together with the current
        // remember flag.
        PlayerInfo.SavePlayerInfo1(m_inputAccount.text, m_inputPassword1.text, false, PlayerInfo.m_bRemenberPassword);
        OnClose();
        
    }

    /// <summary>
    /// All three marks start as ticks. On a validation error, each field gets a cross when the
    /// error value is at or below that field's threshold, so the enum's order decides how many
    /// fields one error marks. Returns false on any error.
    /// </summary>
    private bool CheckRegisterInfo(string strAccount, string strPassword1, string strPassword2)
    {
        bool bReslut = true;
        m_spriteAccountTip.enabled		= true;
        m_spritePassword1Tip.enabled	= true;
        m_spritePassword2Tip.enabled    = true;
        string strCha = "win_ cha";
        string strGou = "win_gou";
        m_spriteAccountTip.spriteName	= strGou;
        m_spritePassword1Tip.spriteName = strGou;
        m_spritePassword2Tip.spriteName = strGou;
        if (PlayerInfo.CheckAccountPassword(strAccount,strPassword1,strPassword2) != E_AccountPasswordError.NoError)
        {
            Toast.Show(UILabelEx.Get(PlayerInfo.m_AccountPasswordTip[(int)PlayerInfo.CheckAccountPassword(strAccount, strPassword1, strPassword2)]), null, "DynamicPrefabs/UIToast/Toast");
            if(PlayerInfo.CheckAccountPassword(strAccount,strPassword1,strPassword2) <= E_AccountPasswordError.PasswordTooLong2)
                m_spritePassword2Tip.spriteName = strCha;
            if (PlayerInfo.CheckAccountPassword(strAccount, strPassword1, strPassword2) <= E_AccountPasswordError.PasswordTooLong1)
                m_spritePassword1Tip.spriteName = strCha;
            if (PlayerInfo.CheckAccountPassword(strAccount, strPassword1, strPassword2) <= E_AccountPasswordError.AccountTooLong)
                m_spriteAccountTip.spriteName = strCha;
            bReslut = false;
        }
        m_spriteAccountTip.MakePixelPerfect();
        m_spritePassword1Tip.MakePixelPerfect();
        m_spritePassword2Tip.MakePixelPerfect();
        return bReslut;
    }
    
    public static void Create()
    {
        Create("Login/BindAccountWindow");
    }
}
