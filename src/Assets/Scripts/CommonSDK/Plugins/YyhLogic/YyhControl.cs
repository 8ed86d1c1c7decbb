/*
 * Supplies only the welcome text; the login and pay handlers are empty, so a login callback never
 * leads to a server connection.
 */
using LitJson;
using UnityEngine;

public class YyhControl : SdkControl {

    public override string strWelcome
    {
        get
        {
            return "应用汇玩家";
        }
    }

    protected override void SendSdkLogin()
    {
    }

    protected override void RecvSdkLogin(CMD_Net_Mes nm)
    {
    }

    protected override void OnLoginResult(string info)
    {
    }

    protected override void OnPayResult(string info)
    {
    }
}
