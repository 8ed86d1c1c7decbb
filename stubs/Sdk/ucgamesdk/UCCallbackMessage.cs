// 替身: UC 九游 SDK 的回调接收物体（ucgamesdk.UCCallbackMessage）：把 SDK 的回调交给 UCLoginControl。
using LitJson;
using UnityEngine;

namespace ucgamesdk
{
    public class UCCallbackMessage : MonoBehaviour
    {
        public const string OBJECT_NAME = "UCCallbackMessage";

        public static void Init()
        {
            if (GameObject.Find(OBJECT_NAME) != null)
                return;
            GameObject go = new GameObject(OBJECT_NAME);
            DontDestroyOnLoad(go);
            go.AddComponent<UCCallbackMessage>();
        }

        public void OnUCGameSdkCallback(string jsonstr)
        {
            JsonData jd = JsonMapper.ToObject(jsonstr);
            string type = (string)jd["callbackType"];
            int code = (int)jd["code"];
            string data = (string)jd["data"];
            switch (type)
            {
                case "initSDK": UCLoginControl.OnInitResult(code, data); break;
                case "login": UCLoginControl.OnLoginResult(code, data); break;
                case "logout": UCLoginControl.OnLogout(code, data); break;
                case "floatMenu": UCLoginControl.OnFloatMenu(code, data); break;
                case "userCenter": UCLoginControl.OnUserCenter(code, data); break;
                case "enterUI": UCLoginControl.OnEnterUI(code, data); break;
                default: Debug.Log("UC callback " + type + ": code=" + code + ", " + data); break;
            }
        }
    }
}
