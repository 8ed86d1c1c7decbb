using System;
using LitJson;
using UnityEngine;

/**********************************************************************
// 百度多酷SDK对接
**********************************************************************/
public class BaiduControl : SdkControl
{
    /// <summary>
    /// 多酷登录子消息号（主消息号 EPHP_GS.PHP_GS_LOGIN），服务器返回 109 CMD_PS_91Return
    /// </summary>
    public const uint PHP_S_LOGIN_SubCmd_PlatFormDuoKu = 108;

    private long uid;
    private string sessionId;
    private bool bLogin = false;

    public override string strWelcome
    {
        get { return "多酷玩家"; }
    }

    protected override void sdkLogin()
    {
        if (bLogin)
        {
            SdkControl.SDKStat = SdkControl.Status.Game;
            base.OnLoginResult("");
        }
        else
        {
            base.sdkLogin();
        }
    }

    protected override void OnLoginResult(string info)
    {
        try
        {
            JsonData jd = JsonMapper.ToObject(info);
            int code = (int)jd["code"];
            if (code == 0)
            {
                long.TryParse((string)jd["uid"], out uid);
                sessionId = (string)jd["sessionId"];
                bLogin = true;
            }
            else
            {
                Debug.LogError("多酷登录失败: code = " + code);
            }

            if (Application.loadedLevelName == "UpdateScene")
            {
                GameObject pGlobalObj = GameObject.Find("/GameLauncher");
                if (pGlobalObj)
                    pGlobalObj.SendMessage("LuanchLoader");
            }
            else if (bLogin)
            {
                base.OnLoginResult(info);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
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

    protected override void sdkLogout()
    {
        Call("Logout");
    }

    protected override void sdkExit()
    {
        Call("Exit");
    }
}
