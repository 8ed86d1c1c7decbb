using System;
using LitJson;
using UnityEngine;

/**********************************************************************
// 宝软SDK对接
**********************************************************************/
public class BaoruanControl : SdkControl
{
    /// <summary>
    /// 宝软登录子消息号（主消息号 EPHP_GS.PHP_GS_LOGIN），服务器返回 113 CMD_PS_DangLeReturn
    /// </summary>
    public const uint PHP_S_LOGIN_SubCmd_PlatFormBaoruan = 112;

    private string uid;
    private string token;
    private bool bLogin = false;

    public override string strWelcome
    {
        get { return "宝软玩家"; }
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
                uid = (string)jd["uid"];
                token = (string)jd["token"];
                bLogin = true;
            }
            else
            {
                Debug.LogError("宝软登录失败: code = " + code);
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
        CMD_PS_DangLeLogin login = new CMD_PS_DangLeLogin();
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

    protected override void sdkLogout()
    {
        Call("Logout");
    }
}
