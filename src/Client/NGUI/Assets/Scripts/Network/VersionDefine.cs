/*
 * Holds the client's version numbers and resolves connection and contact settings on first use
 * from MetaData and ResData, with SdkControl supplying SDK state and proxy endpoints. The platform
 * host and port prefer proxy-provided values when ResData names a ProxyServer, and otherwise fall
 * back to MetaData. Both can be overridden at runtime through m_platformServerIP and
 * m_dwPlatServerPort, and hostPatches reuses the platform host.
 */
using System;

/// <summary>
/// 专门设置版本号类
/// </summary>
public class VersionDefine
{
    //客户端帧数
    public const int limitFrameRate = 25;

    public const int MAIN_VER = 1; // 主版本号，主版本号不一致不允许客户端登录
    public const int SUB_VER = 610; // 子版本好，子版本号不一致允许登录，提示客户端更新

    public static LordsProfession m_defaultPro = LordsProfession.FirePriest;

    public static string sdkName = string.Empty;

    public static string m_strTestPlatformIP = "test.platform.example";
    static string mstrQQ;
    static string mstrTEL;
    static ENUM_SDKAPP msdkApp = ENUM_SDKAPP.Common;
    static ENUM_VANDORID mVandor;
    static uint mPort;
    static string mHost;

    static string platformServerIP;
    static uint dwPlatformServerPort;

    public static int APK_VER = 66146;
    public static bool ZH_LOGIN_PANEL
    {
        get { return !SdkControl.IsValid(); }
    }
    public static string m_strQQ
    {
        get
        {
            // Cached after the first read. A missing key caches the empty string rather than null,
            // so MetaData is not queried again.
            if (mstrQQ == null)
            {
                mstrQQ = MetaData.getString("STR-QQ", string.Empty);
            }
            return mstrQQ;
        }
    }
    public static string m_strTEL
    {
        get
        {
            if (mstrTEL == null)
            {
                mstrTEL = MetaData.getString("STR-TEL", string.Empty);
            }
            return mstrTEL;
        }
    }
    public static ENUM_SDKAPP m_SDKApp
    {
        get
        {
            // Common doubles as the not-yet-resolved marker. When SDKAPP is missing or names no
            // ENUM_SDKAPP member, the lookup, including the sdkName update, runs again on every
            // read.
            if (msdkApp == ENUM_SDKAPP.Common)
            {
                sdkName = MetaData.getString("SDKAPP", string.Empty);
                if (System.Enum.IsDefined(typeof(ENUM_SDKAPP), sdkName))
                {
                    msdkApp = (ENUM_SDKAPP)System.Enum.Parse(typeof(ENUM_SDKAPP), sdkName);
                }
                else
                {
                    msdkApp = ENUM_SDKAPP.Common;
                }
            }
            return msdkApp;
        }
    }
    public static ENUM_VANDORID m_vandorID
    {
        get
        {
            if (mVandor == ENUM_VANDORID.Common)
            {
                mVandor = (ENUM_VANDORID)MetaData.getInt("VANDOR", 0);
            }
            return mVandor;
        }
    }
    public static uint m_dwPlatPort
    {
        get
        {
            // The proxy check runs on every read and replaces the cached port with the one from
            // SdkControl. Only a port of 0 falls back to PlatPort from MetaData.
            if (!string.IsNullOrEmpty(ResData.getString("ProxyServer", string.Empty)))
            {
                mPort = (uint)SdkControl.GetPlatformPort(1);
            }
            if (mPort == 0)
            {
                mPort = (uint)MetaData.getInt("PlatPort", 0);
            }
            return mPort;
        }
    }
    public static string hostPlatform
    {
        get
        {
            if (!string.IsNullOrEmpty(ResData.getString("ProxyServer", string.Empty)))
            {
                mHost = SdkControl.GetPlatformServer(1);
            }
            if (string.IsNullOrEmpty(mHost))
            {
                mHost = MetaData.getString("HostPlatform", string.Empty);
            }
            return mHost;
        }
    }

    public static string m_platformServerIP
    {
        get
        {
            return string.IsNullOrEmpty(platformServerIP) ? hostPlatform : platformServerIP;
        }
        set
        {
            platformServerIP = value;
        }
    }
    public static uint m_dwPlatServerPort
    {
        get
        {
            // For a uint, <= 0 means exactly 0, so setting 0 restores the fallback to
            // m_dwPlatPort.
            return dwPlatformServerPort <= 0 ? m_dwPlatPort : dwPlatformServerPort;
        }
        set
        {
            dwPlatformServerPort = value;
        }
    }
    public static string hostPatches
    {
        get
        {
            return hostPlatform;
        }
    }
}
