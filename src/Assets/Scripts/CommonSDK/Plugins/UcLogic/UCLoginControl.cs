/*
 * Drives a native SDK through static UCGameSdk calls and gets results back through the static
 * callbacks below, which reach the live instance by casting SdkControl.singleton. sdkInit runs
 * once and OnInitResult records the outcome. sdkLogin leads to OnLoginResult(int, string), which
 * marks the login and forwards to ParseLogin. The string override then reads the sid, and the base
 * call connects and runs SendSdkLogin. RecvSdkLogin keeps the server reply, whose nickname becomes
 * the welcome text.
 */
using System;
using LitJson;
using UnityEngine;
using ucgamesdk;
using UnityEngine.SocialPlatforms;
 
public class UCLoginControl : SdkControl
{
    // 调试模式
    public const bool UC_DEBUG = false;
    // CPID
    public const int UC_CP_ID = 25334;
    // 游戏ID
    public const int UC_GAME_ID = 528861;
    // 服务器ID
    public const int UC_SERVER_ID = 2341;
    // 服务器名字
    public const string UC_SERVER_NAME = "进击的部落";
    /// <summary>
    /// Written only by the static login and logout callbacks; sdkLogin reads it to end an open
    /// session first.
    /// </summary>
    private bool m_bLogin = false;
    /// <summary>
    /// Guards sdkInit against repeat calls; OnInitResult overwrites it with the real outcome and
    /// sdkExit clears it.
    /// </summary>
    private bool m_bInit = false;
    private string m_strUcUserSid;
    public CMD_PS_UCReturn m_ucReturn;

    public UCLoginControl()
    {
    }

    public override string strWelcome
    {
        get
        {
            return m_ucReturn.cNickName;
        }
    }
    /// <summary>
    /// 是否需要自己显示闪屏画面
    /// </summary>
    public override bool ownSplash
    {
        get
        {
            return true;
        }
    }

    protected override void OnLoginResult(string info)
    {
        // The sid comes from the SDK rather than the info string, and it must be read before the
        // base call because the connection runs SendSdkLogin, which sends it.
        m_strUcUserSid = UCGameSdk.getSid();
        base.OnLoginResult(info);
    }
    
    protected override void SendSdkLogin()
    {
        CMD_PS_UCLogin login = new CMD_PS_UCLogin();
        login.cSid = m_strUcUserSid;
        PlatformServer.SetLoginInfo(ref login.loginInfo);
        PlatformServer.SendRequst((uint)EPHP_GS.PHP_GS_LOGIN, (uint)EHP_S_LOGIN_SubCmd.PHP_S_LOGIN_SubCmd_PlatFormLPUC, login);
    }

	protected override void RecvSdkLogin(CMD_Net_Mes nm)
    {
        // The whole reply is kept so strWelcome can return its nickname.
        m_ucReturn = Converter.Bytes2Struct<CMD_PS_UCReturn>(nm.byteData);
        account = m_ucReturn.cAccount;
    }

    protected override void sdkInit()
    {

        if (!m_bInit)
        {
            UCGameSdk.setOrientation(1);
            UCCallbackMessage.Init();
            // Set before initSDK so another sdkInit call does nothing meanwhile; a failed
            // OnInitResult clears it again so a later sdkInit retries.
            m_bInit = true;
            UCGameSdk.initSDK(UC_DEBUG, 2, UC_CP_ID, UC_GAME_ID, UC_SERVER_ID, UC_SERVER_NAME, false, false);
        }

        
    }

    protected override void sdkLogin()
    {
        // An existing session is logged out before a new login is started.
        if(m_bLogin == true)
        {
            UCGameSdk.logout();
        }
        
        UCGameSdk.login(UC_DEBUG, string.Empty);
    }

    protected override void sdkPay(int iPID, string OrderNo, string exData = "")
    {
        G_ChargeData chargeData = new G_ChargeData();
        // A result of zero or less means no charge row for iPID, so nothing is sent to the SDK.
        if (ScriptInfo.G_GetChargeData(iPID, ref chargeData) <= 0)
        {
            Debug.LogError("Erro PID = " + iPID);
            return;
        }
        CMD_G_MasterData master = TownMain.GetMasterInfo();
        // Unlike the base sdkPay, there is no debug price override and no strPayParams; the price,
        // server id, user id, nickname and grade are passed directly, the numbers as strings.
        UCGameSdk.pay(UC_DEBUG, chargeData.iRMB, UC_SERVER_ID, master.dwUserID.ToString(), master.cNickName, master.iGrade.ToString(), OrderNo);
    }

    protected override void sdkLogout()
    {
        UCGameSdk.logout();
    }

    protected override void sdkExit()
    {
        // Clearing the flag lets a later sdkInit initialise the SDK again.
        m_bInit = false;
        UCGameSdk.exitSDK();
    }

    public static void OnInitResult(int code, string msg)
    {
        Debug.Log("Initing UC game sdk, code=" + code + ", msg=" + msg);

        if (code == 0)
        {
            // These static callbacks require singleton to be a UCLoginControl, because the as cast
            // is used without a null check.
            var ucCtrl = SdkControl.singleton as UCLoginControl;
            ucCtrl.m_bInit = true;
            UCGameSdk.createFloatButton();
        }
        else
        {
            var ucCtrl = SdkControl.singleton as UCLoginControl;
            ucCtrl.m_bInit = false;
            return;
        }
    }

    public static void OnLoginResult(int code, string msg)
    {
        Debug.Log("Login UC game sdk, code=" + code + ", msg=" + msg);
        // Code 0 is success; any other code except -600 shows a toast with the code and message.
        if (code == 0)
        {
            var ucCtrl = SdkControl.singleton as UCLoginControl;
            ucCtrl.m_bLogin = true;
            UCGameSdk.showFloatButton(100, 20, true);
            SdkControl.ParseLogin(msg);
        }
        else if(code != -600)
        {
            Toast.Show(string.Format("登录失败({0}), {1}", code, msg));
        }
        // Status returns to Game on every outcome, so the Login status set by SdkControl.Login
        // lasts only until this callback.
        SdkControl.SDKStat = SdkControl.Status.Game;
    }

    public static void OnLogout(int code, string msg)
    {
        if (code == 0)
        {
            var ucCtrl = SdkControl.singleton as UCLoginControl;
            // Only a successful logout clears the flag, so after a failed one the next sdkLogin
            // still logs out first.
            ucCtrl.m_bLogin = false;
        }
        else
        {
            Toast.Show(string.Format("登出失败({0}), {1}", code, msg));
        }

    }

    public static void OnFloatMenu(int code, string msg)
    {
        Debug.Log("FloatMenu UC game sdk, code=" + code + ", msg=" + msg);
    }

    public static void OnUserCenter(int code, string msg)
    {
    }

    public static void OnEnterUI(int code, string msg)
    {
    }


    // VIP接口
    public static void OnIsUCVipResult(int code, bool isUCVip)
    {
    }

    public static void OnGetUCVipInfoResult(int code, JsonData jsonUCVipInfo)
    {
    }


    public string strSID
    {
        get
        {
            return m_strUcUserSid;
        }
    }

    public bool bLoginStatus
    {
        get
        {
            return m_bLogin;
        }
    }
}
