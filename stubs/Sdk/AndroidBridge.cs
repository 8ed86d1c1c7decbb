// 替身: 把引擎替身 AndroidJavaObject 的 Call/CallStatic 接到手机 SDK 的替身 SdkActivity（程序集载入时挂上）。
using System.Runtime.CompilerServices;
using UnityEngine;

static class AndroidBridge
{
#pragma warning disable CA2255
    [ModuleInitializer]
#pragma warning restore CA2255
    internal static void Hook()
    {
        AndroidJavaObject.Bridge = SdkActivity.OnJavaCall;
    }
}
