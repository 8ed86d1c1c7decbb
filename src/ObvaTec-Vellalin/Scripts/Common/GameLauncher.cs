/*
 * Persistent launcher for the startup scene. Launch either hands login to the SDK or loads the
 * Login scene directly. The update UI's buttons route to PatchChecker or quit.
 */
using UnityEngine;

/// <summary>
/// 启动场景的全局对象（/GameLauncher）：更新完成后启动游戏，接收更新界面按钮消息
/// </summary>
public class GameLauncher : MonoBehaviour
{
    public const string LOGIN_SCENE = "Login";

    /// <summary>
    /// 调试包（计费按1元）
    /// </summary>
    public static bool IsDebug = false;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 版本检查通过，启动游戏
    /// </summary>
    public void Launch()
    {
        Debug.Log("Launch");
        SdkControl.GetInstance();
        // Without a valid SDK, the Login scene is loaded directly.
        if (SdkControl.IsValid())
        {
            SdkControl.Login();
        }
        else
        {
            LuanchLoader();
        }
    }

    /// <summary>
    /// 进入登录场景（SDK登录成功后也由SDK控制发来）
    /// </summary>
    void LuanchLoader()
    {
        Application.LoadLevel(LOGIN_SCENE);
    }

    void OnButtonConfirm()
    {
        // Starts the patch download, or re-runs the version check when PatchChecker isn't waiting
        // for confirmation.
        GetComponent<PatchChecker>().Confirm();
    }

    void OnButtonCancel()
    {
        SdkControl.Quit();
    }

    void OnButtonOK()
    {
        SdkControl.Quit();
    }
}
