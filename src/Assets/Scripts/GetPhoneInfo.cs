/*
 * Each query calls an SDK method by name through SdkControl.CallReturn. For string results, null
 * becomes empty, and device model and system version fall back to the .NET Environment values when
 * the SDK gives nothing. Screen size, vendor ID and network state come from Unity and
 * VersionDefine instead of the SDK.
 */
using System;
using UnityEngine;

/// <summary>
/// 手机信息：由安卓插件提供，其他平台返回本机能取得的值
/// </summary>
public class GetPhoneInfo
{
    static string CallString(string method)
    {
        string ret = SdkControl.CallReturn<string>(method);
        // Null becomes empty so callers can compare against string.Empty.
        return ret ?? string.Empty;
    }

    public static string GetDeviceModel()
    {
        string ret = CallString("getDeviceModel");
        return ret != string.Empty ? ret : Environment.MachineName;
    }

    public static string GetSystemVersion()
    {
        string ret = CallString("getSystemVersion");
        return ret != string.Empty ? ret : Environment.OSVersion.VersionString;
    }

    public static string GetPhoneOSInfo()
    {
        // Model and version joined by a space, either of which may come from its fallback.
        return GetDeviceModel() + " " + GetSystemVersion();
    }

    public static int GetRamSize()
    {
        return SdkControl.CallReturn<int>("getRamSize");
    }

    public static string PublicGetMacAddress()
    {
        return CallString("getMacAddress");
    }

    public static string PublicGetPhoneNumber()
    {
        return CallString("getPhoneNumber");
    }

    public static string GetIMSI()
    {
        return CallString("getIMSI");
    }

    public static string GetIMEI()
    {
        return CallString("getIMEI");
    }

    public static string GetScreenResolution()
    {
        return Screen.width + "*" + Screen.height;
    }

    public static int GetVandorID()
    {
        return (int)VersionDefine.m_vandorID;
    }

    public static int GetNetworkType()
    {
        // The NetworkReachability value as an int: 0 not reachable, 1 carrier data, 2 local area
        // network.
        return (int)Application.internetReachability;
    }

    public static bool IsConnected()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    public static bool IsWifiConnected()
    {
        // Any local area network connection counts here.
        return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
    }
}
