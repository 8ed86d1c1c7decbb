/*
 * Handles this platform's part of the shared JSON login flow. ReadLogin keeps the uid and session
 * id from a successful SDK result. SendSdkLogin forwards them to the platform server under
 * sub-command 108. RecvSdkLogin takes the account from the CMD_PS_91Return reply.
 */
using LitJson;

/**********************************************************************
// 百度多酷SDK对接
**********************************************************************/
public class BaiduControl : JsonLoginControl
{
    /// <summary>
    /// 多酷登录子消息号（主消息号 EPHP_GS.PHP_GS_LOGIN），服务器返回 109 CMD_PS_91Return
    /// </summary>
    public const uint PHP_S_LOGIN_SubCmd_PlatFormDuoKu = 108;

    private long uid;
    private string sessionId;

    protected override string PlatformName
    {
        get { return "多酷"; }
    }

    protected override void ReadLogin(JsonData jd)
    {
        // A uid that is not a whole number leaves uid at 0, because TryParse writes 0 when it
        // fails.
        long.TryParse((string)jd["uid"], out uid);
        sessionId = (string)jd["sessionId"];
    }

    protected override void SendSdkLogin()
    {
        bLogin = false;
        CMD_PS_91HelpLogin login = new CMD_PS_91HelpLogin();
        login.llID = uid;
        login.cSessionID = sessionId;
        PlatformServer.SetLoginInfo(ref login.loginInfo);
        PlatformServer.SendRequst((uint)EPHP_GS.PHP_GS_LOGIN, PHP_S_LOGIN_SubCmd_PlatFormDuoKu, login);
    }

    protected override void RecvSdkLogin(CMD_Net_Mes nm)
    {
        CMD_PS_91Return result = Converter.Bytes2Struct<CMD_PS_91Return>(nm.byteData);
        Toast.Show("多酷登录");
        account = result.cAccount;
    }

    protected override void sdkExit()
    {
        Call("Exit");
    }
}
