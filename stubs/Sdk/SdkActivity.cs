// 替身: 手机上的第三方 SDK（Java 一侧 UnityPlayer.currentActivity 里的 UC、360、小米、百度……登录与支付）。
// 引擎替身的 AndroidJavaObject 把 Call 交给 OnJavaCall（见 AndroidBridge.cs），其余调用照旧什么也不做、返回默认值。
// 登录 StartLogin：回答设置 MetaData 的 SDKAccount 所写的账号（为空则不回答，如同玩家没有登录），
//   回答的 JSON 是 VersionDefine.m_SDKApp 那个 SDK 的格式，下一帧像 UnitySendMessage 一样交给 SdkControl.ParseLogin。
// 支付 StartPay：总是回答未支付；只有测试自己把 Paid 设为 true 才回答已支付。
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class SdkActivity : MonoBehaviour
{
    /// <summary>支付结果：只由测试设置，设置与默认都是未支付</summary>
    public static bool Paid = false;

    static readonly Queue<Action> pending = new Queue<Action>();
    static SdkActivity instance;

    /// <summary>SDK 登录所用的账号（MetaData: SDKAccount=）</summary>
    public static string Account
    {
        get { return MetaData.getString("SDKAccount", string.Empty); }
    }

    /// <summary>账号对应的数字 uid：账号本是正整数就用它，否则取稳定的散列</summary>
    public static int Uid(string account)
    {
        int v;
        if (int.TryParse(account, out v) && v > 0)
            return v;
        uint h = 2166136261;
        foreach (char c in account)
            h = (h ^ c) * 16777619;
        return (int)(h & 0x7fffffff) | 1;
    }

    /// <summary>下一帧执行（SDK 的回调经 UnitySendMessage 在主线程下一帧到达）</summary>
    public static void Post(Action action)
    {
        pending.Enqueue(action);
        if (instance == null)
        {
            GameObject go = new GameObject("SdkActivity");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<SdkActivity>();
        }
    }

    void OnDestroy()
    {
        // 引擎重置（测试之间）时，没送出的回调随之作废
        if (instance == this || instance == null)
            pending.Clear();
    }

    void Update()
    {
        for (int n = pending.Count; n > 0; n--)
            pending.Dequeue()();
    }

    /// <summary>Java 一侧收到的调用</summary>
    public static object OnJavaCall(string className, string method, object[] args)
    {
        switch (method)
        {
            case "StartLogin":
                {
                    string account = Account;
                    if (string.IsNullOrEmpty(account))
                    {
                        Debug.Log("SDK stand-in: no SDKAccount set, no login answer");
                        break;
                    }
                    string info = LoginAnswer(account);
                    Post(() => SdkControl.ParseLogin(info));
                }
                break;
            case "StartPay":
                {
                    string info = Json("code", Paid ? 0 : -1, "order", args != null && args.Length > 1 ? Convert.ToString(args[1]) : string.Empty,
                        "msg", Paid ? "支付成功" : "未支付");
                    Post(() => SdkControl.ParsePay(info));
                }
                break;
        }
        return null;
    }

    /// <summary>各 SDK 登录成功时回给游戏的 JSON</summary>
    public static string LoginAnswer(string account)
    {
        int uid = Uid(account);
        string sUid = uid.ToString();
        string time = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        // The account itself fills the session, token, ticket and sign fields, where a real SDK
        // would fill them with values from its own login.
        switch (VersionDefine.m_SDKApp)
        {
            case ENUM_SDKAPP.Common: return Json("code", 1, "welcome", account, "info", account);
            case ENUM_SDKAPP.Cooguo: return Json("code", 0, "userId", uid, "timestamp", time, "sign", account);
            case ENUM_SDKAPP.DianJin: return Json("code", 0, "sessionId", account, "uid", sUid, "DJID", sUid);
            case ENUM_SDKAPP.JiuYi: return Json("code", 0, "sessionId", account, "uid", sUid);
            case ENUM_SDKAPP.DownJoy: return Json("errno", 0, "memberId", sUid, "token", account);
            case ENUM_SDKAPP.IFeng: return Json("name", account, "ticket", account);
            case ENUM_SDKAPP.MI: return Json("err", "0", "uid", sUid, "session", account);
            case ENUM_SDKAPP.PipaW: return Json("username", account, "sid", account, "time", time);
            case ENUM_SDKAPP.QiHoo:
                {
                    JsonData jd = new JsonData();
                    jd["errno"] = 0;
                    jd["data"] = JsonMapper.ToObject(Json("code", account));
                    return jd.ToJson();
                }
            case ENUM_SDKAPP.VG: return Json("sid", account, "token", account);
            case ENUM_SDKAPP.WDJ: return Json("code", 0, "uid", sUid, "token", account);
            case ENUM_SDKAPP.Fgwan: return Json("code", 0, "token", account, "sign", account, "appid", "1");
            case ENUM_SDKAPP.TTDT: return Json("code", "34950", "uid", account);
            case ENUM_SDKAPP.DU: return Json("code", 0, "uid", sUid, "sessionId", account);
            case ENUM_SDKAPP.Baifu:
            case ENUM_SDKAPP.BR: return Json("code", 0, "uid", sUid, "token", account);
            default: return Json("code", 0, "uid", account);
        }
    }

    /// <summary>键值对 -> JSON 对象（值为 int 或 string）</summary>
    public static string Json(params object[] kv)
    {
        JsonData jd = new JsonData();
        for (int i = 0; i + 1 < kv.Length; i += 2)
        {
            if (kv[i + 1] is int)
                jd[(string)kv[i]] = (int)kv[i + 1];
            else
                jd[(string)kv[i]] = Convert.ToString(kv[i + 1]);
        }
        return jd.ToJson();
    }
}
