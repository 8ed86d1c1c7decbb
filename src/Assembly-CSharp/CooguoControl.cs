/*
 * Hooks a native SDK into the SdkControl login flow. OnLoginResult parses a JSON result, and on
 * code 0 keeps the user id, timestamp and sign. SendSdkLogin packs those values into a
 * CMD_PS_CooGuoLogin request to the hall server, and RecvSdkLogin takes the account from the
 * reply. bLogin lets sdkLogin jump straight to game state after a successful callback, until
 * SendSdkLogin clears it.
 */
using UnityEngine;

/**********************************************************************
// 谷果SDK对接
**********************************************************************/
public class CooguoControl : SdkControl
{
    private int uid;
    private string timestamp;
    private string sign;
    /// <summary>
    /// This is true between a code-0 callback and the next SendSdkLogin.
    /// </summary>
    private bool bLogin = false;

    public CooguoControl()
    {
    }

    public override string strWelcome
    {
        get { return "谷果玩家"; }
    }

    public override bool ownSplash
    {
        get { return true; }
    }

    public override int subVandor
    {
        get { 
            // The first read copies COOGUO_CHANNEL_ID from metadata (default 0) into PlayerPrefs
            // "SUB-CH". Later reads return the stored value even if the metadata changes.
            if (PlayerPrefs.HasKey("SUB-CH"))
            {
                return PlayerPrefs.GetInt("SUB-CH");
            }
            else
            {
                int iValue = MetaData.getInt("COOGUO_CHANNEL_ID", 0);
                PlayerPrefs.SetInt("SUB-CH", iValue);
	            return iValue;
            }
        }
    }

    protected override string strPayParams
    {
        get
        {
            // Builds a JSON object of the server id and name, role id and nickname. It reads
            // TownMain's master data, so it needs that data to be loaded.
            LiteJson json = new LiteJson();
            json["serverID"] = ValidateServer.mGameServer.iSid;
            json["serverName"] = ValidateServer.mGameServer.cRoomName;
            json["roleID"] = PlayerInfo.m_dwGameID;
            CMD_G_MasterData data = TownMain.GetMasterInfo();
            json["roleName"] = data.cNickName;
            return json.ToString();
        }
    }

    protected override void sdkLogin()
    {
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
            int errorCode = (int)jd["code"];
            // Only code 0 counts as success. Other codes leave the stored credentials unchanged
            // and are not logged.
            if (errorCode == 0)
            {
                uid = (int)jd["userId"];
                timestamp = (string)jd["timestamp"];
                sign = (string)jd["sign"];
                bLogin = true;
            }

            if (Application.loadedLevelName == "UpdateScene")
            {
                const string strEmpty = "/GameLauncher";
                GameObject pGlobalObj = GameObject.Find(strEmpty);
                if (pGlobalObj)
                {
                    pGlobalObj.SendMessage("LuanchLoader");
                }
                else if (bLogin)
                {
                    Debug.LogError(strEmpty + " NOT Found!");
                }
            }
            else
            {
                // Outside the update scene the base receives the result for every code.
                base.OnLoginResult(info);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }

    protected override void SendSdkLogin()
    {
        bLogin = false;
        CMD_PS_CooGuoLogin packet = new CMD_PS_CooGuoLogin();
        packet.iUserID = uid;
        packet.cTimeStamp = timestamp;
        packet.cSign = sign;
        PlatformServer.SetLoginInfo(ref packet.Logininfo);
        PlatformServer.SendRequst<CMD_PS_CooGuoLogin>((uint)SocketMes.HALL, (uint)HallCmd.HALL_COOGUOLOGIN, packet);
    }

    protected override void RecvSdkLogin(CMD_Net_Mes nm)
    {
        CMD_PS_CooGuoReturn packet = Converter.Bytes2Struct<CMD_PS_CooGuoReturn>(nm.byteData);
        Toast.Show("谷果登录");
        this.account = packet.cAccount;
    }

    protected override void ValidatedUser(string name = null)
    {
        // Tells the current Android activity that the user is validated before the base runs its
        // own handling. The using blocks release the Java references.
        using (AndroidJavaClass AJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject AJO = AJC.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                AJO.Call("SetValidatedUser", 1);
            }
        }

        base.ValidatedUser();
    }
}
