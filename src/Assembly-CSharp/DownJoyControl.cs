/*
 * Links a native SDK to SdkControl. OnLoginResult reads an errno-coded JSON result and, on 0,
 * keeps the member id and token. SendSdkLogin sends these to the hall server as a
 * CMD_PS_DangLeLogin packet, and RecvSdkLogin reads back the account. bLogin lets sdkLogin jump
 * straight to game state after a success, until the login packet is sent.
 */
using UnityEngine;

/**********************************************************************
// 当乐SDK对接
**********************************************************************/
public class DownJoyControl : SdkControl 
{
    private string memberId = null;
    private string tokenId = null;
    private bool bLogin = false;
    
    public DownJoyControl()
	{}
    
    public override string strWelcome
    {
        get
        {
            return "当乐玩家";
        }
    }
    
    public override bool ownSplash { get { return true; } }

    protected override void OnLoginResult(string info)
    {
        // An empty result returns before the scene check, so in the update scene the launcher is
        // not told to continue.
        if (string.IsNullOrEmpty(info))
        {
            Debug.LogError("当乐登录返回子串为空");
            return;
        }

        try
        {
            JsonData jd = JsonMapper.ToObject(info);
            int errorCode = (int)jd["errno"];
            // Errno 0 stores the credentials, -1 shows the SDK's message as a toast, and any other
            // value is logged with its message.
            switch (errorCode)
            {
                case 0:
                    {
                        memberId = (string)jd["memberId"];
                        tokenId = (string)jd["token"];
                        bLogin = true;
                    }
                    break;
                case -1:
                    string detail = (string)jd["errorMsg"];
                    Toast.Show("SDK错误:" + detail);
                    break;

                default:
                    {
                        string errorMsg = (string)jd["errorMsg"];
                        Debug.LogError("登录错误， 错误码=" + errorCode + ", " + errorMsg);
                    }
                    break;
            }
            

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
        bLogin = false;
        CMD_PS_DangLeLogin packet = new CMD_PS_DangLeLogin();
        // A null or non-numeric member id leaves llMid at 0.
        long.TryParse(memberId, out packet.llMid);
        packet.cToken = tokenId;
        PlatformServer.SetLoginInfo(ref packet.loginInfo);
        PlatformServer.SendRequst<CMD_PS_DangLeLogin>((uint)SocketMes.HALL, (uint)HallCmd.HALL_DANGLELOGIN, packet);
    }

    protected override void RecvSdkLogin(CMD_Net_Mes nm)
    {
        CMD_PS_DangLeReturn packet = Converter.Bytes2Struct<CMD_PS_DangLeReturn>(nm.byteData);
        Toast.Show("当乐登录");
        this.account = packet.cAccount;
    }

    /// <summary>
    /// Only the native logout is called; the base sdkLogout is not invoked here.
    /// </summary>
    protected override void sdkLogout()
    {
        using (AndroidJavaClass AJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject AJO = AJC.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                AJO.Call("Logout");
            }
        }
    }
}
