/*
 * Shared login flow for SDKs that report their result as JSON. OnLoginResult parses the reply and,
 * when code is 0, lets the subclass's ReadLogin store the credentials. It then either starts the
 * loader in UpdateScene or passes a success on to SdkControl. Subclasses send the stored values
 * with SendSdkLogin, which clears bLogin.
 */
using System;
using LitJson;
using UnityEngine;

/**********************************************************************
// 以 JSON 回登录结果的平台 SDK(多酷、百度、宝软)的共同部分:
// code 为 0 时记下账号信息; 在启动场景里登录后启动游戏, 已登录时再登录直接进游戏
**********************************************************************/
public abstract class JsonLoginControl : SdkControl
{
    protected bool bLogin = false;

    /// 平台名(欢迎词、日志、登录提示)
    protected abstract string PlatformName { get; }

    /// 登录成功时从结果里取出账号信息
    protected abstract void ReadLogin(JsonData jd);

    public override string strWelcome
    {
        get { return PlatformName + "玩家"; }
    }

    protected override void sdkLogin()
    {
        // After a successful login, a repeated request skips the SDK: the status moves to Game and
        // the base result handler runs with an empty string.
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
                ReadLogin(jd);
                bLogin = true;
            }
            else
            {
                Debug.LogError(PlatformName + "登录失败: code = " + code);
            }

            // In the update scene only the loader is started, whatever the code was. A success
            // still leaves bLogin set for the next sdkLogin.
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

    protected override void sdkLogout()
    {
        Call("Logout");
    }
}
