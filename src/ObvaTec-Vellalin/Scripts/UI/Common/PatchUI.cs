/*
 * Drives the update screen, which has a progress bar, status, detail and version labels, and a
 * dialog box with confirm, cancel and OK buttons whose clicks are sent to the "/GameLauncher"
 * object. The public next* fields act as a mailbox: whatever sets them, Update applies them on the
 * next frame and then clears them, so each request is applied once. SetStatus maps a status to
 * dialog and button visibility, button captions and a status text taken from one of two string
 * tables, chosen by the update method setting. A few statuses launch the game or auto-confirm
 * instead. While sliderVal is below 1, Update creeps the bar towards 0.99.
 */
#region

using System;
using UnityEngine;

#endregion

public class PatchUI : MonoBehaviour
{
    #region Enum

    /// <summary>
    /// UPDATE_FAIL shows the current value in brackets after its status text.
    /// </summary>
    public enum ERRNO
    {
        NOError = 0,
        EmptyUri = 1, //Uri类实例为空
        VBytesNotExists = 2, //获取VBytes文件错误
        ParseVBytesError = 3, //解析VBytes文件出错
        ConnectTimeOut = 4, //链接超时
        RequestTimeOut = 5, //请求超时
        DownloadFail = 6, //主文件下载失败
        DownloadPatchesFail = 7, //补丁下载失败
        MD5SumPatchFail = 8, //补丁MD5失败
        MD5SumApkFail = 9, //APK整包失败
    }

    #endregion

    #region Field

    public GameObject goBox;
    public UISprite spSplash;
    public UISprite spBack;
    public UISlider sliderUpdate;
    public UIImageButton btnLeft;
    public UIImageButton btnRight;
    public UIImageButton btnOK;
    public UILabel lbStatus;
    public UILabel lbProgress;
    public UILabel lbVersion;
    public UILabel lbDetail;
    public ERRNO errno = ERRNO.NOError;
    /// <summary>
    /// When true, the ask-to-download statuses skip the dialog even without Wi-Fi.
    /// </summary>
    public bool wifiConfirm = false;
    private string updateMethod = null;
    private GameObject eventReciever;

    [HideInInspector] public PatchChecker.UIStatus nextStatus = PatchChecker.UIStatus.NONE;
    [HideInInspector] public string nextStatusWord = string.Empty;
    /// <summary>
    /// Zero means nothing is pending, so an exact progress of 0 cannot be requested through this
    /// field.
    /// </summary>
    [HideInInspector] public float nextProgress = 0;
    /// <summary>
    /// Null means nothing is pending. The empty default makes the first Update clear the detail
    /// label.
    /// </summary>
    [HideInInspector] public string nextDetail = string.Empty;
    [HideInInspector] public string nextMethond = string.Empty;

    /// <summary>
    /// A value of 1 disables the automatic creep. Below 1, sliderStep is added to it every frame.
    /// </summary>
    private float sliderVal = 1f;
    private float sliderStep;

    #endregion

    /// <summary>
    /// Read lazily from settings. Because the check is IsNullOrEmpty, an empty setting is read
    /// again on every access.
    /// </summary>
    public string UpdateMethod
    {
        get
        {
            if (string.IsNullOrEmpty(updateMethod))
            {
                updateMethod = ResData.getString("setting.updateMethod", string.Empty);
            }
            return updateMethod;
        }
    }

    /// <summary>
    /// A new map is built on every read. Keys are UIStatus values cast to int, and the "sdk" table
    /// differs from the other only in the wording of a few entries.
    /// </summary>
    private XMap<int, string> dictStatusString
    {
        get
        {
            if (UpdateMethod == "sdk")
            {
                return new XMap<int, string>
                {
                    {0, "This version is higher then the latest...Launching"},
                    {1, "正在启动游戏"},
                    {3, "正在检测资源包数据..."},
                    {4, "检测资源失败!"},
                    {5, "检测资源完成，空闲状态"},
                    {6, "正在连接..."},
                    {7, "正在检查资源..."},
                    {8, "正在检查资源..."},
                    {9, "推荐使用WLAN下载，检测到您当前WLAN还未打开或连接，是否继续下载？"},
                    {10, "正在下载最新资源..."},
                    {11, "推荐使用WLAN下载，检测到您当前WLAN还未打开或连接，是否继续下载？"},
                    {12, "正在下载最新资源..."},
                    {13, "您的手机剩余储存空间不足，请清理出足够的内存空间后再安装！"},
                    {14, "正在解压资源...\n（不产生任何流量！）"},
                    {15, "安装包下载完成！"},
                    {16, "正在检验补丁文件..."},
                    {17, "检查资源更新失败，请确认网络状况后重试!"},
                    {18, "下载错误，请确认网络状况后重试!"},
                    {19, "解压资源错误!"},
                    {20, "更新失败，请确认网络状况后重试!"},
                    {21, "不是最新版本，请更新!"},
                    {22, "存在最新版本，是否到appstore下载?"}
                };
            }
            else
            {
                return new XMap<int, string>
                {
                    {0, "This version is higher then the latest...Launching"},
                    {1, "客户端已经是最新版本，正在启动游戏"},
                    {3, "正在检测资源包数据..."},
                    {4, "检测资源失败!"},
                    {5, "检测资源完成，空闲状态"},
                    {6, "正在连接..."},
                    {7, "正在检查更新内容..."},
                    {8, "正在检查更新内容..."},
                    {9, "推荐使用WLAN下载，检测到您当前WLAN还未打开或连接，是否继续下载？"},
                    {10, "正在下载最新资源..."},
                    {11, "推荐使用WLAN下载，检测到您当前WLAN还未打开或连接，是否继续下载？"},
                    {12, "正在下载安装包..."},
                    {13, "您的手机剩余储存空间不足，请清理出足够的内存空间后再安装！"},
                    {14, "正在解压资源...\n（不产生任何流量！）"},
                    {15, "安装包下载完成！"},
                    {16, "正在检验补丁文件..."},
                    {17, "检查更新失败，请确认网络状况后重试!"},
                    {18, "下载错误，请确认网络状况后重试!"},
                    {19, "解压资源错误!"},
                    {20, "更新失败，请确认网络状况后重试!"},
                    {21, "不是最新版本，请更新!"},
                    {22, "不是最新版本，是否到appstore下载?"}
                };
            }
        }
    }

