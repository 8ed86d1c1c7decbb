/*
 * Compares the local version with the patch server's version.txt. When the server is newer, it
 * fetches files.md5, works out which files differ, waits for Confirm, downloads them through
 * Updater, verifies each file's MD5, then stores the new list and version. HTTP and download
 * callbacks report progress through Show, which passes a status code with Interlocked to Update.
 * Update hands it to PatchUI on the main thread. Only the newest pending status is kept between
 * frames.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using UnityEngine;

#endregion

/// <summary>
/// 版本检查与补丁下载，结果交给PatchUI显示（下载在后台线程，PatchUI每帧取next*）
/// </summary>
public class PatchChecker : MonoBehaviour
{
    #region Enum

    public enum UIStatus
    {
        BEYOND_DATE = 0,
        UP_TO_DATE = 1,
        NONE = 2,
        UPDATE_CONNECTING = 6,
        UPDATE_CHECKING = 7,
        UPDATE_INTRO = 8,
        UPDATE_ASK_RES = 9,
        UPDATE_RES = 10,
        UPDATE_ASK_APP = 11,
        UPDATE_APP = 12,
        UPDATE_ASK_STORAGE = 13,
        UPDATE_DECOMPRESS = 14,
        UPDATE_APP_FINISH = 15,
        UPDATE_MD5 = 16,
        UPDATE_CHECKERR = 17,
        UPDATE_FILE_ERR = 18,
        UPDATE_DEC_ERR = 19,
        UPDATE_FAIL = 20,
        UPDATE_DEMAND = 21,
        UPDATE_STORE = 22,
    }

    #endregion

    public const string VERSION_FILE = "version.txt";
    public const string MD5_FILE = "files.md5";

    /// <summary>
    /// 版本已由补丁服务器检查过：平台服务器用VersionDefine的设置
    /// </summary>
    public static bool underVersion = false;

    PatchUI patchUI;
    private readonly Updater updater = new Updater();
    private Dictionary<string, string> dictDiff;
    private Dictionary<string, string> dictNew;
    private long remoteVersion;
    private UIStatus current = UIStatus.NONE;
    /// <summary>
    /// Holds NONE when no status is waiting. Update swaps NONE back in atomically, so each status
    /// is handed over once.
    /// </summary>
    private int pending = (int)UIStatus.NONE; // 下载线程给的状态, 由界面线程的 Update 交给 PatchUI

    public static long LocalVersion
    {
        get
        {
            // The built-in version packs the main number into the high 16 bits. For example, main
            // 1 and sub 3 give 65539.
            long v = ((long)VersionDefine.MAIN_VER << 16) | VersionDefine.SUB_VER;
            string file = Path.Combine(UpdateScene.GetDataPath(), VERSION_FILE);
            long saved;
            // A saved version.txt is only used when it is higher than the built-in version.
            if (File.Exists(file) && long.TryParse(File.ReadAllText(file).Trim(), out saved) && saved > v)
            {
                v = saved;
            }
            return v;
        }
    }

    public static string PatchUrl
    {
        // The port comes from the PatchPort meta setting, with 80 as the default.
        get { return string.Format("http://{0}:{1}/", VersionDefine.hostPatches, MetaData.getInt("PatchPort", 80)); }
    }

    private IEnumerator Start()
    {
        if (patchUI == null)
        {
            patchUI = (PatchUI)FindObjectOfType(typeof(PatchUI));
        }
        yield return null; // PatchUI.Start 清空界面之后再显示版本
        Check();
    }

    private void Update()
    {
        int status = Interlocked.Exchange(ref pending, (int)UIStatus.NONE);
        if (status != (int)UIStatus.NONE)
        {
            patchUI.nextStatus = (UIStatus)status;
        }
    }

    private void Show(UIStatus status)
    {
        current = status;
        Interlocked.Exchange(ref pending, (int)status);
    }

    private void Fail(UIStatus status, PatchUI.ERRNO errno)
    {
        patchUI.errno = errno;
        Show(status);
    }

    /// <summary>
    /// 取服务器版本号
    /// </summary>
    public void Check()
    {
        patchUI.SetVersion(LocalVersion);
        Show(UIStatus.UPDATE_CONNECTING);
        new HttpRequester(PatchUrl + VERSION_FILE, "0", "GET", null, null, OnVersion).Start();
    }

    private void OnVersion(string uri, string resp, Exception e)
    {
        long v;
        // A request exception is reported as a connect timeout. A reply that doesn't parse as a
        // number is reported as a parse error.
        if (e != null || !long.TryParse(resp.Trim(), out v))
        {
            Debug.LogError("Version check: " + (e != null ? e.Message : resp));
            Fail(UIStatus.UPDATE_CHECKERR, e != null ? PatchUI.ERRNO.ConnectTimeOut : PatchUI.ERRNO.ParseVBytesError);
            return;
        }
        // Set once the server has given a readable version, whatever the comparison below decides.
        underVersion = true;
        remoteVersion = v;
        long local = LocalVersion;
        // Equal versions mean nothing to do. A server version lower than the local one is shown as
        // BEYOND_DATE. Only a higher server version fetches the MD5 list.
        if (v == local)
        {
            Show(UIStatus.UP_TO_DATE);
        }
        else if (v < local)
        {
            Show(UIStatus.BEYOND_DATE);
        }
        else
        {
            Show(UIStatus.UPDATE_CHECKING);
            new HttpRequester(PatchUrl + MD5_FILE, "0", "GET", null, null, OnMD5List).Start();
        }
    }

    private void OnMD5List(string uri, string resp, Exception e)
    {
        if (e != null)
        {
            Fail(UIStatus.UPDATE_CHECKERR, PatchUI.ERRNO.VBytesNotExists);
            return;
        }
        string dir = UpdateScene.GetDataPath();
        // The new list is saved as files.md5.new. It replaces files.md5 only in Finish, so an
        // interrupted update doesn't mark files as current.
        string newList = Path.Combine(dir, MD5_FILE + ".new");
        File.WriteAllText(newList, resp);
        dictNew = PatchUtil.getFullMD5(newList);
        // dictDiff holds the file names to download, each mapped to its expected MD5 from the new
        // list.
        dictDiff = PatchUtil.getDiffMD5(dictNew, PatchUtil.getFullMD5(Path.Combine(dir, MD5_FILE)));
        if (dictDiff.Count == 0)
        {
            Finish();
        }
        else
        {
            Show(UIStatus.UPDATE_ASK_RES);
        }
    }

    /// <summary>
    /// 确认下载补丁；出错时重试
    /// </summary>
    public void Confirm()
    {
        // In any other state, Confirm acts as a retry of the whole check.
        if (current != UIStatus.UPDATE_ASK_RES)
        {
            Check();
            return;
        }
        Show(UIStatus.UPDATE_RES);
        string dir = UpdateScene.GetDataPath();
        updater.DLReset();
        foreach (string file in dictDiff.Keys)
        {
            string local = Path.Combine(dir, file);
            // Subfolders from the file's relative path are created before the download writes into
            // them.
            Directory.CreateDirectory(Path.GetDirectoryName(local));
            updater.DLEnqueue(local, PatchUrl + file);
        }
        updater.DLStart(OnProgress, null, OnFinish);
    }

    private void OnProgress(int nCurrTask, int nTotalTask, long current, long total)
    {
        // Overall progress counts finished tasks plus the fraction of the current one. For
        // example, task 2 of 4 at 50 of 100 bytes gives (1+0.5)/4 = 0.375.
        float f = total > 0 ? (float)current / total : 0;
        patchUI.nextProgress = (nCurrTask - 1 + f) / nTotalTask;
        patchUI.nextDetail = string.Format("{0}/{1}", nCurrTask, nTotalTask);
    }

    private void OnFinish(bool bSuc)
    {
        if (!bSuc)
        {
            Fail(UIStatus.UPDATE_FAIL, PatchUI.ERRNO.DownloadPatchesFail);
            return;
        }
        Show(UIStatus.UPDATE_MD5);
        string dir = UpdateScene.GetDataPath();
        foreach (KeyValuePair<string, string> pair in dictDiff)
        {
            // Each downloaded file must match its listed MD5. The first mismatch deletes that file
            // and stops with a failure, so a retry downloads it again.
            if (GetFileMD5(Path.Combine(dir, pair.Key)) != pair.Value)
            {
                File.Delete(Path.Combine(dir, pair.Key));
                Fail(UIStatus.UPDATE_FAIL, PatchUI.ERRNO.MD5SumPatchFail);
                return;
            }
        }
        Finish();
    }

    private void Finish()
    {
        string dir = UpdateScene.GetDataPath();
        // Writing the list and the version marks the update done. The next LocalVersion read
        // returns remoteVersion.
        File.Copy(Path.Combine(dir, MD5_FILE + ".new"), Path.Combine(dir, MD5_FILE), true);
        File.WriteAllText(Path.Combine(dir, VERSION_FILE), remoteVersion.ToString());
        patchUI.nextDetail = string.Empty;
        Show(UIStatus.UP_TO_DATE);
    }

    public static string GetFileMD5(string path)
    {
        using (MD5 md5 = MD5.Create())
        using (FileStream fs = File.OpenRead(path))
        {
            // Gives 32 lowercase hex characters without dashes, the form compared against the file
            // list.
            return BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", string.Empty).ToLower();
        }
    }
}
