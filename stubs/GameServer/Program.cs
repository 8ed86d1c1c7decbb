// 替身: 游戏的服务器(平台/登录服务器, 验证服务器, 游戏服务器), 在 127.0.0.1 上, 供没有真服务器时运行客户端.
// 用游戏自己的帧格式(CCSocket: MES_NET_Head + 主/子消息号 + 数据)、Converter 和结构体(引用 Assembly-CSharp).
// 它只走通登录: 账号登录(账号文件里的账号/密码, 密码错给客户端认的 LL_PASSWORD_ERROR)、注册、快速登录、
// 改密码、绑定账号、服务器列表(列出启动参数给的服务器, 地址为本机和它的游戏端口)、验证、创建领主、进入游戏.
// 其它请求的回复和进入游戏后推送的消息全部来自命令行给的回复文件(格式见 ReplyFile.cs): 它自己没有游戏规则, 也没有数据.
//
// 用法: dotnet run --project stubs/GameServer -- [--accounts FILE] [--replies FILE]
//         [--platform-port 33000] [--game-port 33001] [--server SID:NAME]...
//   账号文件每行: 账号 密码 [领主名]   (# 开头为注释; 密码可写明文或其 MD5)
//   运行中从标准输入读 push 行(格式同回复文件), 立刻发给所有已进入游戏的连接; quit 退出.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// Runs one polling loop: each pass accepts pending connections on both listeners, feeds every
/// client's received frames to Handle, sends delayed reply-file answers whose time has passed, then
/// runs stdin lines that the background reader thread queued under the lock on m_input, the only
/// state both threads touch. Handle sends the built-in login, validate or enter-game reply first
/// and then always adds whatever the reply file lists for the same request. Accounts exist only in
/// memory, with IDs counted from 10001, so registrations, binds and password changes are gone when
/// the process exits.
/// </summary>
public class Program
{
	// 一个账号
	class Account
	{
		public uint dwUserID;
		public string strAccount;
		public string strPassword;
		public string strLordName;     // 空 = 还没有领主
		public int iProfession;
	}

	// 一个客户端连接
	class Client
	{
		public CCSocket socket;
		public bool bGame;           // 连在游戏端口上
		public bool bEntered;        // 已进入游戏
		public Account account;
		public string strName;
		public int iServer;          // 所选服务器在 m_servers 里的位置
	}

	static string m_strHost = "127.0.0.1";
	static int m_iPlatformPort = 33000;
	static int m_iGamePort = 33001;
	static List<KeyValuePair<int, string>> m_servers = new List<KeyValuePair<int, string>>();
	static List<Account> m_accounts = new List<Account>();
	static ReplyFile m_replies = new ReplyFile();
	static List<Client> m_clients = new List<Client>();
	static Queue<string> m_input = new Queue<string>();
	static bool m_bQuit = false;
	static uint m_nextUserID = 10001;
	static int m_iConnections = 0;
	// 手机 SDK 登录(平台主号): 请求子号 -> 请求结构体, 返回结构体(返回号 = 请求号 + 1), 见各 *Control 的 SendSdkLogin / RecvSdkLogin
	static Dictionary<uint, string[]> m_sdkLogins = new Dictionary<uint, string[]>
	{
		{ 70, new[] { "CMD_PS_DJLogin", "CMD_PS_DJReturn" } },              // DianJinControl
		{ 72, new[] { "CMD_PS_91HelpLogin", "CMD_PS_91Return" } },          // JiuYiControl
		{ 75, new[] { "CMD_PS_XMLogin", "CMD_PS_XMReturn" } },              // MIControl
		{ 80, new[] { "CMD_PS_QHLogin", "CMD_PS_QHReturn" } },              // QiHooControl
		{ 82, new[] { "CMD_PS_DangLeLogin", "CMD_PS_DangLeReturn" } },      // DownJoyControl
		{ 90, new[] { "CMD_PS_CooGuoLogin", "CMD_PS_CooGuoReturn" } },      // CooguoControl
		{ 92, new[] { "CMD_PS_PiPaWLogin", "CMD_PS_PiPaWReturn" } },        // PipawControl
		{ 94, new[] { "CMD_PS_IFengLogin", "CMD_PS_IFengReturn" } },        // IFengControl
		{ 96, new[] { "CMD_PS_sdkLogin", "CMD_PS_sdkReturn" } },            // CommonControl(登录信息接在结构体后)
		{ 98, new[] { "CMD_PS_UCLogin", "CMD_PS_UCReturn" } },              // UCLoginControl
		{ 100, new[] { "CMD_PS_WDJLogin", "CMD_PS_WDJReturn" } },           // WDJControl
		{ 102, new[] { "CMD_PS_WeiXunGameLogin", "CMD_PS_WeiXunReturn" } }, // VGControl
		{ 104, new[] { "CMD_PS_5GWanLogin", "CMD_PS_5GWanReturn" } },       // WugwanControl
		{ 106, new[] { "CMD_PS_AiBeiLogin", "CMD_PS_AiBeiReturn" } },       // TtdtControl
		{ 108, new[] { "CMD_PS_91HelpLogin", "CMD_PS_91Return" } },         // BaiduControl
		{ 110, new[] { "CMD_PS_WDJLogin", "CMD_PS_WDJReturn" } },           // BaifubaoControl
		{ 112, new[] { "CMD_PS_DangLeLogin", "CMD_PS_DangLeReturn" } },     // BaoruanControl
	};

