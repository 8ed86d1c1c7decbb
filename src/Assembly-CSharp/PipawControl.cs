/*
 * Links a native SDK to SdkControl. OnLoginResult keeps the username, sid and time from a JSON
 * result, and SendSdkLogin sends them as a CMD_PS_PiPaWLogin packet. RecvSdkLogin stores the
 * account from the reply. bLogin lets sdkLogin jump to game state until the login packet is sent.
 */
using UnityEngine;

/**********************************************************************
// PIPAW SDK对接
**********************************************************************/
public class PipawControl : SdkControl 
{
    private string username;
    private string sid;
    private string time;
    private bool bLogin = false;
    
    public PipawControl()
	{}
    
    public override string strWelcome
    {
        get
        {
            return username;
        }
    }

    protected override string strPayParams
    {
        get
        {
            LiteJson json = new LiteJson();
            // The payer is the local player's user id, as a JSON string.
            json["payer"] = PlayerData.MyData.UserID.ToString();
            return json.ToString();
        }
    }

    protected override void OnLoginResult(string info)
    {
        try
        {
            JsonData userInfo = JsonMapper.ToObject(info);
            username = (string)userInfo["username"];
            sid = (string)userInfo["sid"];
            time = (string)userInfo["time"];
            // This is reached only if all three fields were read without an exception.
            bLogin = true;
        }
        catch (System.Exception e)
        {
            // Whatever fields were read before the failure stay assigned, and bLogin stays false.
            Debug.LogError(System.String.Format("{0}:{1}-{2}", e.Message, username, time));
        }

        // This scene check runs even after a parse failure, so the update scene still continues
        // loading.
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

    protected override void SendSdkLogin()
    {
        // This is cleared so the next sdkLogin runs the base login.
        bLogin = false;
        CMD_PS_PiPaWLogin pipawLogin = new CMD_PS_PiPaWLogin();
        pipawLogin.cUserName = username;
        pipawLogin.cSID = sid;
        pipawLogin.cTime = time;
        PlatformServer.SetLoginInfo(ref pipawLogin.loginInfo);
        PlatformServer.SendRequst<CMD_PS_PiPaWLogin>((uint)SocketMes.HALL, (uint)HallCmd.HALL_PIPAWLOGIN, pipawLogin);
    }

    protected override void RecvSdkLogin(CMD_Net_Mes nm)
    {
        CMD_PS_PiPaWReturn pipawReturn = Converter.Bytes2Struct<CMD_PS_PiPaWReturn>(nm.byteData);
        this.account = pipawReturn.cAccount;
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
}
