// A plain stand-in of the studio's web site (a game's server with an ad service), which can't be had
// here. It answers as an HTTP proxy would, so that http_proxy=http://127.0.0.1:8765 sends the
// screensaver's requests to it, by the requested file name: from the files in data/, from the few
// pages it works out itself, or 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public class Site
{
    static readonly string folder = Path.Combine(AppContext.BaseDirectory, "data");
    readonly HttpListener listener = new HttpListener();
    public readonly Dictionary<string, int> hits = new Dictionary<string, int> { ["counter_day.php"] = 0, ["users.php"] = 0, ["work.php"] = 0 };

    public Site(int port) => listener.Prefixes.Add($"http://*:{port}/");

    public void Start()
    {
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                try { Answer(listener.GetContext()); }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException) { }
            }
        }) { IsBackground = true }.Start();
    }

    public void Stop() => listener.Close();

    void Answer(HttpListenerContext context)
    {
        var name = Path.GetFileName(context.Request.Url.AbsolutePath);
        var file = Path.Combine(folder, name);
        byte[] body = null;
        if (name == "date.php") body = Encoding.UTF8.GetBytes(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        else if (name == "ip.php") body = Encoding.UTF8.GetBytes(context.Request.RemoteEndPoint.Address.ToString());
        else if (hits.ContainsKey(name)) body = Encoding.UTF8.GetBytes((++hits[name]).ToString());
        else if (name != "" && File.Exists(file)) body = File.ReadAllBytes(file);
        context.Response.StatusCode = body == null ? 404 : 200;
        Console.WriteLine($"{context.Request.HttpMethod} {context.Request.RawUrl} {context.Response.StatusCode}");
        context.Response.OutputStream.Write(body ?? new byte[0]);
        context.Response.Close();
    }

    static void Main()
    {
        new Site(8765).Start();
        Console.WriteLine("The site's stand-in answers on port 8765 from " + folder);
        Thread.Sleep(Timeout.Infinite);
    }
}