	public static int Main(string[] args)
	{
		string strAccounts = null;
		string strReplies = null;
		for (int i = 0; i < args.Length; ++i)
		{
			string next = i + 1 < args.Length ? args[i + 1] : null;
			switch (args[i])
			{
				case "--accounts": strAccounts = next; ++i; break;
				case "--replies": strReplies = next; ++i; break;
				case "--platform-port": m_iPlatformPort = int.Parse(next); ++i; break;
				case "--game-port": m_iGamePort = int.Parse(next); ++i; break;
				case "--server":
					{
						int colon = next.IndexOf(':');
						m_servers.Add(new KeyValuePair<int, string>(int.Parse(next.Substring(0, colon)), next.Substring(colon + 1)));
						++i;
					}
					break;
				default:
					Console.Error.WriteLine("unknown argument: " + args[i]);
					return 2;
			}
		}
		if (m_servers.Count == 0)
			m_servers.Add(new KeyValuePair<int, string>(1, m_strHost + ":" + m_iGamePort));
		if (strAccounts != null)
			LoadAccounts(strAccounts);
		if (strReplies != null)
			m_replies.Load(strReplies);

		TcpListener platform = new TcpListener(IPAddress.Parse(m_strHost), m_iPlatformPort);
		TcpListener game = new TcpListener(IPAddress.Parse(m_strHost), m_iGamePort);
		platform.Start();
		game.Start();
		Console.WriteLine("GameServer: platform " + m_strHost + ":" + m_iPlatformPort + ", game " + m_strHost + ":" + m_iGamePort
			+ ", " + m_accounts.Count + " accounts, " + m_replies.Count + " reply lines");

		Thread reader = new Thread(ReadInput);
		reader.IsBackground = true;
		reader.Start();

		while (!m_bQuit)
		{
			Accept(platform, false);
			Accept(game, true);
			foreach (Client client in m_clients.ToArray())
				Serve(client);
			m_replies.SendDue(DateTime.Now);
			lock (m_input)
			{
				while (m_input.Count > 0)
					Command(m_input.Dequeue());
			}
			Thread.Sleep(5);
		}
		platform.Stop();
		game.Stop();
		return 0;
	}

	static void ReadInput()
	{
		string line;
		while ((line = Console.In.ReadLine()) != null)
		{
			lock (m_input)
				m_input.Enqueue(line);
		}
	}