    private void Start()
    {
        // The launcher object must exist when Start runs, because all three buttons send their
        // click messages to it.
        eventReciever = GameObject.Find("/GameLauncher");
        GlobalMethod.RegistObjectMessage(btnLeft.gameObject, eventReciever, "OnButtonConfirm",
            UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnRight.gameObject, eventReciever, "OnButtonCancel",
            UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnOK.gameObject, eventReciever, "OnButtonOK", UIButtonMessage.Trigger.OnClick,
            true);
        lbVersion.text = string.Empty;
        lbDetail.text = string.Empty;
        lbStatus.text = string.Empty;
        goBox.SetActive(false);
        // SetProgress also activates the slider, so the bar starts visible at 0%.
        SetProgress(0);
    }

    private void Update()
    {
        if (nextStatus != PatchChecker.UIStatus.NONE)
        {
            SetStatus(nextStatus, nextStatusWord);
            nextStatus = PatchChecker.UIStatus.NONE;
            nextStatusWord = string.Empty;
        }

        if (nextProgress != 0)
        {
            SetProgress(nextProgress);
            nextProgress = 0;
        }

        if (nextDetail != null)
        {
            SetDetail(nextDetail);
            nextDetail = null;
        }

        // The auto-confirm queued by SetStatus is dispatched here, on the frame after the status
        // was applied.
        if (!string.IsNullOrEmpty(nextMethond))
        {
            eventReciever.SendMessage(nextMethond);
            nextMethond = null;
        }

        // This runs after nextProgress is applied, so while creeping it overrides a requested
        // value in the same frame. From 0 with a step of 0.001, the bar reaches 0.99 after 990
        // frames and holds there until a new status sets sliderVal back to 1.
        if (sliderVal < 1)
        {
            sliderVal = sliderVal + sliderStep;
            if (sliderVal > 0.99f)
            {
                sliderVal = 0.99f;
            }
            SetProgress(sliderVal);
        }
    }

