// 替身: UC 九游 SDK 的 Unity 接口（ucgamesdk.UCGameSdk）。
// 登录回答设置 MetaData 的 SDKAccount 所写的账号（sid 即账号；为空则回答 -600 玩家关闭登录界面）；
// 支付总是回答未支付，只有测试设 SdkActivity.Paid 才回答已支付。回调像 UnitySendMessage 一样下一帧送到 UCCallbackMessage。
using LitJson;
using UnityEngine;

namespace ucgamesdk
{
    public class UCGameSdk
    {
        static string sid = string.Empty;

        static void Callback(string type, int code, string data)
        {
            JsonData jd = new JsonData();
            jd["callbackType"] = type;
            jd["code"] = code;
            jd["data"] = data;
            string json = jd.ToJson();
            SdkActivity.Post(() =>
            {
                GameObject go = GameObject.Find(UCCallbackMessage.OBJECT_NAME);
                if (go != null)
                    go.SendMessage("OnUCGameSdkCallback", json);
            });
        }

        public static void setOrientation(int orientation) { }

        public static void initSDK(bool debugMode, int loglevel, int cpId, int gameId, int serverId, string serverName, bool enablePayHistory, bool enableLogout)
        {
            Callback("initSDK", 0, "初始化成功");
        }

        public static void login(bool enableGameAccount, string gameAccountTitle)
        {
            string account = SdkActivity.Account;
            if (string.IsNullOrEmpty(account))
            {
                Callback("login", -600, "用户退出登录界面");
                return;
            }
            sid = account;
            Callback("login", 0, "登录成功");
        }

        public static string getSid() { return sid; }

        public static void logout()
        {
            sid = string.Empty;
            Callback("logout", 0, "登出成功");
        }

        public static void pay(bool allowContinuousPay, float amount, int serverId, string roleId, string roleName, string grade, string customInfo)
        {
            Callback("pay", SdkActivity.Paid ? 0 : -500, customInfo);
        }

        public static void createFloatButton() { }

        public static void showFloatButton(double x, double y, bool visible) { }

        public static void exitSDK() { sid = string.Empty; }
    }
}