	static void Command(string line)
	{
		line = line.Trim();
		if (line == "quit")
		{
			m_bQuit = true;
			return;
		}
		if (line.Length == 0 || line.StartsWith("#"))
			return;
		try
		{
			ReplyFile.Message mes = m_replies.ParseMessage(ReplyFile.Tokenize(line.StartsWith("push ") ? line.Substring(5) : line), 0);
			foreach (Client client in m_clients)
				if (client.bEntered)
					Send(client, mes.main, mes.sub, mes.Build());
		}
		catch (Exception e)
		{
			Console.Error.WriteLine("bad push line: " + e.Message);
		}
	}

	static void LoadAccounts(string path)
	{
		foreach (string raw in File.ReadAllLines(path))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			Account account = AddAccount(parts[0], parts.Length > 1 ? parts[1] : string.Empty);
			if (parts.Length > 2)
				account.strLordName = parts[2];
		}
	}

	static Account AddAccount(string strAccount, string strPassword)
	{
		Account account = new Account();
		account.dwUserID = m_nextUserID++;
		account.strAccount = strAccount;
		account.strPassword = strPassword;
		account.strLordName = string.Empty;
		m_accounts.Add(account);
		return account;
	}

	static Account FindAccount(string strAccount)
	{
		foreach (Account account in m_accounts)
			if (account.strAccount == strAccount)
				return account;
		return null;
	}

	static Account FindAccount(uint dwUserID)
	{
		foreach (Account account in m_accounts)
			if (account.dwUserID == dwUserID)
				return account;
		return null;
	}

	// 客户端发来的是密码的 MD5; 账号文件里可以写明文或 MD5
	static bool PasswordMatch(Account account, string strSent)
	{
		if (string.Equals(account.strPassword, strSent, StringComparison.OrdinalIgnoreCase))
			return true;
		return string.Equals(ToolEncode.GetMd5(account.strPassword), strSent, StringComparison.OrdinalIgnoreCase);
	}

	static void Accept(TcpListener listener, bool bGame)
	{
		while (listener.Pending())
		{
			Client client = new Client();
			client.socket = new CCSocket(listener.AcceptSocket());
			client.socket.Receive();
			client.bGame = bGame;
			client.strName = (bGame ? "game#" : "platform#") + (m_iConnections++);
			m_clients.Add(client);
			Console.WriteLine(client.strName + " connected");
		}
	}

	static void Serve(Client client)
	{
		NetState ns = client.socket.GetNS();
		while (ns == NetState.NSConnected)
		{
			object obj = null;
			client.socket.GetNetMes(ref obj);
			if (obj == null)
				break;
			CMD_Net_Mes mes = (CMD_Net_Mes)obj;
			Console.WriteLine(client.strName + " << " + mes.dwMainID + "," + mes.dwSubID + " (" + mes.dwDataSize + " bytes)");
			try
			{
				Handle(client, mes);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(client.strName + " request " + mes.dwMainID + "," + mes.dwSubID + ": " + e);
			}
			ns = client.socket.GetNS();
		}
		if (ns != NetState.NSConnected)
		{
			Console.WriteLine(client.strName + " closed");
			client.socket.Close();
			m_clients.Remove(client);
		}
	}

	static void Send(Client client, uint main, uint sub, byte[] data)
	{
		Console.WriteLine(client.strName + " >> " + main + "," + sub + " (" + data.Length + " bytes)");
		client.socket.Send(main, sub, data, (uint)data.Length, false, false);
	}

	static void Send(Client client, uint main, uint sub, object st)
	{
		Send(client, main, sub, Converter.Struct2Bytes<object>(st));
	}

	static void Handle(Client client, CMD_Net_Mes mes)
	{
		if (mes.dwMainID == NETMSG_MAINID.NETMSG_PLATFORM_MAINID)
			HandlePlatform(client, mes);
		else if (mes.dwMainID == NETMSG_MAINID.NETMSG_VALIDATE_MAINID)
			HandleValidate(client, mes);
		else if (mes.dwMainID == NETMSG_MAINID.NETMSG_GAME_FULL && mes.dwSubID == (uint)NETMSG_GAME_SUBID.NETSUB_C2S_ENTER_GAME)
			EnterGame(client, mes);

		// 回复文件里为这个请求列的回复
		m_replies.Answer(mes.dwMainID, mes.dwSubID, mes.byteData, (main, sub, data) => Send(client, main, sub, data));
	}

	#region 平台服务器

	static void HandlePlatform(Client client, CMD_Net_Mes mes)
	{
		string[] sdk;
		if (m_sdkLogins.TryGetValue(mes.dwSubID, out sdk))
		{
			SdkLogin(client, mes, sdk[0], sdk[1]);
			return;
		}
		switch ((NETMSG_PLATFORM_SUBID)mes.dwSubID)
		{
			case NETMSG_PLATFORM_SUBID.NETSUB_S2C_LOGIN_COMPLETE:
				{
					string strAccount, strPassword;
					// Login requests come in two layouts; the struct is chosen by payload size,
					// and any size other than that of CMD_PS_LoginEx is read as CMD_PS_Login.
					if (mes.dwDataSize == System.Runtime.InteropServices.Marshal.SizeOf(typeof(CMD_PS_LoginEx)))
					{
						CMD_PS_LoginEx login = Converter.Bytes2Struct<CMD_PS_LoginEx>(mes.byteData);
						strAccount = login.cUserAccount;
						strPassword = login.cUserPassWord;
					}
					else
					{
						CMD_PS_Login login = Converter.Bytes2Struct<CMD_PS_Login>(mes.byteData);
						strAccount = login.cUserAccount;
						strPassword = login.cUserPassWord;
					}
					Account account = FindAccount(Converter.RealTrim(strAccount));
					if (account == null)
						LoginLost(client, NETMSG_PLATFORM_SUBID.NETSUB_S2C_LOGIN_LOST, CMD_PS_Private.LL_CANNOT_FINDACCOUNT);
					else if (!PasswordMatch(account, Converter.RealTrim(strPassword)))
						LoginLost(client, NETMSG_PLATFORM_SUBID.NETSUB_S2C_LOGIN_LOST, CMD_PS_Private.LL_PASSWORD_ERROR);
					else
						LoginFinish(client, account);
				}
				break;
			case NETMSG_PLATFORM_SUBID.NETSUB_S2C_REGISTER:
				{
					CMD_PS_Register register = Converter.Bytes2Struct<CMD_PS_Register>(mes.byteData);
					string strAccount = Converter.RealTrim(register.cUserAccount);
					if (strAccount.Length == 0)
						LoginLost(client, NETMSG_PLATFORM_SUBID.NETSUB_S2C_REGISTER_LOST, CMD_PS_Private.LL_ACCOUNT_SIZEERROR);
					else if (FindAccount(strAccount) != null)
						LoginLost(client, NETMSG_PLATFORM_SUBID.NETSUB_S2C_REGISTER_LOST, CMD_PS_Private.LL_ACCOUNT_EXIST);
					else
					{
						Account account = AddAccount(strAccount, Converter.RealTrim(register.cUserPassWord));
						Send(client, NETMSG_MAINID.NETMSG_PLATFORM_MAINID, (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_REGISTER_FINISH, new byte[0]);
						LoginFinish(client, account);
					}
				}
				break;
			case NETMSG_PLATFORM_SUBID.NETSUB_S2C_FAST_LONGIN:
				{
					// 快速登录: 本机账号, 没有就建一个
					CMD_PS_FastLogin login = Converter.Bytes2Struct<CMD_PS_FastLogin>(mes.byteData);
					string strAccount = Converter.RealTrim(login.cUserAccount);
					Account account = FindAccount(strAccount);
					if (account == null)
						account = AddAccount(strAccount, Converter.RealTrim(login.cUserPassWord));
					if (!PasswordMatch(account, Converter.RealTrim(login.cUserPassWord)))
						LoginLost(client, NETMSG_PLATFORM_SUBID.NETSUB_S2C_LOGIN_LOST, CMD_PS_Private.LL_PASSWORD_ERROR);
					else
						LoginFinish(client, account);
				}
				break;
			case NETMSG_PLATFORM_SUBID.NETSUB_S2C_PASSWORD_CHANGE_EX:
				{
					CMD_PS_PasswordChangeEx change = Converter.Bytes2Struct<CMD_PS_PasswordChangeEx>(mes.byteData);
					Account account = FindAccount(Converter.RealTrim(change.cUserAccount));
					if (account == null || !PasswordMatch(account, Converter.RealTrim(change.cUserOldPassWord)))
						Send(client, NETMSG_MAINID.NETMSG_PLATFORM_MAINID, (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_PASSWORD_CHANGE_FAIL, new byte[0]);
					else
					{
						account.strPassword = Converter.RealTrim(change.cUserNewPassWord);
						Send(client, NETMSG_MAINID.NETMSG_PLATFORM_MAINID, (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_PASSWORD_CHANGE_RETURN, new byte[0]);
					}
				}
				break;
			case NETMSG_PLATFORM_SUBID.NETSUB_S2C_BIND_ACCOUNT:
				{
					CMD_PS_BindAccount bind = Converter.Bytes2Struct<CMD_PS_BindAccount>(mes.byteData);
					Account old = FindAccount(Converter.RealTrim(bind.cOldAccount));
					string strNew = Converter.RealTrim(bind.cNewAccount);
					CMD_PS_ReturnBind ret = new CMD_PS_ReturnBind();
					if (old == null)
						ret.cbReturnBind = CMD_PS_Private.RETURN_BIND_NOHAVE;
					else if (FindAccount(strNew) != null)
						ret.cbReturnBind = CMD_PS_Private.RETURN_BIND_HAVE;
					else if (strNew.Length == 0)
						ret.cbReturnBind = CMD_PS_Private.RETURN_BIND_ERROR;
					else
					{
						old.strAccount = strNew;
						old.strPassword = Converter.RealTrim(bind.cNewPassWord);
						ret.cbReturnBind = CMD_PS_Private.RETURN_BIND_SUCCESS;
					}
					Send(client, NETMSG_MAINID.NETMSG_PLATFORM_MAINID, (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_RETURN_BIND_ACCOUNT, ret);
				}
				break;
		}
	}

	// SDK 登录: SDK 替身把它登录的账号(MetaData 的 SDKAccount)放在令牌/会话等文字字段里; 回这个账号的 SDK 返回结构体, 然后同账号登录
	static void SdkLogin(Client client, CMD_Net_Mes mes, string strLogin, string strReturn)
	{
		Type type = GameType(strLogin);
		object login = Converter.Bytes2Struct(mes.byteData, 0, type);
		List<string> texts = new List<string>();
		foreach (System.Reflection.FieldInfo field in type.GetFields())
			if (field.FieldType == typeof(string))
				texts.Add(Converter.RealTrim((string)field.GetValue(login)));
		int size = System.Runtime.InteropServices.Marshal.SizeOf(type);
		if (mes.byteData.Length > size)
			texts.Add(System.Text.Encoding.UTF8.GetString(mes.byteData, size, mes.byteData.Length - size));
		Account account = null;
		// No token is checked: the first string field, or the UTF-8 tail after the struct, that
		// equals an account name logs in as that account.
		foreach (string text in texts)
			if (account == null)
				account = FindAccount(text);
		if (account == null)
		{
			LoginLost(client, NETMSG_PLATFORM_SUBID.NETSUB_S2C_LOGIN_LOST, CMD_PS_Private.LL_CANNOT_FINDACCOUNT);
			return;
		}
		object ret = NewStruct(strReturn);
		ReplyFile.SetField(ref ret, "cAccount", account.strAccount);
		Send(client, NETMSG_MAINID.NETMSG_PLATFORM_MAINID, mes.dwSubID + 1, ret);
		LoginFinish(client, account);
	}

	static void LoginLost(Client client, NETMSG_PLATFORM_SUBID sub, int iReason)
	{
		CMD_PS_LoginLost lost = new CMD_PS_LoginLost();
		lost.iLoginLost = iReason;
		Send(client, NETMSG_MAINID.NETMSG_PLATFORM_MAINID, (uint)sub, lost);
	}

	// 登录成功: 验证信息, 然后压缩的服务器列表
	static void LoginFinish(Client client, Account account)
	{
		client.account = account;
		CMD_PS_Validate validate = new CMD_PS_Validate();
		validate.iUserID = account.dwUserID;
		// The user ID fills both validation halves, and HandleValidate finds the account by
		// dwUserID alone without comparing them.
		validate.highValidate = account.dwUserID;
		validate.lowvalidate = account.dwUserID;
		validate.iFirstLogin = string.IsNullOrEmpty(account.strLordName) ? 1 : 0;
		Send(client, NETMSG_MAINID.NETMSG_PLATFORM_MAINID, (uint)NETMSG_PLATFORM_SUBID.NETSUB_C2S_REQUEST_VALIDATE, validate);

		Game_Server[] list = new Game_Server[m_servers.Count];
		for (int i = 0; i < list.Length; ++i)
		{
			list[i].iAreaID = 1;
			list[i].iSortID = i;
			list[i].wPort = (ushort)m_iGamePort;
			list[i].cAreaName = m_servers[i].Value;
			list[i].cRoomName = m_servers[i].Value;
			list[i].cAddr = m_strHost;
			list[i].iSid = m_servers[i].Key;
		}
		Send(client, NETMSG_MAINID.NETMSG_PLATFORM_MAINID, (uint)NETMSG_PLATFORM_SUBID.NETSUB_S2C_LOGIN_FINISH,
			LzfLiteral(Converter.Structs2Bytes<Game_Server>(list)));
	}

	// LZF 格式(客户端用 CLZF2.DllDecompress 解开), 只用原样段: 每段一个长度字节(n - 1, n <= 32)加 n 个字节
	static byte[] LzfLiteral(byte[] data)
	{
		MemoryStream ms = new MemoryStream();
		for (int i = 0; i < data.Length; i += 32)
		{
			int n = Math.Min(32, data.Length - i);
			ms.WriteByte((byte)(n - 1));
			ms.Write(data, i, n);
		}
		return ms.ToArray();
	}

	#endregion

	#region 验证服务器 / 游戏服务器

	static Type GameType(string name)
	{
		return typeof(CCSocket).Assembly.GetType(name, true);
	}

	// 游戏程序集里的结构体(有的不是 public), 定长数组已建好
	static object NewStruct(string name)
	{
		object box = Activator.CreateInstance(GameType(name));
		ReplyFile.FillArrays(box);
		return box;
	}

	static void HandleValidate(Client client, CMD_Net_Mes mes)
	{
		switch ((NETMSG_VALIDATE_SUBID)mes.dwSubID)
		{
			case NETMSG_VALIDATE_SUBID.NETSUB_C2S_VALIDATE:
				{
					object enter = Converter.Bytes2Struct(mes.byteData, 0, GameType("CMD_V_EnterGame"));
					Account account = FindAccount((uint)ReplyFile.GetField(enter, "dwUserID"));
					if (account == null)
					{
						object lost = NewStruct("CMD_V_CreateLost");
						ReplyFile.SetField(ref lost, "cbCreateLost", "1");
						Send(client, NETMSG_MAINID.NETMSG_VALIDATE_MAINID, (uint)NETMSG_VALIDATE_SUBID.NETSUB_S2C_VALIDATE_FAIL, lost);
						return;
					}
					client.account = account;
					// An iSid not in m_servers makes FindIndex return -1, which Max turns into 0,
					// so the first listed server is used.
					client.iServer = Math.Max(0, m_servers.FindIndex(server => server.Key == (int)ReplyFile.GetField(enter, "iSid")));
					if (string.IsNullOrEmpty(account.strLordName))
					{
						object info = NewStruct("CMD_V_ValidateInfo");
						ReplyFile.SetField(ref info, "dwGameID", account.dwUserID.ToString());
						Send(client, NETMSG_MAINID.NETMSG_VALIDATE_MAINID, (uint)NETMSG_VALIDATE_SUBID.NETSUB_S2C_VALIDATE_NO_ROLE, info);
					}
					else
						EnterGameSuccess(client, account);
				}
				break;
			case NETMSG_VALIDATE_SUBID.NETSUB_C2S_CREATE_ROLE:
				{
					object role = Converter.Bytes2Struct(mes.byteData, 0, GameType("CMD_V_CreateRole"));
					Account account = FindAccount((uint)ReplyFile.GetField(role, "dwUserID"));
					if (account == null)
						account = client.account;
					string strName = Converter.RealTrim((string)ReplyFile.GetField(role, "cUserName"));
					int iError = 0;
					if (account == null)
						iError = 3;             // 没有验证过的账号
					else if (strName.Length == 0)
						iError = 1;             // 名字为空
					else
						foreach (Account other in m_accounts)
							if (other != account && other.strLordName == strName)
								iError = 2;     // 名字已被用
					if (iError != 0)
					{
						object fail = NewStruct("CMD_V_CreateRoleFail");
						ReplyFile.SetField(ref fail, "cbErrorID", iError.ToString());
						Send(client, NETMSG_MAINID.NETMSG_VALIDATE_MAINID, (uint)NETMSG_VALIDATE_SUBID.NETSUB_S2C_CREATE_ROLE_FAIL, fail);
						return;
					}
					account.strLordName = strName;
					account.iProfession = Convert.ToInt32(ReplyFile.GetField(role, "cProfession"));
					object suc = NewStruct("CMD_V_CreateRoleSuccess");
					ReplyFile.SetField(ref suc, "cName", strName);
					ReplyFile.SetField(ref suc, "iSex", account.iProfession.ToString());
					ReplyFile.SetField(ref suc, "cServerName", ServerName(client.iServer));
					Send(client, NETMSG_MAINID.NETMSG_VALIDATE_MAINID, (uint)NETMSG_VALIDATE_SUBID.NETSUB_S2C_CREATE_ROLE_SUCCESS, suc);
					EnterGameSuccess(client, account);
				}
				break;
		}
	}

	static string ServerName(int index)
	{
		return m_servers[index].Value;
	}

	// 可以进入游戏: 游戏服务器就是本机的游戏端口, 名字和号是客户端所选的服务器
	static void EnterGameSuccess(Client client, Account account)
	{
		object suc = NewStruct("CMD_V_EnterGameSuccess");
		ReplyFile.SetField(ref suc, "dwUserID", account.dwUserID.ToString());
		ReplyFile.SetField(ref suc, "highValidate", account.dwUserID.ToString());
		ReplyFile.SetField(ref suc, "lowvalidate", account.dwUserID.ToString());
		ReplyFile.SetField(ref suc, "GameServer.wPort", m_iGamePort.ToString());
		ReplyFile.SetField(ref suc, "GameServer.cAddr", m_strHost);
		ReplyFile.SetField(ref suc, "GameServer.cAreaName", ServerName(client.iServer));
		ReplyFile.SetField(ref suc, "GameServer.cRoomName", ServerName(client.iServer));
		ReplyFile.SetField(ref suc, "GameServer.iSid", m_servers[client.iServer].Key.ToString());
		Send(client, NETMSG_MAINID.NETMSG_VALIDATE_MAINID, (uint)NETMSG_VALIDATE_SUBID.NETSUB_S2C_ENTER_GAME_SUCCESS, suc);
	}

	// 进入游戏: 发出回复文件里的 push 行, 它们的 $路径 取进入游戏的请求(CMD_G_EnterGame, 如 dwUserID=$dwUserID 为领主的号)
	static void EnterGame(Client client, CMD_Net_Mes mes)
	{
		CMD_G_EnterGame enter = Converter.Bytes2Struct<CMD_G_EnterGame>(mes.byteData);
		client.account = FindAccount(enter.dwUserID);
		client.bEntered = true;
		m_replies.Enter(mes.byteData, (main, sub, data) => Send(client, main, sub, data));
	}

	#endregion
}
