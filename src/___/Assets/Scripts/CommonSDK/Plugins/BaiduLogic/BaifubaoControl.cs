using System;
using LitJson;
using UnityEngine;

/**********************************************************************
// 百度（百付宝）SDK对接
**********************************************************************/
public class BaifubaoControl : SdkControl
{
    /// <summary>
    /// 百度登录子消息号（主消息号 EPHP_GS.PHP_GS_LOGIN），服务器返回 111 CMD_PS_WDJReturn
    /// </summary>
    public const uint PHP_S_LOGIN_SubCmd_PlatFormBaidu = 110;

    private long uid;
    private string token;
    private bool bLogin = false;

    public override string strWelcome
    {
        get { return "百度玩家"; }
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
                token = (string)jd["token"];
                bLogin = true;
            }
            else
            {
                Debug.LogError("百度登录失败: code = " + code);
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

    protected override void sdkLogout()
    {
        Call("Logout");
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
