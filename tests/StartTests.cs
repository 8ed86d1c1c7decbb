/*
 * Drives the start scene through patch checking, using temporary data and patch directories and a
 * local patch host on the PatchPort port. Each test starts the host program, then advances frames
 * until the login scene loads or PatchUI reports an error. The tests cover a newer patch being
 * downloaded, a check that fails and then succeeds on retry, an answer that arrives while the
 * error box is being hidden, and quitting from the error screen.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// 启动：PatchUI、PatchChecker、GameLauncher 按宿主程序搭的第一个场景运行
[Collection("Game")]
public class StartTests
{
    static string Root { get { return Host.FindRoot(); } }

    /// <summary>
    /// Each call makes a new temporary directory, so tests do not share downloaded files.
    /// </summary>
    public static string NewData()
    {
        return Directory.CreateTempSubdirectory("data").FullName;
    }

    /// <summary>
    /// For Patches(5, "notice.txt") the version file holds "5", notice.txt holds "patch notice.txt
    /// 5", and the MD5 list has one line with notice.txt and its hash.
    /// </summary>
    public static string Patches(long version, params string[] files)
    {
        string dir = Directory.CreateTempSubdirectory("patches").FullName;
        File.WriteAllText(Path.Combine(dir, PatchChecker.VERSION_FILE), version.ToString());
        string md5 = string.Empty;
        foreach (string file in files)
        {
            File.WriteAllText(Path.Combine(dir, file), "patch " + file + " " + version);
            md5 += file + " " + PatchChecker.GetFileMD5(Path.Combine(dir, file)) + "\n";
        }
        File.WriteAllText(Path.Combine(dir, PatchChecker.MD5_FILE), md5);
        return dir;
    }

    static PatchUI RunUntil(System.Func<bool> done)
    {
        // Gives up after 2000 frames with a 5 ms sleep each, so the caller must still assert the
        // state it waited for; the result is null if no PatchUI exists.
        for (int i = 0; i < 2000 && !done(); i++)
        {
            Host.Frames(1);
            System.Threading.Thread.Sleep(5);
        }
        return (PatchUI)Object.FindObjectOfType(typeof(PatchUI));
    }

    [Fact]
    public void NewerVersionDownloadsAndChecksThePatch()
    {
        string data = NewData();
        Host.Start(Root, data);
        // Serves a version one above the local one, so the checker has something to download.
        PatchHost patchHost = new PatchHost(Patches(PatchChecker.LocalVersion + 1, "notice.txt"), MetaData.getInt("PatchPort", 80));
        patchHost.Start();
        try
        {
            RunUntil(() => Application.loadedLevelName == GameLauncher.LOGIN_SCENE);
            Assert.Equal(GameLauncher.LOGIN_SCENE, Application.loadedLevelName);
            // LocalVersion is read again here, so this matches only if it has moved up to the
            // served version.
            Assert.Equal("patch notice.txt " + PatchChecker.LocalVersion, File.ReadAllText(Path.Combine(data, "notice.txt")));
            // A missing version file counts as 0 and fails the assertion.
            Assert.Equal(PatchChecker.LocalVersion, File.Exists(Path.Combine(data, PatchChecker.VERSION_FILE)) ? long.Parse(File.ReadAllText(Path.Combine(data, PatchChecker.VERSION_FILE))) : 0);
        }
        finally
        {
            patchHost.Stop();
        }
    }

    [Fact]
    public void HostDownShowsTheErrorAndRetries()
    {
        // No patch host is running yet, so the first check fails.
        Host.Start(Root, NewData());
        PatchUI ui = RunUntil(() =>
        {
            PatchUI shown = (PatchUI)Object.FindObjectOfType(typeof(PatchUI));
            return shown != null && shown.errno != PatchUI.ERRNO.NOError;
        });
        Host.Frames(1); // 状态在下一帧显示
        Assert.Equal("检查更新失败，请确认网络状况后重试!", ui.lbStatus.text);
        Assert.Equal("重试", ui.btnLeft.GetComponentInChildren<UILabel>().text);
        Assert.Equal("v1.610", ui.lbVersion.text);

        // Serves the local version with no files, so the retry can go on to the login scene.
        PatchHost patchHost = new PatchHost(Patches(PatchChecker.LocalVersion), MetaData.getInt("PatchPort", 80));
        patchHost.Start();
        try
        {
            Host.Click("/PatchUI/btnLeft");
            RunUntil(() => Application.loadedLevelName == GameLauncher.LOGIN_SCENE);
            Assert.Equal(GameLauncher.LOGIN_SCENE, Application.loadedLevelName);
        }
        finally
        {
            patchHost.Stop();
        }
    }

    // 下载线程的回答恰在界面换上一个状态时到达(重试的"连接中"收起错误框时连接断开): 不丢, 错误和重试按钮又显示出来
    [Fact]
    public void AnswerArrivingWhileTheScreenChangesStatusIsShown()
    {
        Host.Start(Root, NewData());
        PatchUI ui = RunUntil(() =>
        {
            PatchUI shown = (PatchUI)Object.FindObjectOfType(typeof(PatchUI));
            return shown != null && shown.errno != PatchUI.ERRNO.NOError;
        });
        Host.Frames(1);
        // A raw listener lets the test answer the retry with one hand-written 404.
        TcpListener patchHost = new TcpListener(IPAddress.Loopback, MetaData.getInt("PatchPort", 80));
        patchHost.Start();
        try
        {
            // Unity calls OnDisable when goBox is deactivated, so this runs while the retry hides
            // the error box.
            ui.goBox.AddComponent<OnHide>().hide = () =>
            {
                // Clearing errno lets the loop below see when the download thread reports the 404.
                ui.errno = PatchUI.ERRNO.NOError;
                // Blocks until the retried check connects.
                using (Socket socket = patchHost.AcceptSocket())
                {
                    socket.Receive(new byte[4096]);
                    socket.Send(System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 404 Not Found\r\nContent-Length: 0\r\n\r\n"));
                }
                // Waits up to 500 times 5 ms for the new error, then 50 ms more before the hide
                // finishes.
                for (int i = 0; i < 500 && ui.errno == PatchUI.ERRNO.NOError; i++)
                    Thread.Sleep(5);
                Thread.Sleep(50);
            };
            Host.Click("/PatchUI/btnLeft");
            // The status shown after these frames must be the error, not the retry's status.
            Host.Frames(3);
            Assert.Equal("检查更新失败，请确认网络状况后重试!", ui.lbStatus.text);
            Assert.True(ui.goBox.activeSelf);
        }
        finally
        {
            patchHost.Stop();
        }
    }

    class OnHide : MonoBehaviour
    {
        public System.Action hide;
        /// <summary>
        /// Calls the hook set by the test each time the component is disabled.
        /// </summary>
        void OnDisable() { hide(); }
    }

    [Fact]
    public void CancelOnTheErrorQuitsTheGame()
    {
        Host.Start(Root, NewData());
        RunUntil(() =>
        {
            PatchUI shown = (PatchUI)Object.FindObjectOfType(typeof(PatchUI));
            return shown != null && shown.errno != PatchUI.ERRNO.NOError;
        });
        Host.Frames(1);
        // The right button on the error screen should ask the engine loop to quit.
        Host.Click("/PatchUI/btnRight");
        Assert.True(EngineLoop.QuitRequested);
    }
}
