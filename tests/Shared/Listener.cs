using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    // A local HTTP listener that stands in for an outside host in a test: it answers each request with the handler's reply.
    sealed class Listener : IDisposable
    {
        readonly HttpListener http = new HttpListener();
        public readonly string Url;
        public readonly List<string> Requests = new List<string>();

        public Listener(Action<HttpListenerContext> handler)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://localhost:" + port + "/";
            http.Prefixes.Add(Url);
            http.Start();
            new Thread(() =>
            {
                while (http.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = http.GetContext(); } catch { return; }
                    lock (Requests) Requests.Add(ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery);
                    try { handler(ctx); } finally { try { ctx.Response.Close(); } catch { } }
                }
            }) { IsBackground = true }.Start();
        }

        public static void Reply(HttpListenerContext ctx, string body, string type = "text/plain")
        {
            var bytes = System.Text.Encoding.UTF8.GetBytes(body);
            ctx.Response.ContentType = type;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose() { http.Stop(); http.Close(); }
    }
}