    private void HideProgress()
    {
        SetProgress(0);
        sliderUpdate.gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置进度条
    /// </summary>
    public void SetProgress(float f)
    {
        // Only values above 1 are clamped. The label shows two decimals, for example 0.256 becomes
        // "25.60%".
        if (f > 1)
        {
            f = 1;
        }
        sliderUpdate.gameObject.SetActive(true);
        sliderUpdate.sliderValue = f;
        lbProgress.text = (f*100).ToString("0.00") + "%";
    }

    /// <summary>
    /// 增加进度条的值
    /// </summary>
    /// <param name="f"></param>
    public void AddProgress(float f)
    {
        // Adds to the slider's current value, so repeated calls accumulate until the cap of 1 in
        // SetProgress.
        SetProgress(sliderUpdate.sliderValue + f);
    }

    public void FinishProgress()
    {
        SetProgress(1);
    }

    public void SetDetail(string str)
    {
        lbDetail.text = str;
    }

    /// <summary>
    /// 显示当前版本
    /// </summary>
    /// <param name="iVersion"></param>
    public void SetVersion(long iVersion)
    {
        // The major number sits above bit 16 and the minor number in the low 16 bits. For example,
        // 65546 (0x1000A) gives major 1 and minor 10, shown as "v1.010".
        long iMajor = (iVersion >> 16);
        long iMinor = (iVersion & 0xFFFF);
        lbVersion.text = string.Format("v{0}.{1:000}", iMajor, iMinor);
    }

    /// <summary>
    /// 设置右下角提示，客户端状态
    /// </summary>
    /// <param name="status"></param>
    /// <param name="exWord"></param>
    public void SetStatus(PatchChecker.UIStatus status, string exWord = "")
    {
        string str = string.Empty;

        // Every new status stops the creep. Only UPDATE_CONNECTING and UPDATE_CHECKING set it
        // below 1 again, and UPDATE_CHECKING reuses whatever step was set last.
        sliderVal = 1;

        // Statuses numbered 17 and above show the box by default, and several cases below override
        // this.
        goBox.SetActive((int)status >= 17);

        switch (status)
        {
            case PatchChecker.UIStatus.UPDATE_RES:
            case PatchChecker.UIStatus.UPDATE_APP:
            case PatchChecker.UIStatus.UPDATE_DECOMPRESS:
                {
                    goBox.SetActive(false);
                    break;
                }
            case PatchChecker.UIStatus.UPDATE_MD5:
                {
                    goBox.SetActive(false);
                    break;
                }
            case PatchChecker.UIStatus.UPDATE_CONNECTING:
                {
                    goBox.SetActive(false);
                    SetProgress(sliderVal = 0);
                    sliderStep = 0.001f;
                    break;
                }
            case PatchChecker.UIStatus.UPDATE_CHECKING:
                {
                    goBox.SetActive(false);
                    SetProgress(sliderVal = 0.25f);
                    break;
                }
            case PatchChecker.UIStatus.UPDATE_INTRO:
                {
                    SetProgress(sliderVal = 1);
                    break;
                }
            case PatchChecker.UIStatus.UPDATE_APP_FINISH:
                {
                    HideProgress();
                    goBox.SetActive(true);
                    btnOK.gameObject.SetActive(true);
                    btnLeft.gameObject.SetActive(false);
                    btnRight.gameObject.SetActive(false);
                    break;
                }
            case PatchChecker.UIStatus.UPDATE_ASK_RES:
            case PatchChecker.UIStatus.UPDATE_ASK_APP:
                {
                    HideProgress();
                    // With Wi-Fi or an earlier confirmation, the dialog is skipped and
                    // OnButtonConfirm is queued for the next Update. The early return leaves the
                    // status label untouched.
                    if (GetPhoneInfo.IsWifiConnected() || (wifiConfirm))
                    {
                        nextMethond = "OnButtonConfirm";
                        return;
                    }
                    else
                    {
                        goBox.SetActive(true);
                        btnOK.gameObject.SetActive(false);
                        btnLeft.GetComponentInChildren<UILabel>().text = "继续";
                    }
                    break;
                }
            case PatchChecker.UIStatus.UPDATE_STORE:
                {
                    HideProgress();
                    goBox.SetActive(true);
                    btnLeft.gameObject.SetActive(true);
                    btnRight.gameObject.SetActive(true);
                    btnRight.GetComponentInChildren<UILabel>().text = "退出";
                    btnLeft.GetComponentInChildren<UILabel>().text = "确认";
                    break;
                }
            case PatchChecker.UIStatus.UPDATE_FAIL:
                {
                    // For example, errno DownloadFail appends "(6)" to the status text before the
                    // shared error-box setup below.
                    str = "(" + (int) errno + ")";
                    goto case PatchChecker.UIStatus.UPDATE_CHECKERR;
                }
            case PatchChecker.UIStatus.UPDATE_CHECKERR:
            case PatchChecker.UIStatus.UPDATE_FILE_ERR:
            case PatchChecker.UIStatus.UPDATE_DEC_ERR:
                {
                    HideProgress();
                    goBox.SetActive(true);
                    btnOK.gameObject.SetActive(false);
                    btnLeft.GetComponentInChildren<UILabel>().text = "重试";
                    break;
                }
            case PatchChecker.UIStatus.UPDATE_ASK_STORAGE:
                {
                    goBox.SetActive(true);
                    btnOK.gameObject.SetActive(true);
                    HideProgress();
                    btnLeft.gameObject.SetActive(false);
                    btnRight.gameObject.SetActive(false);
                    btnOK.GetComponentInChildren<UILabel>().text = "退出";
                    break;
                }
            case PatchChecker.UIStatus.BEYOND_DATE:
            case PatchChecker.UIStatus.UP_TO_DATE:
                {
                    HideProgress();
                    // These statuses start the game through the GameLauncher component on the
                    // launcher object.
                    eventReciever.GetComponent<GameLauncher>().Launch();
                    break;
                }

            case PatchChecker.UIStatus.UPDATE_DEMAND:
                {
                    goBox.SetActive(false);
                    break;
                }
            default:
                // Statuses not listed return here, after the box visibility and creep reset above,
                // leaving the status label unchanged.
                return;
        }

        if (string.IsNullOrEmpty(exWord))
        {
            lbStatus.text = dictStatusString[(int) status] + str;
        }
        else
        {
            // A non-empty extra word replaces the table text completely, including any errno
            // suffix.
            lbStatus.text = exWord;
        }
    }

    public void SetError(string str)
    {
    }
}
