/*
 * Runs one HTTP request on a background thread and reports through callbacks on that thread. With
 * method "GETF" the body streams into the file at path, resuming at the byte offset in param when
 * the server answers 206, and the callback receives the path. Any other method reads the body as
 * text.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;

// HTTP请求：GET取文本，GETF断点续传下载到文件（.DL），在后台线程完成后回调
public class HttpRequester
{
    public delegate void DelegateProgress(long current, long total);
    public delegate void DelegateResponse(string reqUri, string resp, Exception e);

    /// <summary>
    /// Milliseconds, used both for getting the response and for each read.
    /// </summary>
    private const int timeOut = 10000;
    private readonly string uri;
    private readonly string param;
    private readonly string method;
    private readonly string path;
    private readonly DelegateProgress dlProgress;
    private readonly DelegateResponse dlResponse;
    private HttpWebRequest request;

    /// <param name="param">GETF时为续传起点</param>
    public HttpRequester(string uri, string param, string method, string path, DelegateProgress progress, DelegateResponse response)
    {
        this.uri = uri;
        this.param = param;
        this.method = method;
        this.path = path;
        dlProgress = progress;
        dlResponse = response;
    }

    public void Start()
    {
        new Thread(Run) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        // Before Run has created the request there is nothing to abort.
        if (null != request)
        {
            request.Abort();
        }
    }

    private void Run()
    {
        string resp = null;
        Exception err = null;
        try
        {
            request = (HttpWebRequest)WebRequest.Create(uri);
            request.Timeout = timeOut;
            request.ReadWriteTimeout = timeOut;
            long offset = 0;
            if (method == "GETF")
            {
                // A param that is missing or not a number leaves offset at 0, so the download
                // starts from the beginning.
                long.TryParse(param, out offset);
                if (offset > 0)
                {
                    request.AddRange(offset);
                }
            }
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                // The HTTP verb is never set, so every request uses the default. The method string
                // only chooses how the body is handled.
                if (method != "GETF")
                {
                    resp = new StreamReader(stream).ReadToEnd();
                }
                else
                {
                    // A server that ignores the range answers 200 with the whole file, so the file
                    // is recreated rather than appended to.
                    if (response.StatusCode != HttpStatusCode.PartialContent)
                    {
                        offset = 0; // 服务器不支持续传，从头下载
                    }
                    // With offset 1000 and a 206 response of 500 bytes, total is 1500 and progress
                    // runs from 1000 to 1500.
                    long total = offset + response.ContentLength;
                    using (FileStream fs = new FileStream(path, offset > 0 ? FileMode.Append : FileMode.Create))
                    {
                        byte[] buffer = new byte[8192];
                        int n;
                        while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            fs.Write(buffer, 0, n);
                            offset += n;
                            if (null != dlProgress) dlProgress(offset, total);
                        }
                    }
                    resp = path;
                }
            }
        }
        catch (Exception e)
        {
            err = e;
        }
        // Called once per Run. err is non-null when any step threw, including the abort from Stop.
        if (null != dlResponse) dlResponse(uri, resp, err);
    }
}
