/*
 * Handles this platform's part of the shared JSON login flow. ReadLogin keeps the uid and token as
 * strings. SendSdkLogin sends them in a CMD_PS_DangLeLogin under sub-command 112. RecvSdkLogin
 * takes the account from the CMD_PS_DangLeReturn reply.
 */
using LitJson;

/**********************************************************************
// 宝软SDK对接
**********************************************************************/
public class BaoruanControl : JsonLoginControl
{
    /// <summary>
    /// 宝软登录子消息号（主消息号 EPHP_GS.PHP_GS_LOGIN），服务器返回 113 CMD_PS_DangLeReturn
    /// </summary>
    public const uint PHP_S_LOGIN_SubCmd_PlatFormBaoruan = 112;

    private string uid;
    private string token;

    protected override string PlatformName
    {
        get { return "宝软"; }
    }

    protected override void ReadLogin(JsonData jd)
    {
        uid = (string)jd["uid"];
        token = (string)jd["token"];
    }

    protected override void SendSdkLogin()
    {
        bLogin = false;
        CMD_PS_DangLeLogin login = new CMD_PS_DangLeLogin();
        // Here the uid is stored as text and converted only at send time; text that is not a whole
        // number sends 0.
        long.TryParse(uid, out login.llMid);
        login.cToken = token;
        PlatformServer.SetLoginInfo(ref login.loginInfo);
        PlatformServer.SendRequst((uint)EPHP_GS.PHP_GS_LOGIN, PHP_S_LOGIN_SubCmd_PlatFormBaoruan, login);
    }

    protected override void RecvSdkLogin(CMD_Net_Mes nm)
    {
        CMD_PS_DangLeReturn result = Converter.Bytes2Struct<CMD_PS_DangLeReturn>(nm.byteData);
        Toast.Show("宝软登录");
        account = result.cAccount;
    }
}
