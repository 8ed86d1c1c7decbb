/*
 * Adapts a channel SDK whose login callback carries a code, token, sign and app id. A zero code
 * stores these three and continues through the base connection to SendSdkLogin. Any other code is
 * only logged through ErrorCode. SetEnterServer builds a server id, tells the Android activity
 * about it and keeps it as the pay parameter. Exit is routed to SdkControl.Logout, so it runs this
 * class's logout, which calls the activity and then the base hook.
 */
using Utils.Json;
using System;
using UnityEngine;
using LitJson;
public class WugwanControl : SdkControl
{
    /// <summary>
    /// Non-zero callback codes are cast to this enum. A defined value such as 205 logs as
    /// CanleLogin, while an undefined one such as 999 logs as "999".
    /// </summary>
    private enum ErrorCode
    {
        NotLogin = 201,          // 未登录（游戏自行检查）
        TimeOutOrLogout = 202,   // 超时未登录或已退出登录
        NetError = 203,          // 网络错误
        ParamError = 204,        // 参数错误（游戏自行检查）
        CanleLogin = 205,        // 开发者取消登录
    }

    private string tokenId;
    private string signId;
    /// <summary>
    /// Set only by SetEnterServer and returned as strPayParams, so the base sdkPay sends the last
    /// server id chosen.
    /// </summary>
    private string serverId;
    private string appId;
    public override string strWelcome
    {
        get
        {
            return "5gwan玩家";
        }
    }
    protected override string strPayParams
    {
        get
        {
            return serverId;
        }
    }

    protected override void OnLoginResult(string info)
    {
        Debug.Log(info);
        try
        {
            JsonData jd = JsonMapper.ToObject(info);
            int code = (int)jd["code"];
            if (code == 0)
            {
                tokenId = (string)jd["token"];
                signId = (string)jd["sign"];
                appId = (string)jd["appid"];
                base.OnLoginResult(info);
            }
            else
            {
                 // No toast is shown; login simply stops after the log.
                 ParseErrorCode((ErrorCode)code);
            }
        }
        catch (Exception e) { Debug.LogError(e); }
    }

    void ParseErrorCode(ErrorCode code)
    {
        Debug.Log("5gwan callback:" + code);
    }

    protected override void SendSdkLogin()
    {
        CMD_PS_5GWanLogin login = new CMD_PS_5GWanLogin();
        login.cToken = tokenId;
        login.cSign = signId;
        login.cAppID = appId;
        PlatformServer.SetLoginInfo(ref login.Logininfo);
        PlatformServer.SendRequst((uint)EPHP_GS.PHP_GS_LOGIN, (uint)EHP_S_LOGIN_SubCmd.PHP_S_LOGIN_SubCmd_PlatForm5GWAN, login);
    }

	protected override void RecvSdkLogin(CMD_Net_Mes nm)
    {
        CMD_PS_5GWanReturn result = Converter.Bytes2Struct<CMD_PS_5GWanReturn>(nm.byteData);
        Toast.Show("5gwan登录");
        account = result.cAccount;
    }

    protected override void sdkLogout()
    {
        // Does the same as SdkControl.Call("Logout"), then runs the base hook.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                jo.Call("Logout");
        }
        base.sdkLogout();
    }

    protected override void sdkExit()
    {
        // SdkControl.Logout calls singleton.sdkLogout, so with this class as singleton, exiting
        // ends in the activity's Logout.
        SdkControl.Logout();
    }

    protected override void SetEnterServer(string serverName)
    {
        // For example, server name "12" becomes "S12", and the prefixed id is what the activity
        // and the base method receive.
        serverId = "S" + serverName;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                jo.Call("SetServer", new AndroidJavaObject("java.lang.String", serverId));
        }
        base.SetEnterServer(serverId);
    }
}
