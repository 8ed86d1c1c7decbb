/*
 * Adapts a channel SDK whose init, logout and exit are calls on the Android activity through
 * SdkControl.Call. The sub-channel id is read once from manifest metadata, cached in PlayerPrefs
 * and passed to Init. A login callback gives a sid and token, and only a sid other than "-1" goes
 * on through the base connection to SendSdkLogin.
 */
using System;
using LitJson;
using UnityEngine;
public class VGControl : SdkControl
{
    private string sid;
    private string token;
    /// <summary>
    /// 欢迎词
    /// </summary>
    public override string strWelcome
    {
        get
        {
            return "微讯玩家";
        }
    }

    public override int subVandor
    {
        get
        {
            // Caches on first use. If metadata holds 12, the first call stores and returns 12, and
            // later calls read 12 from PlayerPrefs even if the metadata changes.
            if (PlayerPrefs.HasKey("SUB-CH"))
            {
                return PlayerPrefs.GetInt("SUB-CH");
            }
            else
            {
                // Falls back to 0 when the metadata key is absent.
                int subChannel = MetaData.getInt("V5_CHANNEL_ID", 0);
                PlayerPrefs.SetInt("SUB-CH", subChannel);
                return subChannel;
            }
        }
    }
    protected override void sdkInit()
    {
        // The sub-channel id is passed to the activity as a decimal string.
        Call("Init", subVandor.ToString());
    }

    protected override void OnLoginResult(string info)
    {
        Debug.Log(info);
        try
        {
            JsonData jd = JsonMapper.ToObject(info);
            sid = (string)jd["sid"];
            token = (string)jd["token"];

            // A sid of "-1" marks a failed login: the details are logged and no server connection
            // is made.
            if (sid.Equals("-1") == false)
            {
                base.OnLoginResult(info);
            }
            else
            {
                Debug.LogError(string.Format("VG Login Err:sid={0};token={1}", sid, token));
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    protected override void SendSdkLogin()
    {
        CMD_PS_WeiXunGameLogin login = new CMD_PS_WeiXunGameLogin();
        // Only the sid goes into the request; the token appears just in the error log.
        login.cLoginID = sid;
        PlatformServer.SetLoginInfo(ref login.loginInfo);
        PlatformServer.SendRequst((uint)EPHP_GS.PHP_GS_LOGIN, (uint)EHP_S_LOGIN_SubCmd.PHP_S_LOGIN_SubCmd_PlatFormLPWeiXun, login);
    }

	protected override void RecvSdkLogin(CMD_Net_Mes nm)
    {
        CMD_PS_WeiXunReturn result = Converter.Bytes2Struct<CMD_PS_WeiXunReturn>(nm.byteData);
        Toast.Show("微讯登录");
        account = result.cAccount;
    }

    protected override void sdkExit()
    {
        Call("Exit");
    }

    protected override void sdkLogout()
    {
        Call("Logout");
    }
}
