/*
 * Keeps one live connection to the platform login server, turns login, registration, password and
 * binding actions into binary requests, and turns server replies into UI changes. ConnectPlatform
 * adds a PlatformServer component. Its Start destroys any earlier instance, stores itself in the
 * static m_oldConect and opens the socket, and the static send methods all go through that
 * instance. Each frame, Update polls the socket state. On the first connected frame it hides the
 * waiting indicator, starts receiving and runs the stored callback once; on later frames it pulls
 * one message and dispatches it to a handler by main and sub ID. Network errors are retried on a
 * timer, and most final replies end with Close, which tears the instance down.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;
using System.Net;
using System.Text;
using System.IO;


public class PlatformServer : MonoBehaviour
{
	/// <summary>
	/// The single live instance that the static methods use; Start replaces it and Close clears it,
	/// so null means no connection exists.
	/// </summary>
	private static PlatformServer m_oldConect = null;
	/// <summary>
	/// Holds one pending action to run when the socket first reports connected; CheckNetState
	/// clears it after running it, so it fires once per stored value.
	/// </summary>
	public static ConnectedCallBack m_connectedCallBack;	//连接后处理的事情
	/// <summary>
	/// Raw announcement bytes from the last broadcast message; strBroadInfo decodes them on read.
	/// </summary>
	private static byte[] m_broadInfo;
	private CCSocket m_socket = new CCSocket();
	/// <summary>
	/// Set by ConnectServer so that CheckNetState can tell the first connected frame (setup) from
	/// later ones (message handling).
	/// </summary>
	private bool m_bStartConnect = false;
	private const int RECONNECT_TIME = 3;
	private const int RECONNECT_SPACE = 3;		//3秒重新尝试连接一次
	/// <summary>
	/// Counts error-state retries; only CheckNetState changes it, and only upward.
	/// </summary>
	private int m_iReconnectTime = 0;
	/// <summary>
	/// Seconds accumulated in the error state since the last retry, compared against
	/// RECONNECT_SPACE.
	/// </summary>
	private float m_fReconnectSpace = 0f;

	/// <summary>
	///  Unity 游戏对象初始化函数
	/// </summary>
	void Awake()
	{
	}

	///  Unity 游戏对象启动函数
	void Start()
	{
		// Emptied on each new connection so that ManageLoginFinish fills the list only with
		// servers from this session's reply.
		ServerListPanel.m_gameServerList.Clear();

		// Destroying the previous component before registering this one leaves the static methods
		// using only this newest socket.
		if (m_oldConect != null)
		{
			GameObject.Destroy(m_oldConect);
			m_oldConect = null;
		}
		m_oldConect = this;
		ConnectServer(GetPlatformIPAddr(), GetPlatformPort());
		// Waiting indicator with zero IDs; CheckNetState hides it on the first connected frame.
		NetWaiting.Show(0, 0, string.Empty);
	}

	void Update()
	{
		// Polling here is the only place connection progress and incoming messages are processed,
		// so nothing is received while no component is active.
		CheckNetState();
	}

	/// <summary>
	/// Closes the socket, destroys the component and nulls the static reference, after which GetNS
	/// reports NSNetClose and Send refuses to send.
	/// </summary>
	public static void Close()
	{
        if (m_oldConect != null)
        {
            m_oldConect.m_socket.Close();
        }
        GameObject.Destroy(m_oldConect);
        m_oldConect = null;
		NetWaiting.Hide();
	}

	//获取网络连接状态
	public static NetState GetNS()
	{
		// With no instance, the connection counts as closed, so ConnectPlatform takes the branch
		// that creates a new component.
		if (m_oldConect == null)
		{
			return NetState.NSNetClose;
		}
		return m_oldConect.m_socket.GetNS();
    }

	//连接登录服务器
	public static void ConnectPlatform(ConnectedCallBack callBack = null)
	{
		NetWaiting.Show(0, 0, string.Empty);
		NetState ns = GetNS();
		// Already connected: the callback runs immediately on the caller's stack.
		if (ns == NetState.NSConnected)
		{
			if (callBack != null)
			{
				callBack();
			}
		}
		else if (ns == NetState.NSConnecting)
		{
			// Still connecting: replaces any pending callback, even with null, because the field
			// holds only one.
			m_connectedCallBack = callBack;
		}
		else
		{
			// Error, closed or invalid: discard the old component, keep the callback and add a
			// fresh component whose Start opens a new connection.
			if (m_oldConect != null)
			{
				GameObject.Destroy(m_oldConect);
				m_oldConect = null;
			}

			// A null callback leaves an earlier stored one in place here, unlike the connecting
			// branch.
			if (callBack != null)
			{
				m_connectedCallBack = callBack;
			}
			GameObject netLogin = InitLoginScenes.GetNetLogin();
			netLogin.AddComponent<PlatformServer>();
		}
	}

	//连接SOCKET
	void ConnectServer(string strIP, uint iPort)
	{
		Debug.Log("Connect to Platform >> " + strIP + ":" + iPort);

		try
		{
			IPAddress.Parse(strIP);
			m_socket.ConnectIP(strIP, (int)iPort);
		}
		catch (FormatException e)
		{
			m_socket.ConnectHost(strIP, (int)iPort);
			Debug.Log(e.Message + " Try Host.");
		}

		// Set after either path, and again on every ReConnect, so Receive and the callback run
		// again after each successful reconnect.
		m_bStartConnect = true;
	}

	//发送消息
	public static void Send(uint mainID, uint subID, byte[] data, uint dataLen)
	{
		// Without an instance or an established connection, the message is only logged and
		// dropped; nothing is queued for later.
		if (m_oldConect != null)
		{
			if (m_oldConect.m_socket.GetNS() != NetState.NSConnected)
			{
				Debug.LogError("not connect !");
				return;
			}
			m_oldConect.m_socket.Send(mainID, subID, data, dataLen, true, false);

			// debug all msg send
			Debug.Log("plat >> :" + mainID + "," + subID);
            // Shows the waiting indicator keyed by this request's IDs; AnalysisServerReply hides
            // it with the IDs of each reply.
            NetWaiting.Show(mainID, subID, string.Empty);
        }
		else
		{
			Debug.LogError("not connect !");
		}
	}

	//获取服务器IP
	private static string GetPlatformIPAddr()
	{
        // When underVersion is true, the built-in address is used; otherwise the SDK is asked,
        // with the test address as fallback.
        if(PatchChecker.underVersion)
        {
            return VersionDefine.m_platformServerIP;
        }
        else
        {
            string ipaddr = string.Empty;
            // The SDK is queried only when the ProxyServer resource string is non-empty; 2 is the
            // server type argument.
            if (!string.IsNullOrEmpty(ResData.getString("ProxyServer", string.Empty)))   //华为的sdk为空
            {
                ipaddr = SdkControl.GetPlatformServer(2); //服务器类型为平台服务器
            }    
            // If the SDK is skipped or returns an empty string, the test platform IP is used.
            return string.IsNullOrEmpty(ipaddr) ? VersionDefine.m_strTestPlatformIP : ipaddr;
        }

	}

	//获取服务器端口
	private static uint GetPlatformPort()
	{
        if(PatchChecker.underVersion)
        {
            return VersionDefine.m_dwPlatServerPort;
        }
        else
        {
            int port = 0;
            if (!string.IsNullOrEmpty(ResData.getString("ProxyServer", string.Empty)))   //华为的sdk为空
            {
                port = SdkControl.GetPlatformPort(2);   //服务器类型为平台服务器
            }
            // Zero means no SDK value. For example, no ProxyServer entry gives port 33000, and an
            // SDK value of 8000 gives 8000.
            return (uint)(port == 0 ? 33000 : port); ;

        } 
	}

	#region 各种类型的登录请求

	/// 账户登录
	public static void SendLoginInfo(string strName, string strPasswordMD5)
	{
		//构造登录结构,登陆信息
		LoginInfo info = new LoginInfo();
		// Only some LoginInfo fields are set here; mobile, IMSI, IMEI, sub channel and network
		// type, which SetLoginInfo fills, keep their defaults.
		info.iRpt = 0;
		info.cMachineID = PlayerInfo.GetMachineAccount();
        info.cMachineName = GetPhoneInfo.GetDeviceModel();
		info.cResolutionRatio = GetResolutionRatio();
		info.cOS = GetPhoneInfo.GetSystemVersion();
		info.iMemery = GetPhoneInfo.GetRamSize();
        info.cMac = GetPhoneInfo.PublicGetMacAddress();
		info.iFormChanneID = GetPhoneInfo.GetVandorID();
		//构造登录结构,平台登录
		if (strName.Length > 32)
		{
			// Names longer than 32 characters use the Ex layout, otherwise CMD_PS_Login; both are
			// sent with the same main and sub IDs and with the chosen struct's marshaled size as
			// the length.
			CMD_PS_LoginEx cmdLogin = new CMD_PS_LoginEx();	//公开账号,密码
			cmdLogin.cUserAccount = strName;
			cmdLogin.cUserPassWord = strPasswordMD5;
			cmdLogin.loginInfo = info;

			byte[] cmdLoginByte = Converter.Struct2Bytes<CMD_PS_LoginEx>(cmdLogin);	
			Send(NETMSG_MAINID.NETMSG_PLATFORM_MAINID, (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_LOGIN_COMPLETE, cmdLoginByte,
			                (uint)Marshal.SizeOf(cmdLogin));
		}
		else
		{
			CMD_PS_Login cmdLogin = new CMD_PS_Login();	//公开账号,密码
			cmdLogin.cUserAccount = strName;
			cmdLogin.cUserPassWord = strPasswordMD5;
			cmdLogin.loginInfo = info;
			byte[] cmdLoginByte = Converter.Struct2Bytes<CMD_PS_Login>(cmdLogin);	
			Send(NETMSG_MAINID.NETMSG_PLATFORM_MAINID, (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_LOGIN_COMPLETE, cmdLoginByte,
			                (uint)Marshal.SizeOf(cmdLogin));
		}


		//扩展信息
		PlayerInfo.m_loginType = E_LoginType.NomalLogin;		//普通登陆
		// Recorded after Send even when Send dropped the message because there was no connection.
		PlayerInfo.m_strAccount = strName;
		PlayerInfo.m_strPasswordMD5 = strPasswordMD5;
	}

	/// 账户注册
	public static void SendRegisterInfo(string strName, string strPasswordMD5)
	{
		//构造注册结构
		CMD_PS_Register cmdRegister = new CMD_PS_Register();
		// Empty defaults keep the marshaled string fields non-null when the caller passes null or
		// empty values.
		cmdRegister.cUserAccount = string.Empty;
		cmdRegister.cUserPassWord = string.Empty;
		

		if (strName != null && !strName.Equals(string.Empty))
		{
			cmdRegister.cUserAccount = strName;
		}
		if (strPasswordMD5 != null && !strPasswordMD5.Equals(null))
		{
			cmdRegister.cUserPassWord = strPasswordMD5;
		}

		//设置登录数据
		SetLoginInfo(ref cmdRegister.loginInfo);

		// CMD_PS_Register发送
	    byte[] cmdRegisterByte = Converter.Struct2Bytes<CMD_PS_Register>(cmdRegister);
		// Sent under the register sub ID; ManageRegisterFinish or ManageRegisterLost handles the
		// reply.
		Send(NETMSG_MAINID.NETMSG_PLATFORM_MAINID, (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_REGISTER, cmdRegisterByte,
		                (uint)Marshal.SizeOf(cmdRegister));

		// Marks the session as a registration login and stores the credentials just sent.
		PlayerInfo.m_loginType = E_LoginType.RegisterLogin;
		PlayerInfo.m_strAccount = strName;
		PlayerInfo.m_strPasswordMD5 = strPasswordMD5;
	}

	/// <summary> 修改账户密码 </summary>
	public static void SendChangePasswordInfo(string strName, string strOldPasswordMD5, string strNewPasswordMD5)
	{
		// The account and both hashes are sent as given, with no local checks.
		CMD_PS_PasswordChangeEx tempChangeTemp = new CMD_PS_PasswordChangeEx();
		tempChangeTemp.cUserAccount = strName;
		tempChangeTemp.cUserOldPassWord = strOldPasswordMD5;
		tempChangeTemp.cUserNewPassWord = strNewPasswordMD5;

		// CMD_PS_PasswordChangeEx发送
		byte[] cmdRegisterByte = Converter.Struct2Bytes<CMD_PS_PasswordChangeEx>(tempChangeTemp);
		Send(NETMSG_MAINID.NETMSG_PLATFORM_MAINID,
		     (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_PASSWORD_CHANGE_EX, cmdRegisterByte,
		     (uint)Marshal.SizeOf(tempChangeTemp));
	}

	/// 快速登陆
	public static void SendFastLoginInfo(string strAccount, string strPasswordMD5)
	{
		//构造数据发送
		CMD_PS_FastLogin cmdFastLogin = new CMD_PS_FastLogin();
		// Empty or null inputs are only logged below; the request is still sent with empty fields.
		cmdFastLogin.cUserAccount = string.Empty;
		cmdFastLogin.cUserPassWord = string.Empty;

		if (strAccount != null && !strAccount.Equals(string.Empty))
		{
			cmdFastLogin.cUserAccount = strAccount;
		}
		else
		{
			Debug.Log("error machine :");
		}
		if (strPasswordMD5 != null && !strPasswordMD5.Equals(string.Empty))
		{
			cmdFastLogin.cUserPassWord = strPasswordMD5;
		}
		else
		{
			Debug.Log("error password :");
		}

		//设置登录数据
		SetLoginInfo(ref cmdFastLogin.loginInfo);

		//发送数据
		byte[] cmdFastLoginByte = Converter.Struct2Bytes<CMD_PS_FastLogin>(cmdFastLogin);
		Send(NETMSG_MAINID.NETMSG_PLATFORM_MAINID, (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_FAST_LONGIN,
		                cmdFastLoginByte, (uint)Marshal.SizeOf(cmdFastLogin));
	}

	/// 快速登陆
	public static void SendFastLoginInfo()
	{
		// PlayerInfo.CreateFastLoginInfo fills both strings through ref before the request is
		// built and sent.
		string accout = string.Empty;
		string password = string.Empty;
        PlayerInfo.CreateFastLoginInfo(ref accout, ref password);
        Debug.LogError(accout);
        SendFastLoginInfo(accout, password);
		// The login type is set only after the request has been handed to Send.
		PlayerInfo.m_loginType = E_LoginType.FastLogin;
	}

	/// 绑定账户数据包
	public static void SendBindAccountInfo(string strOldName, string strName, string strPasswordMD5)
	{
		// These empty assignments are overwritten by the next three lines.
		CMD_PS_BindAccount tempBindAccount = new CMD_PS_BindAccount();
		tempBindAccount.cOldAccount = string.Empty;
		tempBindAccount.cNewAccount = string.Empty;
		tempBindAccount.cNewPassWord = string.Empty;

		tempBindAccount.cOldAccount = strOldName;
		tempBindAccount.cNewAccount = strName;
		tempBindAccount.cNewPassWord = strPasswordMD5;

		// 绑定账户数据包CMD_PS_BindAccount发送
		byte[] tempBindAccountByte = Converter.Struct2Bytes<CMD_PS_BindAccount>(tempBindAccount);
		Send(NETMSG_MAINID.NETMSG_PLATFORM_MAINID, (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_BIND_ACCOUNT, tempBindAccountByte,
		                (uint)Marshal.SizeOf(tempBindAccount));
	}

	#endregion

	/// <summary>
	/// State machine run once per frame. It does first-connect setup, message dispatch, timed
	/// retries on error, and a retry-or-quit dialog on an invalid connection.
	/// </summary>
	void  CheckNetState()
	{
		NetState ns = m_socket.GetNS();
		switch (ns)
		{
			// While connecting, nothing happens and the waiting indicator stays visible.
			case NetState.NSConnecting:			//正在链接
				break;
			case NetState.NSConnected:			//已经链接
				{
					// This branch is taken once per ConnectServer call, because the flag is
					// cleared right away.
					if (m_bStartConnect)
					{
						m_bStartConnect = false;
						NetWaiting.Hide();
                        // Receive is started once per connection. The callback is cleared after it
                        // runs so that later connected frames do not repeat it.
                        m_socket.Receive();

						if (m_connectedCallBack != null)
						{
							m_connectedCallBack();
							m_connectedCallBack = null;
						}
					}
					else
					{
						// At most one message is taken from the socket per frame.
						AnalysisServerReply();
					}
				}
				break;
			case NetState.NSNetError:			//网络故障过一会回再自动重连
				{
					// For counts 0 to 3, a retry happens each time more than 3 s of error frames
					// have passed, and the count rises by one per retry. When the count reaches 4,
					// the next error frame shows the dialog and sets it to 5. After that, retries
					// continue every 3 s with no dialog.
					if (m_iReconnectTime > RECONNECT_TIME)
					{
						// True on one frame only, because the count moves past 4 immediately
						// afterwards.
						if (m_iReconnectTime == RECONNECT_TIME + 1)
						{
							NetWaiting.Hide();
							MessageBox.Show(MessageBox.MB.OK, UILabelEx.Get("请确保网络正常后再登录游戏!"), null, null, null, null, null, null);
						}
						else 
						{
							if (m_fReconnectSpace > RECONNECT_SPACE)
							{
								m_fReconnectSpace = 0f;
								ReConnect();
							}
							else
							{
								m_fReconnectSpace += Time.deltaTime;
							}
						}
						// In this branch the count rises on every error frame, not once per retry.
						m_iReconnectTime += 1;
					}
					else
					{
						if (m_fReconnectSpace > RECONNECT_SPACE)
						{
							// The count rises only when a retry is actually made, so the first
							// four retries are spaced by the timer.
							m_iReconnectTime += 1;
							m_fReconnectSpace = 0f;
							NetWaiting.Show(0, 0, UILabelEx.Get("奋力连接中....."));
							ReConnect();
						}
						else
						{
							m_fReconnectSpace += Time.deltaTime;
						}
					}
				}
				break;
			case NetState.NSNetClose:			//网络手动关闭
				{
					// A connection closed through Close needs no action.
					;
				}
				break;
			case NetState.NSNetInvalid:			//网络故障关闭
				// The dialog is shown only when no popup is open, so it is not stacked every frame
				// while the state stays invalid. Its buttons invoke ReConnect and LoginOut on this
				// gameObject by method name, so those names must stay unchanged.
				if (null == PopupWnd.Instance)
				{ 
					NetWaiting.Hide();
					MessageBox.Show(MessageBox.MB.CONFIRM, 
					                UILabelEx.Get("网络错误&无法建立网络连接，请检查你的网络后重试&重试&退出"),
					                gameObject, "ReConnect", null,
					                gameObject, "LoginOut", null
					               );
				}
				break;
		}
	}

	/// <summary>
	/// Called by name from the invalid-network dialog's exit button.
	/// </summary>
	void LoginOut()
	{
		Application.Quit();
	}

	/// <summary>
	/// Re-reads the address and port, so the underVersion and SDK choices are evaluated again on
	/// every retry.
	/// </summary>
	void ReConnect()
	{
		ConnectServer(GetPlatformIPAddr(), GetPlatformPort());
    }

	void AnalysisServerReply()
	{
		object obj1 = null;
		// obj1 stays null when the socket has no complete message, and the method returns without
		// effect.
		m_socket.GetNetMes(ref obj1);

		if (obj1 == null)
			return;
	
		CMD_Net_Mes mes = (CMD_Net_Mes)obj1;

		// debug all msg recive
		Debug.Log("plat <<: " + mes.dwMainID + "," + mes.dwSubID);
		// Clears the waiting indicator that Send showed for the matching request.
		NetWaiting.Hide(mes.dwMainID, mes.dwSubID);

		switch (mes.dwMainID)
		{
			case (uint)NETMSG_MAINID.NETMSG_PLATFORM_MAINID: ///登陆消息
				{
					switch (mes.dwSubID)
					{
							//检测用消息
						case (uint)NETMSG_PLATFORM_SUBID.NETSUB_C2S_REQUEST_VALIDATE: //检测用消息
							{
								// The handler name says it handles bans: it stores the validate
								// data and only closes the connection if the account is frozen.
								this.ManageValidate(mes.byteData, mes.dwDataSize);
							}
							break;
						case (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_LOGIN_FINISH: //登陆成功
							{
								this.ManageLoginFinish(mes.byteData, mes.dwDataSize);
							}
							break;
						case (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_LOGIN_LOST: //登陆失败
							{
								this.ManageLoginLost(mes.byteData, mes.dwDataSize);
							}
							break;
						case (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_PASSWORD_CHANGE_FAIL: //密码修改失败
							{
								this.ManageChangePasswordFail(mes.byteData, mes.dwDataSize);
							}
							break;
						case (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_PASSWORD_CHANGE_RETURN: //密码修改成功
							{
								this.ManageChangePasswordReturn(mes.byteData, mes.dwDataSize);
							}
							break;
						case (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_REGISTER_FINISH: //注册完成
							{
								this.ManageRegisterFinish(mes.byteData, mes.dwDataSize);
							}
							break;
						case (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_REGISTER_LOST:
                            {
                                this.ManageRegisterLost(mes.byteData, mes.dwDataSize);
                            }
							break;
						case (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_RETURN_BIND_ACCOUNT:
							{
								this.ManageReturnBind(mes.byteData, mes.dwDataSize);
							}
							break;
						case (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_SEND_VERSION:
							{
								this.ManageVersion(mes.byteData, mes.dwDataSize);
							}
							break;
						case (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_FAST_SEND_SERVER:
							{
								this.ManageFastLoginServer(mes.byteData, mes.dwDataSize);
							}
							break;
						case (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_SOCKET_OUTTIME:
							{
								this.ManageOutTime(mes.byteData, mes.dwDataSize);
							}
							break;
						case (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_SERVER_MAINTAIN:
							{
								this.ManageServerMaintain(mes.byteData, mes.dwDataSize);
							}
							break;

						// sdk login    
						case 71:
						// These numeric sub IDs have no enum names here; all of them pass the
						// whole message to the SDK login handler, so any new SDK reply ID must be
						// added to this list.
						case 73:
						case 76:
						case 81:
						case 83:
						case 91:
						case 93:
						case 95:
						case 97:
						case 99:
						case 101:
						case 103:
						case 105:
						case 107:
						case 109:
						case 111:
						case 113:
							{
								SdkControl.OnLoginReturn(mes);
							}
							break;
						case (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_SEND_BROAD:
							{
								this.ManegeGameBroad(mes.byteData, mes.dwDataSize);
							}
							break;
						// Unknown platform sub IDs are only logged.
						default:
							UnityEngine.Debug.Log("未处理的消息：MainID =" + mes.dwMainID + "\tSubID =" + mes.dwSubID);
							break;
					}
				}
				break;
			// Only the database-error sub ID is handled in this group.
			case (uint)NETMSG_MAINID.NETMSG_GAME_FULL:
				{
					switch (mes.dwSubID)
					{
						case (uint)NETMSG_GAME_SUBID.NETSUB_S2C_DB_DEVIANT:
							{
								// 处理消息
								UnityEngine.Debug.Log("处理消息：MainID =" + mes.dwMainID + "\tSubID =" + mes.dwSubID);
								this.ManageDBDeviant(mes.byteData, mes.dwDataSize);
							}
							break;
						default:
							UnityEngine.Debug.Log("未处理的消息：MainID =" + mes.dwMainID + "\tSubID =" + mes.dwSubID);
							break;
					}
				}
				break;
			// Another login on the account; handled by ManageRepeatLogin.
			case (uint)NETMSG_MAINID.NETMSG_GAME_REPEAT_LOGIN:
				{
					switch (mes.dwSubID)
					{
						case (uint)NETMSG_GAME_REPEAT_LOGIN_SUBID.NETSUB_S2C_REPEAT_LOGIN:
							{
								this.ManageRepeatLogin(mes.byteData, mes.dwDataSize);
							}
							break;
						default:
							UnityEngine.Debug.Log("未处理消息");
							break;
					}
				}
				break;
			default:
				UnityEngine.Debug.Log("未处理的消息：MainID =" + mes.dwMainID + "\tSubID =" + mes.dwSubID);
				break;
		}


	}

	// 登陆的时候被登陆服提下去
	void ManageRepeatLogin(byte[] date, uint dateLen)
	{
		// This message must carry no payload; a non-empty one is logged and otherwise ignored.
		if (dateLen != 0)
		{
			UnityEngine.Debug.Log("数据长度错误" + (0) + " " + dateLen);
			return;
		}

		// The UI returns to the start panel before the notice is shown, and the connection is then
		// closed.
		StartLoginPanel.BackHere();
		MessageBox.Show(MessageBox.MB.OK, UILabelEx.Get("账号在其他地方登陆"), null, null, null, null, null, null);
		Close();
	}

	// 数据库异常
	void ManageDBDeviant(byte[] date, uint dateLen)
	{
		if (dateLen != 0)
		{
			UnityEngine.Debug.Log("数据长度错误" + (0) + " " + dateLen);
			return;
		}
		// Same sequence as a repeated login: start panel, notice, close.
		StartLoginPanel.BackHere();
		MessageBox.Show(MessageBox.MB.OK, UILabelEx.Get("数据库连接失败!"), null, null, null, null, null, null);
		Close();
	}

	//登陆失败
	void ManageLoginLost(byte[] date, uint dateLen)
	{
		CMD_PS_LoginLost loginLost = new CMD_PS_LoginLost();
		// The payload length must equal the marshaled size of CMD_PS_LoginLost before it is
		// converted.
		if (dateLen != Marshal.SizeOf(loginLost))
		{
			UnityEngine.Debug.Log("登陆失败消息错误  " + dateLen  + "  " + Marshal.SizeOf(loginLost));
			return;
		}
		//获取数据
		loginLost = Converter.Bytes2Struct<CMD_PS_LoginLost>(date);
		
		UnityEngine.Debug.Log("登陆失败,错误代码=" + loginLost.iLoginLost);
		switch (loginLost.iLoginLost)
		{
			case CMD_PS_Private.LL_ACCOUNT_EXIST:
				MessageBox.Show(MessageBox.MB.OK, UILabelEx.Get("账户名已存在"), null, null, null, null, null, null);
				break;

			case CMD_PS_Private.LL_ACCOUNT_SIZEERROR:
				MessageBox.Show(MessageBox.MB.OK, UILabelEx.Get("账户名尺寸错误"), null, null, null, null, null, null);
				break;

			// An unknown account and a wrong password get the same message, which includes the
			// support phone from VersionDefine.
			case CMD_PS_Private.LL_CANNOT_FINDACCOUNT:
			case CMD_PS_Private.LL_PASSWORD_ERROR:
				MessageBox.Show(MessageBox.MB.OK, UILabelEx.Format("账号若无法正常登陆请使用快速登陆，或联系客服{0}", VersionDefine.m_strTEL), null, null, null, null, null, null);
				break;

			case CMD_PS_Private.LL_DATABASE_ERROR:
				MessageBox.Show(MessageBox.MB.OK, UILabelEx.Get("数据库错误"), null, null, null, null, null, null);
				break;

			default:
				MessageBox.Show(MessageBox.MB.OK, "未知错误", null, null, null, null, null, null);
				break;
		}

		// After any failure code, the account login panel is reopened and the connection is
		// closed, so the next attempt must go through ConnectPlatform again.
		AccountLoginPanel.Create();
		Close();
	}

	//被封
	void ManageValidate(byte[] date, uint dateLen)
	{
		//获取数据
		PlayerInfo.m_validate = Converter.Bytes2Struct<CMD_PS_Validate>(date);
		// The data is stored in PlayerInfo in every case; only a freeze flag of 1 shows the notice
		// and closes.
		if (PlayerInfo.m_validate.bFreeze == (byte)1)
		{
			MessageBox.Show(MessageBox.MB.OK, UILabelEx.Get("账号已被封！"), null, null, null, null, null, null);
			StartLoginPanel.BackHere();
			Close();
		}
	}

	//登陆成功
	void ManageLoginFinish(byte[] date, uint dataLen)
	{
		
		// Runs before the list is parsed.
		PlayerInfo.LoadSaveValidate();
		//解压服务器列表
		byte[] decompress = CLZF2.DllDecompress(date);

		//解析数据
		Game_Server[] gameServerList = Converter.Bytes2Structs<Game_Server>(decompress, 0);
		// An empty list saves the login info and shows an error, but returns without Close, so the
		// connection stays open.
		if (gameServerList.Length == 0)
		{
			PlayerInfo.SaveLoginInfo();
			MessageBox.Show(MessageBox.MB.OK, UILabelEx.Get("加载游戏列表失败"), null, null, null, null, null, null);
			return;
		}

		// Cleared again so that the list holds only this reply's entries, in server order.
		ServerListPanel.m_gameServerList.Clear();
		PlayerInfo.SaveLoginInfo();

		for (int i = 0; i < gameServerList.Length; ++i)
		{
			ServerListPanel.m_gameServerList.Add(gameServerList[i]);
		}
		ServerListPanel.Create();
		// The platform connection is closed once the server list panel is open.
		Close();
	}

	// 密码修改放回失败
	void ManageChangePasswordFail(byte[] date, uint dataLen)
	{
		// The payload is not read; ChangePassword.Judge receives only the outcome.
		Toast.Show("帐号或者密码不对", null, "DynamicPrefabs/UIToast/Toast");
		ChangePassword.GetInstance().Judge(false);
	}

	//密码修改成功
	void ManageChangePasswordReturn(byte[] date, uint dataLen)
	{
		Toast.Show("修改成功密码", null, "DynamicPrefabs/UIToast/Toast");
		ChangePassword.GetInstance().Judge(true);
	}

	//注册成功
	void ManageRegisterFinish(byte[] cData, uint uiDataLen)
	{
		// A successful registration must carry no payload; the register window is then found by
		// its object name and destroyed.
		if (uiDataLen != 0)
		{
			UnityEngine.Debug.Log("注册成功消息错误  " + uiDataLen);
			return;
		}

		UnityEngine.GameObject go = UnityEngine.GameObject.Find("RegisterWindow");
		if (go != null)
			UnityEngine.Object.Destroy(go);

	}

	//注册失败
	void ManageRegisterLost(byte[] cData, uint uiDataLen)
	{
		// Registration failures reuse the login failure struct and the same size check.
		CMD_PS_LoginLost loginLost = new CMD_PS_LoginLost();
		if (uiDataLen != Marshal.SizeOf(loginLost))
		{
			UnityEngine.Debug.Log("注册失败消息错误  " + uiDataLen + "  " + Marshal.SizeOf(loginLost));
			return;
		}
		//获取数据
		loginLost = Converter.Bytes2Struct<CMD_PS_LoginLost>(cData);

		switch (loginLost.iLoginLost)
		{
			case CMD_PS_Private.LL_ACCOUNT_EXIST:
				MessageBox.Show(MessageBox.MB.OK, UILabelEx.Get("账户名已存在"), null, null, null, null, null, null);
				break;
			case CMD_PS_Private.LL_ACCOUNT_SIZEERROR:
				MessageBox.Show(MessageBox.MB.OK, UILabelEx.Get("账户名尺寸错误"), null, null, null, null, null, null);
				break;
			case CMD_PS_Private.LL_NOTHAS_ACCOUNT:
				MessageBox.Show(MessageBox.MB.OK, UILabelEx.Get("帐号错误"), null, null, null, null, null, null);
				break;
			case CMD_PS_Private.LL_PASSWORD_ERROR:
				MessageBox.Show(MessageBox.MB.OK, UILabelEx.Get("帐号密码错误"), null, null, null, null, null, null);
				break;
			case CMD_PS_Private.LL_DATABASE_ERROR:
				MessageBox.Show(MessageBox.MB.OK, UILabelEx.Get("数据库错误"), null, null, null, null, null, null);
				break;
			default:
				MessageBox.Show(MessageBox.MB.OK, "未知错误", null, null, null, null, null, null);
				break;
		}

		// Unlike a login failure, no login panel is reopened here.
		Close();
	}

	//绑定账户反馈
	void ManageReturnBind(byte[] cData, uint uiDataLen)
	{
		CMD_PS_ReturnBind ReturnBind = new CMD_PS_ReturnBind();
		// The size must match CMD_PS_ReturnBind before conversion.
		if (uiDataLen != Marshal.SizeOf(ReturnBind))
		{
			UnityEngine.Debug.Log("注册失败消息错误  " + uiDataLen + "  " + Marshal.SizeOf(ReturnBind));
			return;
		}
		//获取数据
		ReturnBind = Converter.Bytes2Struct<CMD_PS_ReturnBind>(cData);
		UnityEngine.Debug.Log(ReturnBind.cbReturnBind);

		switch (ReturnBind.cbReturnBind)
		{
			// On success, the current master window is cast to BindAccount to save the bound
			// player info, and the fast login state is recorded as bound.
			case CMD_PS_Private.RETURN_BIND_SUCCESS:
				(MasterWnd.Wnd as BindAccount).SaveBindPlayerInfo();
				PlayerInfo.SaveFastLoginInfo(E_FastLoginState.eBinded);
				MessageBox.Show(MessageBox.MB.OK, UILabelEx.Get("账号绑定成功！"), null, null, null, null, null, null);
				break;
			case CMD_PS_Private.RETURN_BIND_NOHAVE:
				MessageBox.Show(MessageBox.MB.OK, UILabelEx.Get("没有需要绑定账号！"), null, null, null, null, null, null);
				break;
			case CMD_PS_Private.RETURN_BIND_HAVE:
				MessageBox.Show(MessageBox.MB.OK, UILabelEx.Get("账户名已存在"), null, null, null, null, null, null);
				break;
			case CMD_PS_Private.RETURN_BIND_ERROR:
				MessageBox.Show(MessageBox.MB.OK, UILabelEx.Get("账号绑定失败！"), null, null, null, null, null, null);
				break;
			default:
				MessageBox.Show(MessageBox.MB.OK, "未知错误", null, null, null, null, null, null);
				break;
		}

		// The connection is closed after every bind result.
		Close();
	}

	//版本检测反馈
	void ManageVersion(byte[] cData, uint uiDataLen)
	{
    }

	//快速登陆资源返回
	void ManageFastLoginServer(byte[] cData, uint uiDataLen)
	{
	}

	//在线时间返回
	void ManageOutTime(byte[] cData, uint uiDataLen)
	{
		// Shows the no-server-list toast and closes the connection.
		Toast.Show(UILabelEx.Get("无服务器列表"), null, "DynamicPrefabs/UIToast/Toast");
		Close();
	}

	//服务器维护中
	void ManageServerMaintain(byte[] cData, uint uiDataLen)
	{
		Toast.Show(UILabelEx.Get("服务器正在维护！"), null, "DynamicPrefabs/UIToast/Toast");
		Close();
	}

	//游戏公告信息消息
	void ManegeGameBroad(byte[] cData, uint uiDataLen)
	{
		// The bytes are kept as given and decoded only when strBroadInfo is read.
		if(cData == null)
		{
			UnityEngine.Debug.LogError("broad = null");
			return;
		}
		m_broadInfo = cData;

	}

	//释放资源
	void OnDestroy()
	{
	}

	public static string GetMobile()
	{
		// Passes the phone helper's result through as a string.
		return GetPhoneInfo.PublicGetPhoneNumber();		//返回值长度小于33
	}

	public static byte[] GetImsi()
	{
		// The 17-byte buffer receives at most 16 UTF-8 bytes, so the last byte stays zero. For
		// example, a 20-byte string keeps its first 16 bytes.
		byte[] imsiByte = new byte[17];
		string strTemp = GetPhoneInfo.GetIMSI();
		if (strTemp != null && !strTemp.Equals(string.Empty))
		{
			byte[] bTemp = Encoding.UTF8.GetBytes(strTemp);
			Array.Copy(bTemp, imsiByte, bTemp.Length < 16 ? bTemp.Length : 16);
		}
		else
		{
			UnityEngine.Debug.Log("GetImsi error ");
		}

		return imsiByte;
	}

	public static byte[] GetImei()
	{
		// Same layout as GetImsi: up to 16 bytes copied into 17, with the remainder left zero.
		byte[] imeiByte = new byte[17];
		string strTemp = GetPhoneInfo.GetIMEI();
		if (strTemp != null && !strTemp.Equals(string.Empty))
		{
			byte[] bTemp = Encoding.UTF8.GetBytes(strTemp);
			Array.Copy(bTemp, imeiByte, bTemp.Length < 16 ? bTemp.Length : 16);
		}
		else
		{
			UnityEngine.Debug.Log("GetImei error ");
		}

		return imeiByte;
	}

	public static byte[] GetMachineID()
	{
		// 33-byte buffer holding at most 32 UTF-8 bytes; an empty or null account gives all zeros
		// and a log line.
		byte[] machinIDByte = new byte[33];
		string tempAccount = PlayerInfo.GetMachineAccount();
		if (tempAccount != null && !tempAccount.Equals(string.Empty))
		{
			byte[] bTemp = Encoding.UTF8.GetBytes(tempAccount);
			Array.Copy(bTemp, machinIDByte, bTemp.Length < 32 ? bTemp.Length : 32);
		}
		else
		{
			UnityEngine.Debug.Log("GetMachineID error ");
		}
		// The account string is logged whether or not it was copied.
		UnityEngine.Debug.Log("Machine ID :" + tempAccount);
		return machinIDByte;
	}

	public static byte[] GetMachineName()
	{
		// Same 32-of-33 byte truncation, using the device model.
		byte[] machinName = new byte[33];
		string tempAccount = GetPhoneInfo.GetDeviceModel();
		if (tempAccount != null && !tempAccount.Equals(string.Empty))
		{
			byte[] bTemp = Encoding.UTF8.GetBytes(tempAccount);
			Array.Copy(bTemp, machinName, bTemp.Length < 32 ? bTemp.Length : 32);
		}
		else
		{
			UnityEngine.Debug.Log("GetMachineName error ");
		}
		return machinName;
	}

	public static string GetResolutionRatio()
	{
		return GetPhoneInfo.GetScreenResolution();	//返回值长度小于33
	}

	public static byte[] GetOS()
	{
		// Same 32-of-33 byte truncation, using the system version string.
		byte[] OSByte = new byte[33];
		string tempOS = GetPhoneInfo.GetSystemVersion();	//返回值长度小于33
		if (tempOS != null && !tempOS.Equals(string.Empty))
		{
			byte[] bTemp = Encoding.UTF8.GetBytes(tempOS);
			Array.Copy(bTemp, OSByte, bTemp.Length < 32 ? bTemp.Length : 32);
		}
		else
		{
			UnityEngine.Debug.Log("GetOS error ");
		}
		return OSByte;
	}

	public static byte[] GetMac()
	{
		// Same 32-of-33 byte truncation, using the MAC address string.
		byte[] macByte = new byte[33];
		string strMac = GetPhoneInfo.PublicGetMacAddress();
		if (strMac != null && !strMac.Equals(string.Empty))
		{
			byte[] bTemp = Encoding.UTF8.GetBytes(strMac);
			Array.Copy(bTemp, macByte, bTemp.Length < 32 ? bTemp.Length : 32);
		}
		else
		{
			UnityEngine.Debug.Log("GetMac error ");
		}
		return macByte;
	}

	/// <summary>
	/// Fills every device field of the struct in place through ref. The register and fast-login
	/// requests use it; the account login uses a shorter set of fields.
	/// </summary>
	public static void SetLoginInfo(ref LoginInfo info)	//设置登录数据
	{

		info.cMobile = GetMobile();			//获取手机号码
		info.iRpt = 0;
		info.cImsi = GetPhoneInfo.GetIMSI();
		info.cImei = GetPhoneInfo.GetIMEI();

		info.cMachineID = PlayerInfo.GetMachineAccount();
        info.iFormChanneID = GetPhoneInfo.GetVandorID();
		info.iSubChanneID = SdkControl.GetSubChannel();
		info.cMachineName = GetPhoneInfo.GetDeviceModel();
		info.cResolutionRatio = GetResolutionRatio();
		info.cOS = GetPhoneInfo.GetSystemVersion();
		info.iMemery = GetPhoneInfo.GetRamSize();			//内存
		info.cMac = GetPhoneInfo.PublicGetMacAddress();
        info.iNetType = GetPhoneInfo.GetNetworkType();		//网络类型wifi？tmcc?
	}

    /// <summary>
    /// For the sdkName tested here it returns fixed text. Otherwise it returns the last broadcast
    /// decoded as UTF-8, or an empty string if no broadcast has arrived.
    /// </summary>
    public static string strBroadInfo
    {
        get
        {
            if(VersionDefine.sdkName == "nornebex")
            {
                string link = "游戏名称：进击的部落\n公司名称：示例市样本互动\n软件股份公司\n客服QQ：100000000\n客服电话：000-00000000";
                return link;
            }
            else
            {
                if (m_broadInfo == null)
                {
                    return string.Empty;
                }
                else
                {
                    return Encoding.UTF8.GetString(m_broadInfo);
                }

            }
        }
    }

	//typesafe method to send request to server.
    public static void SendRequst<T>(uint main, uint sub, T st) where T : struct
    {
        // Serializes any struct and sends it with its marshaled size as the length, so callers
        // need not compute either.
        Send(main, sub, Converter.Struct2Bytes<T>(st), (uint)Marshal.SizeOf(st));
    }
}

/// <summary>
/// Sequential layout with 4-byte packing keeps the field order and offsets fixed when the struct is
/// converted to and from bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
// 平台账号密码
public struct SaveAccountPassword
{
    /// <summary>
    /// ByValTStr with SizeConst 32 marshals each string into a fixed inline buffer, so the struct's
    /// byte size does not depend on string length.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cUserAccount;
    //帐户名字
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cUserPassWord;
    //帐户密码
    public int bSavePassWord;
    /// <summary>
    /// Stored as given by the constructor; nothing in the shown class reads it.
    /// </summary>
    public int iIndex;

    //构造用账号密码
    public SaveAccountPassword(string bName, string bPassword, int iSavePassWord, int iIndex)
    {
        // Copies the four values unchanged; the strings are not truncated here, only when the
        // struct is marshaled.
        cUserAccount = bName;
        cUserPassWord = bPassword;
        bSavePassWord = iSavePassWord;
        this.iIndex = iIndex;
    }
}
