/*
 * Downloads a queue of files one at a time, resuming partial files and retrying a limited number
 * of times. Callers enqueue pairs of local and remote paths and then call DLStart with optional
 * callbacks. Each HttpRequester reports back through OnProgress and OnResponse. OnResponse either
 * restarts the current request, renames the finished temp file and starts the next queued one, or
 * gives up and reports failure. DLReset empties the queue and clears the counters and callbacks,
 * and it runs after an abort or a stop.
 */
using System;
using System.Net;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

// 用于游戏本体的增量更新
public class Updater
{
    private const int maxFailCount = 3;
    private int failCount = 0; // 当前已失败次数
    private HttpRequester currReq;

    private Queue<HttpRequester> queHttpReq = new Queue<HttpRequester>(); // 下载队列
    private int nTotalTask = 0; // 总共下载数

    public delegate void DelegateProgress(int nCurrTask, int nTotalTask, long current, long total);
    public delegate void DelegateDone(string path, Exception e);
    public delegate void DelegateFinish(bool bSuc);

    protected DelegateProgress dlProgress;
    protected DelegateDone dlDone;
    protected DelegateFinish dlFinish;

    private void OnProgress(long current, long total)
    {
        // The task number is derived from the queue. With 5 tasks and 4 still queued after the
        // first dequeue, this reports task 1 of 5.
        if (null != dlProgress)
            dlProgress(nTotalTask - queHttpReq.Count, nTotalTask, current, total);
    }

    private void OnResponse(string reqUri, string resp, Exception e)
    {
        if (null != e) // 如果有错直接返回null
        {
            WebException webEx = e as WebException;
            // Only web errors other than cancellation are retried. Because failCount is
            // post-incremented, failures one to three retry and the fourth aborts, since it
            // compares 3 against 3.
            if ((null != webEx) && (webEx.Status != WebExceptionStatus.RequestCanceled)
                && (failCount++< maxFailCount))
            {
                Debug.LogError("DL Error: " + reqUri + "\nRetry: " + failCount + "/"+ maxFailCount);
                currReq.Start();
            }
            else
            {
                Debug.LogError(string.Format("{0}, DL Abort.", e.Message));
                if (null != dlDone) dlDone(null, e);
                if (null != dlFinish) dlFinish(false);

                // The failure callbacks are invoked before the reset, because the reset clears
                // them.
                DLReset(); // 初始化
            }
        }
        else
        {
            // A success restores the retry budget, so each file gets its own three retries.
            failCount = 0; // 失败次数置0

            // resp is the temp path that ends in ".DL". Cutting at the last dot restores the local
            // path, for example "a/b.bundle.DL" becomes "a/b.bundle". The overwrite flag replaces
            // any existing file.
            string path = resp.Substring(0, resp.LastIndexOf('.')); // 去掉.DL
            File.Move(resp, path, true); // 下载完成

            if (null != dlDone) dlDone(path, e);

            if (queHttpReq.Count > 0)
            {
                currReq = queHttpReq.Dequeue();
                currReq.Start();
            }
            else
            {
                if (null != dlFinish) dlFinish(true);
            }
        }
    }

    /// <summary>
    /// 重置增量更新（初始化）
    /// </summary>
    public void DLReset()
    {
        nTotalTask = 0;
        failCount = 0;
        dlProgress = null;
        dlDone = null;
        dlFinish = null;
        queHttpReq.Clear();
    }

    /// <summary>
    /// 将一个下载项加入队列。先不下载。
    /// </summary>
    /// <param name="pathLocal"> 保存路径 </param>
    /// <param name="pathRemote"> 下载路径 </param>
    public void DLEnqueue(string pathLocal, string pathRemote)
    {
        long offset = 0;
        string tempPath = pathLocal + ".DL";
        if (File.Exists(tempPath))
        {
            FileInfo fi = new FileInfo(tempPath);
            offset = fi.Length;
        }
        // A leftover temp file's length becomes the start offset, so a partial download continues
        // from the bytes already on disk.
        queHttpReq.Enqueue(new HttpRequester(pathRemote, offset.ToString(), "GETF", tempPath, OnProgress, OnResponse));
        nTotalTask++;
    }

    /// <summary>
    /// 开始下载队列
    /// </summary>    
    public void DLStart(DelegateProgress progress = null, DelegateDone done = null, DelegateFinish finish = null)
    {
        dlProgress = progress;
        dlDone = done;
        dlFinish = finish;

        // At least one item must be enqueued first, because Dequeue on an empty queue throws
        // InvalidOperationException.
        currReq = queHttpReq.Dequeue();
        currReq.Start();
    }

    public void DLStop()
    {
        if (null != currReq)
        {
            currReq.Stop();
        }
        DLReset();
    }
}
