// Stand-in for the ASP.NET web server (Debian's xsp4, which does not start with this machine's Mono): serves a site
// folder on http://localhost:<port>/ through System.Web.Hosting, one request at a time per connection.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web.Hosting;

namespace WebHost
{
    public static class Program
    {
        // WebHost --port N --root <site folder>; the site's bin/ must hold WebHost.exe (it is copied there when missing).
        public static int Main(string[] args)
        {
            int port = 8080;
            string root = ".";
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[++i]);
                else if (args[i] == "--root") root = args[++i];
            }
            root = Path.GetFullPath(root);
            string bin = Path.Combine(root, "bin");
            Directory.CreateDirectory(bin);
            string self = typeof(Program).Assembly.Location;
            string copy = Path.Combine(bin, Path.GetFileName(self));
            if (!File.Exists(copy)) File.Copy(self, copy);

            var host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", root);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            Console.WriteLine("Listening on http://localhost:" + port + "/ for " + root);
            while (true)
            {
                var ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(host, ctx));
            }
        }

        static void Serve(Host host, HttpListenerContext ctx)
        {
            try
            {
                var req = ctx.Request;
                var body = new MemoryStream();
                req.InputStream.CopyTo(body);
                string[] headers = new string[req.Headers.Count * 2];
                for (int i = 0; i < req.Headers.Count; i++)
                {
                    headers[2 * i] = req.Headers.GetKey(i);
                    headers[2 * i + 1] = req.Headers.Get(i);
                }
                var reply = host.Process(req.HttpMethod, req.Url.AbsolutePath, req.Url.Query.TrimStart('?'), headers, body.ToArray(),
                    req.RemoteEndPoint.Address.ToString(), req.RemoteEndPoint.Port, ctx.Request.LocalEndPoint.Port);
                ctx.Response.StatusCode = reply.Status;
                for (int i = 0; i + 1 < reply.Headers.Length; i += 2)
                {
                    if (string.Equals(reply.Headers[i], "Content-Length", StringComparison.OrdinalIgnoreCase)) continue;
                    if (string.Equals(reply.Headers[i], "Transfer-Encoding", StringComparison.OrdinalIgnoreCase)) continue;
                    ctx.Response.Headers.Add(reply.Headers[i], reply.Headers[i + 1]);
                }
                ctx.Response.ContentLength64 = reply.Body.Length;
                ctx.Response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                try { ctx.Response.StatusCode = 500; } catch { }
            }
            finally
            {
                try { ctx.Response.Close(); } catch { }
            }
        }
    }
}
