/*
 * Sends a one-off client failure report over a socket connection. Report records the error text
 * and starts an asynchronous connect by address or by host name. Update polls the socket state
 * every frame, and on the first frame it sees the socket connected it builds and sends the report
 * packet, then quits the application if bAutoQuit is set. isConnected is the latch that keeps the
 * packet from going out twice on one connection, and each Report call clears it so a new
 * connection sends again.
 */
using System;
using UnityEngine;
using System.Net;

public class UpdateReport :  MonoBehaviour
{
    private CCSocket socket = new CCSocket();

    private bool isConnected = false;

    private string error = null;

    [HideInInspector]
    public bool bAutoQuit = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // The connect is asynchronous, so polling here is the only point where the report can be
        // sent once the connection is up.
        switch (socket.GetNS())
        {
            case NetState.NSConnecting:
                break;
            case NetState.NSConnected:
                if (!isConnected)
                {
                    isConnected = true;
                    StartExceptionReport();
                }
                break;
            // Closing on error moves the socket towards the close or invalid states, which clear
            // the latch on a later frame.
            case NetState.NSNetError:
                socket.Close();
                break;
            case NetState.NSNetClose:
            case NetState.NSNetInvalid:
                if (isConnected)
                {
                    isConnected = false;
                }
                break;
        }
	}

    void OnDestroy()
    {
        socket.Close();
    }

    void StartExceptionReport()
    {
        CMD_PS_ClientFail stClientFail = new CMD_PS_ClientFail(true);

        stClientFail.iChannelID = (int)VersionDefine.m_vandorID;
        stClientFail.iVersionID = 10610;
        stClientFail.cOperation = error;
        stClientFail.cInfo = GetPhoneInfo.GetPhoneOSInfo();

        byte[] buffer = Converter.Struct2Bytes(stClientFail);

        socket.Send((uint)NetDefine.VC_CLIENT_SET, 151, buffer, (uint)buffer.Length, true);

        Debug.Log("StartExceptionReport");

        // Quit is requested only after Send has been called, so the packet is at least handed to
        // the socket first.
        if (bAutoQuit)
        {
            Application.Quit();
        }
    }

    public void Report(string host, string strError)
    {
        string[] urlParts = host.Split(new[] {':'}, StringSplitOptions.RemoveEmptyEntries);

        if (urlParts != null && urlParts.Length > 1)
        {
            string hostName = urlParts[0];
            int hostPort = int.Parse(urlParts[1]);

            Report(hostName, hostPort, strError);
        }
    }

    public void Report(string hostName, int hostPort, string strError)
    {
        // Dropping any previous connection and clearing the latch lets a repeated Report start a
        // fresh cycle that Update will send on again.
        socket.Close();
        isConnected = false;
        error = strError;

        Debug.Log(string.Format("Connect [{0}:{1}] for Report: {2}", hostName, hostPort, strError));

        if (GetPhoneInfo.IsConnected())
        {
            // IPAddress.Parse acts as a test: a literal address goes to ConnectIP, and anything
            // that throws, including ConnectIP itself, falls back to ConnectHost with the same
            // name and port.
            try
            {
                IPAddress.Parse(hostName);
                socket.ConnectIP(hostName, hostPort);
            }
            catch (Exception)
            {
                socket.ConnectHost(hostName, hostPort);
            }
        }
        else
        {
            Debug.Log("The network is unavailable!");
        }
    }
}
