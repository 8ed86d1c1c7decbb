/*
 * Connects the SdkControl login and payment flow to a native SDK through Call and CallReturn, and
 * reads its settings from MetaData. The native login callback reaches OnLoginResult as JSON. A
 * code of 1 stores the welcome text and an info string, and sets bLogin. SendSdkLogin then appends
 * that info string, UTF-8 encoded, after the fixed login struct and sends both to the hall server.
 * RecvSdkLogin reads the account and display name from whichever reply layout matches the received
 * length.
 */
using UnityEngine;

public class CommonControl : SdkControl
{
    private string sWelcome;
    private string sdkInfo;
    /// <summary>
    /// Within this class it is set only by a code-1 callback and cleared when the login packet is
    /// sent. While it is true, sdkLogin skips the base login flow.
    /// </summary>
    public bool bLogin = false;

    public CommonControl()
    {
    }

    public override string strWelcome
    {
        get { return sWelcome; } 
    }

    public override int subVandor
    {
        // This is queried from the native side on every read and is not cached.
        get { return CallReturn<int>("getSubVandor"); }      
    }

    public override bool ownSplash
    {
        get { return MetaData.getBoolean("SPLASH", false); }
    }

    public override OrderType orderType
    {
        get
        {
            // Enum.Parse is case-sensitive and throws when the metadata holds a name that is not
            // in OrderType. Without the key, it falls back to ByCP.
            return (OrderType)System.Enum.Parse(typeof(OrderType), MetaData.getString("ORDER-TYPE", "ByCP"));
        }
    }

    protected override void sdkLogin()
    {
        // After a successful SDK callback, this skips the base login, marks the status as Game,
        // and hands the base an empty result.
        if (bLogin)
        {
            SdkControl.SDKStat = SdkControl.Status.Game;
            base.OnLoginResult("");
        } else {
            base.sdkLogin();
        }
    }

    protected override void OnLoginResult(string info)
    {
        try
        {
            JsonData jd = JsonMapper.ToObject(info);
            // Code 1 is success and 0 is cancel; any other value is logged as a failure. A missing
            // or non-integer code throws, and the catch below then forwards nothing.
            int errorCode = (int)jd["code"];
            
            if (errorCode == 1)
            {
                sWelcome = (string)jd["welcome"];
                sdkInfo = (string)jd["info"];
                bLogin = true;
            }
            else if (errorCode == 0)
            {
                Debug.Log("取消登陆");
            }
            else
            {
                Debug.LogError("登陆失败, 错误码=" + errorCode);
            }

            // In the update scene the result never reaches the base. The launcher object is told
            // to continue loading, whatever the code was. In every other scene the base receives
            // the result for any code.
            if (Application.loadedLevelName == "UpdateScene")
            {
                const string strEmpty = "/GameLauncher";
                GameObject pGlobalObj = GameObject.Find(strEmpty);
                Debug.Log("Update scene luanchloader");
                if (pGlobalObj)
                {
                    pGlobalObj.SendMessage("LuanchLoader");
                }
                else
                {
                    Debug.LogError(strEmpty + " NOT Found!");
                }
            }
            else
            {
                base.OnLoginResult(info);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }

    protected override void sdkPay(int iPID, string OrderNo, string exData = "")
    {
        //小额支付检查
        G_ChargeData tempCharge = new G_ChargeData();
        // A result of zero or less means the product id is unknown, so the native payment is never
        // started.
        if (0 >= ScriptInfo.G_GetChargeData(iPID, ref tempCharge))
        {
            Debug.LogError("Erro PID = " + iPID);
            return;
        }

        // The caller's exData is wrapped as the "params" value next to the game id, role and
        // server id. For example, exData "abc" becomes
        // {"uid":"…","role":"…","server":"…","params":"abc"}.
        JsonData data = new JsonData();
        data["uid"] = PlayerInfo.m_dwGameID.ToString();
        data["role"] = TownMain.MasterName;
        data["server"] = ValidateServer.mGameServer.iSid.ToString();
        data["params"] = exData;
        exData = data.ToJson();

        if (GameLauncher.IsDebug)
        {
            // In debug builds every product is charged as amount 1.
            tempCharge.iRMB = 1;
        }

        Debug.Log("ext = " + exData);
        Call("StartPay", tempCharge.iRMB, OrderNo, exData);
    }

    protected override void SendSdkLogin()
    {
        // This is cleared before sending, so a later sdkLogin goes through base.sdkLogin again.
        bLogin = false;
        CMD_PS_sdkLogin packet = new CMD_PS_sdkLogin();
        packet.cSdkName = VersionDefine.sdkName;
        PlatformServer.SetLoginInfo(ref packet.loginInfo);
        byte[] data = Converter.Struct2Bytes(packet);
        // This needs a prior code-1 callback, because sdkInfo is assigned only there.
        byte[] extData = System.Text.Encoding.UTF8.GetBytes(sdkInfo);
        // The struct bytes are followed directly by the info bytes, with no length prefix. For
        // example, a 100-byte struct plus 20 info bytes is sent as 120 bytes.
        byte[] newdata = new byte[data.Length + extData.Length];

        System.Array.Copy(data, newdata, data.Length);
        System.Array.Copy(extData, 0, newdata, data.Length, extData.Length);
        Debug.LogError("登陆消息: len = " + newdata.Length);
        PlatformServer.Send((uint)SocketMes.HALL, (uint)HallCmd.HALL_SDKLOGIN, newdata, (uint)newdata.Length);
    }

    protected override void RecvSdkLogin(CMD_Net_Mes nm)
    {
        string welcome = "";
        // A reply exactly the size of CMD_PS_sdkReturn is read in the short layout. Any other
        // length is read as CMD_PS_sdkReturnEx.
        if (nm.byteData.Length == System.Runtime.InteropServices.Marshal.SizeOf(typeof(CMD_PS_sdkReturn)))
        {
            CMD_PS_sdkReturn packet = Converter.Bytes2Struct<CMD_PS_sdkReturn>(nm.byteData);
            welcome = packet.cUserName;
            // An empty server name keeps the welcome text that came from the SDK callback.
            if (!string.IsNullOrEmpty(welcome))
            {
                sWelcome = welcome;
            }
            account = packet.cAccount;
        }
        else
        {
            CMD_PS_sdkReturnEx packet = Converter.Bytes2Struct<CMD_PS_sdkReturnEx>(nm.byteData);
            welcome = packet.cUserName;
            if (!string.IsNullOrEmpty(welcome))
            {
                sWelcome = welcome;
            }
            account = packet.cAccount;
            Debug.Log("recvSdk login account:" + account);
        }

        Debug.Log(string.Format("Welcome[{0}]->[{1}]", welcome, sWelcome));
    }

    protected override void sdkExit()
    {
        Call("Exit");
    }

    protected override void sdkLogout()
    {
        Call("Logout");
    }

    protected override  void ChangeAccount()
    {
        // The native account switch runs only when ResData has a non-empty ChangeAccount entry.
        if (!string.IsNullOrEmpty(ResData.getString("ChangeAccount", string.Empty)))
        {           
            Call("ChangeAccount");
        }
    }

    protected override void sdkPayLostFix()
    {
        Call("PayLostFix");
    }

    protected override void sdkPayConsume(string order)
    {
        Call("PayConsume");
    }
}
