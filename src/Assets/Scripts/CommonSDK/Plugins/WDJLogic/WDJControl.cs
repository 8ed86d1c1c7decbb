/*
 * Parses a JSON login callback that has an integer code, and keeps the numeric uid and token when
 * the code is 0. It passes on through the base connection only when the uid is non-zero.
 * SendSdkLogin then sends both to the server, and RecvSdkLogin stores the returned account.
 * Account switching is forwarded to the Android activity.
 */
using System;
using LitJson;
using UnityEngine;

public class WDJControl : SdkControl
{
    /// <summary>
    /// Values from the most recent successful callback, read by SendSdkLogin.
    /// </summary>
    private Int64 uid;
    private string token;
    /// <summary>
    /// 欢迎词
    /// </summary>
    public override string strWelcome
    {
        get
        {
            return "豌豆荚玩家";
        }
    }

    protected override void OnLoginResult(string info)
    {
        Debug.Log(info);
        try
        {
            JsonData json = JsonMapper.ToObject(info);
            // The code must be a JSON integer; a string code makes the cast throw, and the catch
            // below logs it.
            int code = (int)json["code"];
            if (code == 0)
            {
                string uidStr = (string)json["uid"];
                // TryParse leaves uid at 0 on failure. For example "abc" gives 0 and blocks the
                // login, while "10086" gives 10086 and proceeds. The debug log below runs in both
                // cases.
                Int64.TryParse(uidStr, out uid);
                token = (string)json["token"];
                if (uid != 0)
                    base.OnLoginResult(info);
                Debug.Log("wdj login:" + uid + ", " + token);

            }
            else
            {
                // Errors are logged with the SDK's info text; no toast is shown.
                string errinfo = (string)json["info"];
                Debug.LogError("wdj login error: code = " + code + ", info = " + errinfo);
            }
        }
        catch (Exception e) { Debug.LogError(e); }
    }

    protected override void SendSdkLogin()
    {
        CMD_PS_WDJLogin login = new CMD_PS_WDJLogin();
        login.llid = uid;
        login.cToken = token;
        PlatformServer.SetLoginInfo(ref login.Logininfo);
        PlatformServer.SendRequst((uint)EPHP_GS.PHP_GS_LOGIN, (uint)EHP_S_LOGIN_SubCmd.PHP_S_LOGIN_SubCmd_PlatFormLPWDJ, login);
    }

	protected override void RecvSdkLogin(CMD_Net_Mes nm)
    {
        CMD_PS_WDJReturn result = Converter.Bytes2Struct<CMD_PS_WDJReturn>(nm.byteData);
        Toast.Show("豌豆荚登录");
        account = result.cAccount;
    }

    protected override void ChangeAccount()
    {
        Call("ChangeAccount");
    }
}
