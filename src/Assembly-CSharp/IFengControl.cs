/*
 * Connects a native SDK to SdkControl using a name and ticket from a JSON login result. A
 * non-empty ticket passes the result to the base, and SendSdkLogin sends the ticket to the hall
 * server. RecvSdkLogin replaces the name with the server's user name and sets the adult flag from
 * the reply.
 */
using ProtocolBuffer;
using System;
using System.Xml.Serialization;
using UnityEngine;

/**********************************************************************
// 凤凰SDK对接
**********************************************************************/
public class IFengControl : SdkControl
{
    private string name;
    private string ticket;
    private bool mAdult;

    public IFengControl()
    {
    }

    /// <summary>
    /// This is false until a server reply arrives with iAdult equal to 1.
    /// </summary>
    public bool bAdult { get { return mAdult; } }

    public override string strWelcome
    {
        get
        {
            // This is null before the callback, holds the SDK's name after it, and holds the
            // server's user name after the reply.
            return name;
        }
    }

    protected override void OnLoginResult(string info)
    {
        try
        {
            JsonData jd = JsonMapper.ToObject(info);
            name = (string)jd["name"];
            ticket = (string)jd["ticket"];
            // A null or empty ticket stops the login silently. The name is still stored.
            if (!string.IsNullOrEmpty(ticket))
            {
                base.OnLoginResult(info);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(string.Format("{0}:{1}", e.Message, name));
        }
    }

    protected override void SendSdkLogin()
    {
        CMD_PS_IFengLogin packet = new CMD_PS_IFengLogin();
        packet.cTicket = ticket;
        PlatformServer.SetLoginInfo(ref packet.loginInfo);
        PlatformServer.SendRequst<CMD_PS_IFengLogin>((uint)SocketMes.HALL, (uint)HallCmd.HALL_IFENGLOGIN, packet);
    }

    protected override void RecvSdkLogin(CMD_Net_Mes nm)
    {
        CMD_PS_IFengReturn packet = Converter.Bytes2Struct<CMD_PS_IFengReturn>(nm.byteData);
        this.account = packet.cAccount;
        this.name = packet.cUserName;
        mAdult = packet.iAdult == 1;
    }
}
