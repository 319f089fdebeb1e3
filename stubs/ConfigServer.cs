// Stand-in for the config server https://assets.vpn-provider.example/, which can't be reached here:
// it serves the files of one folder over HTTP on 127.0.0.1 (a missing file answers 404) and routes
// the module's requests for that server to it.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
namespace stubs
{
    /// <summary>
    /// Start takes a free loopback port, serves on a background thread and registers the prefix,
    /// with later calls only swapping the folder; Create sends each URI's path and query to that
    /// port.
    /// </summary>
    public class ConfigServer : IWebRequestCreate
    {
        static String folder;
        static int port;

        public static void Start(String root)
        {
            folder = root;
            if (port != 0)
            {
                return;
            }
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() => Serve(listener)) { IsBackground = true }.Start();
            WebRequest.RegisterPrefix("https://assets.vpn-provider.example/", new ConfigServer());
        }

        static void Serve(HttpListener listener)
        {
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                String path = Path.Combine(folder, ctx.Request.Url.AbsolutePath.TrimStart('/'));
                if (File.Exists(path))
                {
                    byte[] body = File.ReadAllBytes(path);
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                }
                else
                {
                    ctx.Response.StatusCode = 404;
                }
                ctx.Response.Close();
            }
        }

        public WebRequest Create(Uri uri)
        {
            return WebRequest.CreateDefault(new Uri("http://127.0.0.1:" + port + uri.PathAndQuery));
        }
    }
}
