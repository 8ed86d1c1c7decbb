// Stand-in for the game's patch server: serves a folder over HTTP on 127.0.0.1 (GET, with Range for resumed downloads).
using System;
using System.IO;
using System.Net;
using System.Threading;

public class PatchHost
{
    private readonly HttpListener listener = new HttpListener();
    private readonly string folder;

    public PatchHost(string folder, int port)
    {
        this.folder = Path.GetFullPath(folder);
        listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
    }

    public void Start()
    {
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    private void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = listener.GetContext(); }
            catch (Exception) { return; }
            try { Answer(ctx); }
            catch (Exception e) { Console.WriteLine("patch host: " + e.Message); }
            finally { ctx.Response.Close(); }
        }
    }

    private void Answer(HttpListenerContext ctx)
    {
        string path = Path.GetFullPath(Path.Combine(folder, Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath.TrimStart('/'))));
        Console.WriteLine("patch host: GET " + ctx.Request.Url.AbsolutePath);
        if (!path.StartsWith(folder) || !File.Exists(path))
        {
            ctx.Response.StatusCode = 404;
            return;
        }
        byte[] data = File.ReadAllBytes(path);
        long from = 0;
        string range = ctx.Request.Headers["Range"];
        // Only the open form bytes=N- with N inside the file gives 206 from N to the end; a closed
        // range like bytes=0-99 fails the parse, and any unparsed or out-of-range value sends the
        // whole file with 200.
        if (range != null && range.StartsWith("bytes=") && long.TryParse(range.Substring(6).TrimEnd('-'), out from) && from < data.Length)
        {
            ctx.Response.StatusCode = 206;
            ctx.Response.AddHeader("Content-Range", string.Format("bytes {0}-{1}/{2}", from, data.Length - 1, data.Length));
        }
        else
        {
            from = 0;
        }
        ctx.Response.ContentLength64 = data.Length - from;
        ctx.Response.OutputStream.Write(data, (int)from, (int)(data.Length - from));
    }

    public static void Main(string[] args)
    {
        string folder = args.Length > 0 ? args[0] : "patches";
        int port = args.Length > 1 ? int.Parse(args[1]) : 8080;
        PatchHost host = new PatchHost(folder, port);
        host.Start();
        Console.WriteLine(string.Format("patch host: serving {0} on 127.0.0.1:{1}", host.folder, port));
        Thread.Sleep(Timeout.Infinite);
    }
}
