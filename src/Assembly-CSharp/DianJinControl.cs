/*
 * Links a native SDK to the SdkControl flow. OnLoginResult keeps the session id and two numeric
 * ids from a code-0 JSON result, and SendSdkLogin sends them to the hall server in a
 * CMD_PS_DJLogin packet. sdkPay builds a product-name JSON into sPayParams, which strPayParams
 * returns, before deferring to the base payment. Logout and app exit are forwarded to the current
 * Android activity.
 */
using UnityEngine;

/**********************************************************************
// 91SDK对接
**********************************************************************/
public class DianJinControl : SdkControl
{
    private string sessionId;
    private long uid;
    private long djUid;
    private bool bLogin = false;
    /// <summary>
    /// This stays empty until the first valid sdkPay and then holds the most recent product
    /// description.
    /// </summary>
    private string sPayParams = string.Empty;

    public DianJinControl()
    {
    }

    protected override string strPayParams
    {
        get
        {
            return sPayParams;
        }
    }
    
    public override string strWelcome
    {
        get { return "91玩家"; }
    }
    
    protected override void OnLoginResult(string info)
    {
        try
        {
            JsonData jd = JsonMapper.ToObject(info);
            int code = (int)jd["code"];

            /***
            //0：登录成功
            //-11代表登陆失败
            //-12代表登陆时用户取消
             ***/
            if (code == 0)
            {
                sessionId = (string)jd["sessionId"];
                string uid_s = (string)jd["uid"];
                string djid_s = (string)jd["DJID"];
                // TryParse leaves the value at 0 when the string is null or not numeric, so a bad
                // id is sent as 0 rather than failing.
                long.TryParse(uid_s, out uid);
                long.TryParse(djid_s, out djUid);

                bLogin = true;
            }
            else if (code == -12)
            {
                Debug.Log("91 login cancel");
            }
            else
            {
                Debug.LogError("91 login error: code = " + code);
            }

            // In the update scene the launcher continues for any code. Elsewhere the base is
            // notified only on success, so a cancel or failure produces no base callback.
            if (Application.loadedLevelName == "UpdateScene")
            {
                const string strEmpty = "/GameLauncher";
                GameObject pGlobalObj = GameObject.Find(strEmpty);
                if (pGlobalObj)
                {
                    pGlobalObj.SendMessage("LuanchLoader");
                }
                else
                {
                    Debug.LogError(strEmpty + " NOT Found!");
                }
            }
            else if (bLogin)
            {
                base.OnLoginResult(info);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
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

    protected override void SendSdkLogin()
    {
        // This is cleared so the next sdkLogin runs the base login instead of short-circuiting.
        bLogin = false;
        CMD_PS_DJLogin LoginPacket = new CMD_PS_DJLogin();
        LoginPacket.llID = djUid;
        LoginPacket.l91ID = uid;
        LoginPacket.cSessionId = sessionId;
        PlatformServer.SetLoginInfo(ref LoginPacket.Logininfo);
        PlatformServer.SendRequst<CMD_PS_DJLogin>((uint)SocketMes.HALL, (uint)HallCmd.HALL_91LOGIN, LoginPacket);
    }

    protected override void RecvSdkLogin(CMD_Net_Mes nm)
    {
        CMD_PS_DJReturn RecvPacket = Converter.Bytes2Struct<CMD_PS_DJReturn>(nm.byteData);
        Toast.Show("91登录");
        this.account = RecvPacket.cAccount;
    }

    protected override void sdkLogout()
    {
        // The native logout is called first, then the base logout.
        using (AndroidJavaClass AJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject AJO = AJC.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                AJO.Call("Logout");
            }
        }

        base.sdkLogout();
    }

    /// <summary>
    /// This does not call the base appExit; the native side handles the exit.
    /// </summary>
    protected override void appExit()
    {
        using (AndroidJavaClass AJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject AJO = AJC.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                AJO.Call("AppExit");
            }
        }
    }

    protected override void sdkPay(int iPID, string OrderNo, string exData = "")
    {
        //小额支付检查
        G_ChargeData tempCharge = new G_ChargeData();
        // An unknown product id returns without logging or paying.
        if (0 >= ScriptInfo.G_GetChargeData(iPID, ref tempCharge))
        {
            return;
        }

        // With iDiamond 60 and iExtern 6, this yields {"productName":"60+6钻石"}.
        sPayParams = "{" + PackJsonString("productName", tempCharge.iDiamond + "+" + tempCharge.iExtern + "钻石" )+ "}";

        // The caller's exData is replaced by an empty string, and the product description goes
        // through strPayParams instead.
        base.sdkPay(iPID, OrderNo, string.Empty);
    }

    static private string PackJsonString(string name, string value)
    {
        // Produces a single "name":"value" pair without braces; callers add the braces and commas.
        return "\"" + name + "\":" + "\"" + value + "\"";
    }
}
