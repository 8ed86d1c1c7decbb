/*
 * Links a native SDK to SdkControl. A successful JSON login result supplies an authorization code,
 * which SendSdkLogin sends to the hall server. The reply returns an access token and platform user
 * id, which strPayParams later embeds in the payment JSON along with the nickname and game id.
 */
using UnityEngine;

/**********************************************************************
// 360SDK对接
**********************************************************************/
public class QiHooControl : SdkControl
{
    /// <summary>
    /// This comes from the SDK callback's data.code and is sent to the server unchanged.
    /// </summary>
    string mAuthorizationCode = string.Empty;
    /// <summary>
    /// This and mQihooUserID stay empty until RecvSdkLogin fills them from the server reply.
    /// </summary>
    string mAccessToken = string.Empty;
    string mQihooUserID = string.Empty;

    public QiHooControl()
    {
    }

    protected override string strPayParams
    {
        get
        {
            CMD_G_MasterData MasterData = TownMain.GetMasterInfo();
            // Builds the payment JSON from the token and id of the last server reply, the nickname
            // and the game id. Before any reply, the first two values are empty strings.
            string str = "{" +
                         PackJsonString("AccessToken", mAccessToken) + "," +
                         PackJsonString("QihooUserID", mQihooUserID) + "," +
                         PackJsonString("appUserName", MasterData.cNickName) + "," +
                         PackJsonString("appUserID", PlayerInfo.m_dwGameID.ToString()) + "," +//应用内的用户ID
                         PackJsonString("notifyUri", "http://pay-notify.example:8000") +
                         "}";
            return str;
        }
    }
    
    public override string strWelcome
    {
        get
        {
            return "360玩家";
        }
    }

    protected override void OnLoginResult(string info)
    {
        // A null or empty result means the login screen returned without data. A toast is shown
        // and nothing is forwarded.
        if (info == null || string.IsNullOrEmpty(info))
        {
            Toast.Show("从360登录界面返回。");
            return;
        }

        try
        {
            JsonData jd = JsonMapper.ToObject(info);
            int errorCode = (int)jd["errno"];
            // data is read before errno is checked, so a result without it lands in the catch even
            // for failure codes.
            JsonData jdata = jd["data"];
            if (errorCode == 0)
            {
                mAuthorizationCode = (string)jdata["code"];
                base.OnLoginResult(info);
            }
            else
            {
                Toast.Show("登录失败，错误码=" + errorCode);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// The whole login packet carries only the authorization code plus the common login info.
    /// </summary>
    protected override void SendSdkLogin()
    {
        CMD_PS_QHLogin packet = new CMD_PS_QHLogin();
        packet.cCode = mAuthorizationCode;
        PlatformServer.SetLoginInfo(ref packet.Logininfo);
        PlatformServer.SendRequst<CMD_PS_QHLogin>((uint)SocketMes.HALL, (uint)HallCmd.HALL_QHLOGIN, packet);
    }

    protected override void RecvSdkLogin(CMD_Net_Mes nm)
    {
        CMD_PS_QHReturn packet = Converter.Bytes2Struct<CMD_PS_QHReturn>(nm.byteData);
        Toast.Show("360登录");
        mAccessToken = packet.cAccessToken;
        mQihooUserID = packet.cID;
        account = packet.cAccount;
    }

    protected override void sdkLogout()
    {
        base.sdkLogout();
    }

    static private string PackJsonString(string name, string value)
    {
        return "\"" + name + "\":" + "\"" + value + "\"";
    }

    /// <summary>
    /// Builds a sample payment string and parses it back, logging each field. This shows whether
    /// the PackJsonString output is valid JSON for these values.
    /// </summary>
    public static void Test()
    {
        string str = "{" +
                     PackJsonString("AccessToken", "33333") + "," +
                     PackJsonString("QihooUserID", "333111") + "," +
                     PackJsonString("appUserName", "测试啊") + "," +
                     PackJsonString("appUserID", "223311") + "," +//应用内的用户ID
                     PackJsonString("notifyUri", "http://test-notify.example:8000") +
                     "}";

        JsonData jd = JsonMapper.ToObject(str);
        Debug.LogError(jd["AccessToken"]);
        Debug.LogError(jd["QihooUserID"]);
        Debug.LogError(jd["appUserName"]);
        Debug.LogError(jd["appUserID"]);
        Debug.LogError(jd["notifyUri"]);
    }
}
