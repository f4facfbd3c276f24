using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    // A web site staged from a part's markup and the test's built assemblies, served by the web host stand-in
    // (stubs/WebHost, referenced by the test project) as README's staging command does.
    sealed class Site : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "site-" + Guid.NewGuid().ToString("N"));
        public readonly string Url;
        readonly Process server;
        public readonly CookieContainer Cookies = new CookieContainer();

        public Site(string markupFolder)
        {
            string here = AppDomain.CurrentDomain.BaseDirectory;
            foreach (var file in Directory.GetFiles(markupFolder, "*", SearchOption.AllDirectories))
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (ext == ".cs" || file.Contains(Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar) || file.Contains(Path.DirectorySeparatorChar + "obj" + Path.DirectorySeparatorChar)) continue;
                string target = Path.Combine(Root, file.Substring(markupFolder.Length).TrimStart(Path.DirectorySeparatorChar));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
            string bin = Path.Combine(Root, "bin");
            Directory.CreateDirectory(bin);
            foreach (var file in Directory.GetFiles(here))
                if (file.EndsWith(".dll") || file.EndsWith(".exe") || file.EndsWith("WebHost.exe.config")) File.Copy(file, Path.Combine(bin, Path.GetFileName(file)), true);

            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://localhost:" + port + "/";
            server = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(bin, "WebHost.exe") + "\" --port " + port + " --root \"" + Root + "\"")
            // Mono's file watchers poll (MONO_MANAGED_WATCHER) instead of taking one of the user's 128 inotify
            // instances each: a site takes dozens, and test classes run their sites side by side.
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, Environment = { ["MONO_MANAGED_WATCHER"] = "1" } });
            server.StandardOutput.ReadLine();
            server.ErrorDataReceived += (s, e) => { if (e.Data != null) Console.Error.WriteLine(e.Data); };
            server.BeginErrorReadLine();
        }

        // Requests a page (GET, or POST of a form body) with the site's cookies, and returns the reply's text.
        public string Get(string path, string form = null, string contentType = "application/x-www-form-urlencoded")
        {
            var request = (HttpWebRequest)WebRequest.Create(Url + path.TrimStart('/'));
            request.CookieContainer = Cookies;
            request.Timeout = 120000;
            request.UserAgent = "Mozilla/5.0 (X11; Linux x86_64; rv:115.0) Gecko/20100101 Firefox/115.0"; // as a browser sends
            if (form != null)
            {
                request.Method = "POST";
                request.ContentType = contentType;
                using (var w = new StreamWriter(request.GetRequestStream())) w.Write(form);
            }
            try
            {
                using (var response = request.GetResponse())
                using (var r = new StreamReader(response.GetResponseStream())) return r.ReadToEnd();
            }
            catch (WebException e) when (e.Response != null)
            {
                using (var r = new StreamReader(e.Response.GetResponseStream())) return r.ReadToEnd();
            }
        }

        public void Dispose()
        {
            try { server.Kill(); server.WaitForExit(5000); } catch { }
            try { Directory.Delete(Root, true); } catch { }
        }
    }
}
