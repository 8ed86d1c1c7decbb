/*
 * Abstract base for channel SDK adapters, holding one static singleton and the static entry points
 * the game calls. GetInstance picks the subclass from VersionDefine.m_SDKApp, creates it through
 * Get<T> and then runs Init. Each static entry point forwards to a virtual hook on the singleton
 * and does nothing when it is null. Login runs as: Login, then sdkLogin, then the native callback
 * into ParseLogin, then OnLoginResult, then PlatformServer.ConnectPlatform(SendSdkLogin), and
 * finally OnLoginReturn into RecvSdkLogin, which sets account. Call and CallReturn invoke methods
 * on the current Android activity, and ResData flags decide whether several optional hooks run.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using LitJson;

/// <summary>
    /// SDK控制的抽象类
    /// </summary>
public abstract class SdkControl
{
    /// <summary>
    /// Returned by the base subVandor and by GetSubChannel when no singleton exists.
    /// </summary>
    private const int defaultSubChannel = 0;
    /// <summary>
    /// Login and Pay write this field directly, so only changes made through SDKStat are logged.
    /// </summary>
    private static Status status;
    /// <summary>
    /// SDK控制的单例
    /// </summary>
    public static SdkControl singleton = null;
    /// <summary>
    /// SDK状态：游戏中，登录中，支付中
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// 游戏中
        /// </summary>
        Game,
        /// <summary>
        /// 登录中
        /// </summary>
        Login,
        /// <summary>
        /// 支付中
        /// </summary>
        Pay,
    }
    /// <summary>
    /// SDK状态控制
    /// </summary>
    public static Status SDKStat
    {
        get
        {
            return status;
        }
        set
        {
            status = value;
            Debug.Log("SDK STAT: " + status);
        }
    }
    /// <summary>
    /// 欢迎词
    /// </summary>
    public virtual string strWelcome
    {
        get
        {
            return "匿名玩家";
        }
    }
    /// <summary>
    /// 是否需要自己显示闪屏画面
    /// </summary>
    public virtual bool ownSplash
    {
        get
        {
            return false;
        }
    }
    /// <summary>
    /// 计费方式，默认CP计费
    /// </summary>
    public virtual OrderType orderType
    {
        get
        {
            return OrderType.ByCP;
        }
    }

    /// <summary>
    /// 计费方式
    /// </summary>
	public enum OrderType
	{
        /// <summary>
        /// CP计费
        /// </summary>
		ByCP,
        /// <summary>
        /// SDK后台计费
        /// </summary>
		BySDK
	}


    /// <summary>
    /// 渠道套渠道
    /// </summary>
   
    public virtual int subVandor
    {
        get
        {
            return defaultSubChannel;
        }
    }

    /// <summary>
    /// 支付参数
    /// </summary>
    protected virtual string strPayParams
    {
        get
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Passed to ConnectPlatform as its callback, so a subclass must store its credentials before
    /// calling base.OnLoginResult.
    /// </summary>
    protected abstract void SendSdkLogin();

    protected abstract void RecvSdkLogin(CMD_Net_Mes nm);

    /// <summary>
    /// An override that never calls this ends the login chain before any server connection.
    /// </summary>
    protected virtual void OnLoginResult(string info)
    {
        PlatformServer.ConnectPlatform(SendSdkLogin);
    }

    protected virtual void OnPayResult(string info) { }

    protected virtual void sdkInit() { }

    protected virtual void sdkLogin()
    {
        Call("StartLogin");
    }

    protected virtual void sdkPay(int iPID, string OrderNo, string exData = "")
    {
        G_ChargeData chargeData = new G_ChargeData();
        if (ScriptInfo.G_GetChargeData(iPID, ref chargeData) <= 0)
        {
            Debug.LogError("Erro PID = " + iPID);
            return;
        }
        // In debug builds the price is forced to 1, whatever the charge row says.
        if (GameLauncher.IsDebug)
            chargeData.iRMB = 1;
        // Sends the price, the order number and the singleton's pay parameters; when reached
        // through Pay the singleton is this instance.
        Call("StartPay", chargeData.iRMB, OrderNo, singleton.strPayParams);
    }

    protected virtual void sdkLogout() { }

    protected virtual void sdkExit() { }

    protected virtual void appExit()
    {
        // Quit is passed as the dialog's callback.
        AndroidDialog.Alert(UILabelEx.Get("退出游戏&确认要退出游戏吗？&确认&取消"), Quit);
    }

    protected virtual void SetEnterServer(string serverName)
    {
    }
    protected virtual void ValidatedUser(string name = null) { }
    protected virtual void ChangeAccount()
    {
    }

    protected virtual void sdkPayLostFix() { }
    protected virtual void sdkPayConsume(string order) 
    {
        Debug.Log("call sdk:  sdkPayConsume");
    }

    protected virtual void sdkRoleUpgrade() { }

    public void SendReLoginInfo()
    {
        Debug.Log(string.Format("ReLogin: {0}", account));
		// Resends the stored account together with its MD5, for reconnecting without a new SDK
		// login.
		PlatformServer.SendLoginInfo (account, ToolEncode.GetMd5 (account));
    }

    /// <summary>
    /// Written by each subclass's RecvSdkLogin, and read by SendReLoginInfo and the OnLoginReturn
    /// log.
    /// </summary>
    protected string account;

    /// <summary>
    /// 调用SDK方法，该方法不返回值
    /// </summary>
    /// <param name="method">方法名</param>
    /// <param name="args">参数</param>
    public static void Call(string method, params object[] args)
    {
        // Each call gets and releases new JNI handles for UnityPlayer and its currentActivity.
        // Unlike CallReturn, Java-side failures are not caught here.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                jo.Call(method, args);
        }
    }
    /// <summary>
    /// 调用SDK方法，该方法会返回泛型
    /// </summary>
    /// <typeparam name="T">泛型—返回值的类型</typeparam>
    /// <param name="method">调用的方法名</param>
    /// <param name="args">参数</param>
    /// <returns>返回指定类型</returns>
    public static T CallReturn<T>(string method, params object[] args)
    {
        // Any failure returns default(T): null for string and 0 for int, so GetPlatformPort and
        // similar callers get 0 when the activity method fails.
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    return jo.Call<T>(method, args);
            }
        }
        catch
        {
            return default(T);
        }
    }

    /// <summary>
    /// Unity调用的SDK初始化接口
    /// </summary>
    public static void Init()
    {
        Debug.Log("SDK Init");
        if (singleton != null)
            singleton.sdkInit();
    }

    /// <summary>
    /// Unity调用的SDK登陆接口
    /// </summary>
    public static void Login()
    {
        Debug.Log("SDK Login");
        // Assigns the field directly, so this change is not logged by SDKStat.
        status = Status.Login;
        if (singleton != null)
            singleton.sdkLogin();
    }

    /// <summary>
    /// Unity调用的SDK支付接口
    /// </summary>
    /// <param name="iPID">罗表ID</param>
    /// <param name="OrderNo">订单号</param>
    public static void Pay(int iPID, string OrderNo, string exData = "")
    {
        // Logs the pay parameters that sdkPay will send, or an empty string when there is no
        // singleton.
        Debug.Log(string.Format("SDK Pay({0}, {1}, {2})", iPID, OrderNo, singleton != null ? singleton.strPayParams : string.Empty));
        status = Status.Pay;
        if (singleton != null)
            singleton.sdkPay(iPID, OrderNo, exData);
    }

    /// <summary>
    /// Unity调用的SDK注销接口
    /// </summary>
    public static void Logout()
    {
        Debug.Log("SDK Logout");
        if (singleton != null)
            singleton.sdkLogout();
    }

    /// <summary>
    /// Unity调用的SDK退出接口
    /// </summary>
    public static void Exit()
    {
        Debug.Log("SDK Exit");
        if (singleton != null)
            singleton.sdkExit();
    }

    /// <summary>
    /// Unity调用的退出游戏接口
    /// </summary>
    public static void AppExit()
    {
        Debug.Log("APP Quit");
        // Order of precedence: a non-empty AppExit flag hands exit to the activity, then the
        // singleton's appExit, and with neither the confirm dialog is shown directly.
        if (!string.IsNullOrEmpty(ResData.getString("AppExit", string.Empty)))
        {
            Call("AppExit");
        }
        else if (singleton != null)
            singleton.appExit();
        else
            AndroidDialog.Alert(UILabelEx.Get("退出游戏&确认要退出游戏吗？&确认&取消"), Quit);
    }

    /// <summary>
    /// 进入游戏接口
    /// </summary>
    /// <param name="serverName"></param>
    public static void SetServer(string serverName)
    {
        Debug.Log("set server : " + serverName);
        if (singleton != null)
            singleton.SetEnterServer(serverName);
    }

    /// <summary>
    /// 为了通过审核，需要最早初始化，然后登录到平台上面
    /// </summary>
    /// <param name="name"></param>
    public static void SetValidatedUser(string name = null)
    {
        Debug.Log("set server : " + name);
        if (singleton != null)
            singleton.ValidatedUser(name);
    }

    /// <summary>
    /// 游戏内切换账号
    /// </summary>
    public static void GetChangeAccount()
    {
        if (singleton != null)
        {
            singleton.ChangeAccount();
        }
    }

    /// <summary>
    /// 获取平台服务器地址
    /// </summary>
    /// <param name="sid"></param>
    /// <returns></returns>
    public static string GetPlatformServer(int sid=1)
    {
		// sid defaults to 1 here and in GetPlatformPort.
		return CallReturn<string> ("GetPlatformServer", sid);
    }

    /// <summary>
    /// 获取平台端口
    /// </summary>
    /// <returns></returns>
    public static int GetPlatformPort(int sid=1)
    {
		return CallReturn<int> ("GetPlatformPort", sid);
    }

    /// <summary>
    /// 获取验证服务器
    /// </summary>
    /// <param name="sid"></param>
    /// <returns></returns>
    public static string GetValidateServer(int sid)
    {
		return CallReturn<string> ("GetValidateServer", sid);
    }

    /// <summary>
    /// 获取验证服端口
    /// </summary>
    /// <param name="sid"></param>
    /// <returns></returns>
    public static int GetValidatePort(int sid)
    {
		return CallReturn<int> ("GetValidatePort", sid);
    }

    /// <summary>
    /// 获取游戏服地址
    /// </summary>
    /// <param name="sid"></param>
    /// <returns></returns>
    public static string GetGameServer(int sid)
    {
		return CallReturn<string> ("GetGameServer", sid);
    }

    /// <summary>
    /// 获取游戏服端口
    /// </summary>
    /// <param name="sid"></param>
    /// <returns></returns>
    public static int GetGamePort(int sid)
    {
		return CallReturn<int> ("GetGamePort", sid);
    }

    /// <summary>
    /// 获取更新地址
    /// </summary>
    /// <param name="address"></param>
    /// <returns></returns>
    public static string GetUpdateServer(string address)
    {
		return CallReturn<string> ("GetUpdateServer", address);
    }

    /// <summary>
    /// 上报角色登录信息
    /// </summary>
    public static void MasterLoginInfo()
    {
        // Reports only when the LoginInfo flag is non-empty. The uid, server id and level are sent
        // as strings, and params is stored while param is still empty. The call therefore sends
        // JSON such as {"uid":"123",...,"params":""}.
        if (!string.IsNullOrEmpty(ResData.getString("LoginInfo", string.Empty)))
        {
            string param = string.Empty;
            JsonData json = new JsonData();
            json["uid"] = PlayerInfo.m_dwGameID.ToString();
            json["roleName"] = TownMain.MasterName;
            json["serverId"] = ValidateServer.mGameServer.iSid.ToString();
            json["level"] = TownMain.MasterInfo.iGrade.ToString();
            json["params"] = param;
            param = json.ToJson();
            Call("MasterLoginInfo", param);
        }
    }

    /// <summary>
    /// 找回丢失的订单
    /// 开游戏就会调用
    /// </summary>
    public static void PayLostFix()
    {
        // Like PayConsume and RoleUpgrade, this does nothing unless its ResData flag is non-empty.
        if (string.IsNullOrEmpty(ResData.getString("PayLostFix", string.Empty)))
            return;
        if (singleton != null)
            singleton.sdkPayLostFix();
    }

    /// <summary>
    /// 消耗一遍订单
    /// </summary>
    public static void PayConsume(string order)
    {
        if (string.IsNullOrEmpty(ResData.getString("PayConsume", string.Empty)))
            return;
        if (singleton != null)
            singleton.sdkPayConsume(order);
    }

    /// <summary>
    /// 升级提交数据
    /// </summary>
    public static void RoleUpgrade()
    {
        if (string.IsNullOrEmpty(ResData.getString("RoleUpgrade", string.Empty)))
            return;
        if (singleton != null)
            singleton.sdkRoleUpgrade();
    }

    /// <summary>
    /// 登陆返回
    /// </summary>
    public static void ParseLogin(string info)
    {
        // Entry point for the native login callback; the subclass override decides whether the
        // login continues.
        Debug.Log("SDK Login Ret: " + info);
        if (singleton != null)
            singleton.OnLoginResult(info);
    }

    /// <summary>
    /// SDK支付结果返回
    /// </summary>
    public static void ParsePay(string info)
    {
        Debug.Log("SDK Pay Ret: " + info);
        if (singleton != null)
            singleton.OnPayResult(info);
    }

    /// <summary>
    /// 服务器返回Login消息后
    /// </summary>
    public static void OnLoginReturn(CMD_Net_Mes nm)
    {
        if (singleton != null)
        {
            // The subclass fills account here, and the log below shows it.
            singleton.RecvSdkLogin(nm);
        }
        Debug.Log("Login Return: " + (singleton != null ? singleton.account : string.Empty));
    }

    /// <summary>
    /// 需要插入CP的闪屏画面
    /// </summary>
    /// <returns></returns>
    public static bool NeedSlpash()
    {
        // The singleton's ownSplash takes precedence, and the SPLASH metadata is read only when
        // there is no singleton.
        if (singleton != null)
            return singleton.ownSplash;
        return MetaData.getBoolean("SPLASH", false);
    }

    /// <summary>
    /// Unity调用的获取SDK子渠道接口
    /// </summary>
    /// <returns></returns>
    public static int GetSubChannel()
    {
        if (singleton != null)
            return singleton.subVandor;
        return defaultSubChannel;
    }

    /// <summary>
    /// 父类调用的单例获取SDk，通过泛型指定SDK子类
    /// </summary>
    /// <typeparam name="T">子类SDk类型</typeparam>
    public static void Get<T>() where T : new()
    {
        T obj = default(T);
        // For the SdkControl subclasses used here default(T) is null, so a new instance is always
        // created; a T that is not an SdkControl leaves singleton null.
        singleton = ((obj == null) ? (obj = Activator.CreateInstance<T>()) : obj) as SdkControl;
    }

    /// <summary>
    /// 根据不同的渠道，生成不同平台的单例
    /// </summary>
    public static void GetInstance()
    {
        // A repeat call keeps the existing instance and does not run Init again.
        if (singleton != null)
            Debug.LogError("SDK Control is already EXIST: " + singleton.GetType());
        else
        {
            // An app value with no matching case leaves singleton null, and the Init call below
            // then does nothing.
            switch (VersionDefine.m_SDKApp)
            {
                case ENUM_SDKAPP.UC:
                    Get<UCLoginControl>();
                    break;
                case ENUM_SDKAPP.Baifu:
                    Get<BaifubaoControl>();
                    break;
                case ENUM_SDKAPP.DU:
                    Get<BaiduControl>();
                    break;
                case ENUM_SDKAPP.MI:
                    Get<MIControl>();
                    break;
                case ENUM_SDKAPP.QiHoo:
                    Get<QiHooControl>();
                    break;
                case ENUM_SDKAPP.DownJoy:
                    Get<DownJoyControl>();
                    break;
                case ENUM_SDKAPP.VG:
                    Get<VGControl>();
                    break;
                case ENUM_SDKAPP.WDJ:
                    Get<WDJControl>();
                    break;
                case ENUM_SDKAPP.JiuYi:
                    Get<JiuYiControl>();
                    break;
                case ENUM_SDKAPP.BR:
                    Get<BaoruanControl>();
                    break;
                case ENUM_SDKAPP.DianJin:
                    Get<DianJinControl>();
                    break;
                case ENUM_SDKAPP.Fgwan:
                    Get<WugwanControl>();
                    break;
                case ENUM_SDKAPP.Cooguo:
                    Get<CooguoControl>();
                    break;
                case ENUM_SDKAPP.YYH:
                    Get<YyhControl>();
                    break;
                case ENUM_SDKAPP.TTDT:
                    Get<TtdtControl>();
                    break;
                case ENUM_SDKAPP.PipaW:
                    Get<PipawControl>();
                    break;
                 case ENUM_SDKAPP.IFeng:
                    Get<IFengControl>();
                    break;
                case ENUM_SDKAPP.Common:
                    Get<CommonControl>();
                    break;
            }
            Init();
        }
    }
    /// <summary>
    /// 是否是该SDK
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static bool IsValid<T>() where T : SdkControl
    {
        if (singleton == null)
            return false;
        // True when the singleton is T or derives from T.
        return (singleton as T) != null ? true : false;
    }

    public static bool IsValid()
    {
        // A non-empty ZHLOGIN flag reports no SDK even when a singleton exists.
        if (ResData.getString("ZHLOGIN", string.Empty) != string.Empty)
        {
            return false;
        }
        return singleton != null ? true : false;
    }

    /// <summary>
    /// 通常的登出接口
    /// </summary>
    public static void Quit()
    {
        // The game logout runs first, then Exit runs the SDK's sdkExit, and Application.Quit comes
        // last so SDK teardown happens before the app closes.
        if (HandleGameNetMessage.HInstance != null)
        {
            HandleGameNetMessage.HInstance.OnLogout();
        }
        Exit();
        Application.Quit();
    }
}
