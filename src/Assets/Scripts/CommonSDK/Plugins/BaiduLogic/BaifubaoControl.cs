/*
 * Handles this platform's part of the shared JSON login flow. ReadLogin keeps the uid and token.
 * SendSdkLogin sends them to the platform server in a CMD_PS_WDJLogin under sub-command 110.
 * RecvSdkLogin takes the account from the CMD_PS_WDJReturn reply. Exit and account switching go to
 * the native SDK through Call.
 */
using LitJson;

/**********************************************************************
// 百度（百付宝）SDK对接
**********************************************************************/
public class BaifubaoControl : JsonLoginControl
{
    /// <summary>
    /// 百度登录子消息号（主消息号 EPHP_GS.PHP_GS_LOGIN），服务器返回 111 CMD_PS_WDJReturn
    /// </summary>
    public const uint PHP_S_LOGIN_SubCmd_PlatFormBaidu = 110;

    private long uid;
    private string token;

    protected override string PlatformName
    {
        get { return "百度"; }
    }

    protected override void ReadLogin(JsonData jd)
    {
        long.TryParse((string)jd["uid"], out uid);
        token = (string)jd["token"];
    }

    protected override void SendSdkLogin()
    {
        // Cleared before sending, so a later sdkLogin goes back through the SDK instead of the
        // shortcut in JsonLoginControl until a new result succeeds.
        bLogin = false;
        CMD_PS_WDJLogin login = new CMD_PS_WDJLogin();
        login.llid = uid;
        login.cToken = token;
        PlatformServer.SetLoginInfo(ref login.Logininfo);
        PlatformServer.SendRequst((uint)EPHP_GS.PHP_GS_LOGIN, PHP_S_LOGIN_SubCmd_PlatFormBaidu, login);
    }

    protected override void RecvSdkLogin(CMD_Net_Mes nm)
    {
        CMD_PS_WDJReturn result = Converter.Bytes2Struct<CMD_PS_WDJReturn>(nm.byteData);
        Toast.Show("百度登录");
        account = result.cAccount;
    }

    protected override void sdkExit()
    {
        Call("Exit");
    }

    protected override void ChangeAccount()
    {
        Call("ChangeAccount");
    }
}
