// Stand-in for the app's content server: serves a folder over HTTP on 127.0.0.1 in the formats
// that the app reads. GET /alldata.aspx answers alldata.txt, ?img=N img/N.txt, ?vid=N vid/N.txt;
// /files/PATH answers files/PATH; anything else, or outside the folder, is 404.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

public static class ContentServer
{
    public static void Main(string[] args)
    {
        int port = args.Length > 1 ? int.Parse(args[1]) : 8060;
        Start(args[0], port);
        Console.WriteLine("Content server on http://127.0.0.1:" + port + "/ serving " + Path.GetFullPath(args[0]));
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(string folder, int port)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        string root = Path.GetFullPath(folder);
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(context, root));
            }
        });
        return listener;
    }

    static void Serve(HttpListenerContext context, string root)
    {
        string path = context.Request.Url.AbsolutePath, file = null;
        string img = context.Request.QueryString["img"], vid = context.Request.QueryString["vid"];
        if (path == "/alldata.aspx")
            file = img != null ? "img/" + img + ".txt" : vid != null ? "vid/" + vid + ".txt" : "alldata.txt";
        else if (path.StartsWith("/files/"))
            file = "files/" + Uri.UnescapeDataString(path.Substring("/files/".Length));
        string full = file == null ? null : Path.GetFullPath(Path.Combine(root, file));
        try
        {
            if (full == null || !full.StartsWith(root + Path.DirectorySeparatorChar) || !File.Exists(full))
            {
                context.Response.StatusCode = 404;
            }
            else
            {
                byte[] body = File.ReadAllBytes(full);
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            context.Response.Close();
        }
        catch (Exception) { }
    }
}
