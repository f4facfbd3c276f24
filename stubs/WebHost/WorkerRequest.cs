// Stand-in for the ASP.NET web server (xsp4): one HTTP request as System.Web sees it, and the reply it collects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace WebHost
{
    class WorkerRequest : HttpWorkerRequest
    {
        readonly string verb, path, query, remoteAddress;
        readonly string[] headers;
        readonly byte[] body;
        readonly int remotePort, localPort;
        int status = 200;
        string statusText = "OK";
        readonly List<string> replyHeaders = new List<string>();
        readonly MemoryStream replyBody = new MemoryStream();
        public readonly ManualResetEvent Done = new ManualResetEvent(false);

        public WorkerRequest(string verb, string path, string query, string[] headers, byte[] body, string remoteAddress, int remotePort, int localPort)
        {
            this.verb = verb; this.path = path; this.query = query; this.headers = headers; this.body = body;
            this.remoteAddress = remoteAddress; this.remotePort = remotePort; this.localPort = localPort;
        }

        public Reply Result()
        {
            return new Reply { Status = status, Headers = replyHeaders.ToArray(), Body = replyBody.ToArray() };
        }

        string Header(string name)
        {
            for (int i = 0; i + 1 < headers.Length; i += 2)
                if (string.Equals(headers[i], name, StringComparison.OrdinalIgnoreCase)) return headers[i + 1];
            return null;
        }

        // The page's path and the path info after it (Service.asmx/Method).
        string FilePath
        {
            get
            {
                int dot = path.LastIndexOf('.');
                if (dot < 0) return path;
                int slash = path.IndexOf('/', dot);
                return slash < 0 ? path : path.Substring(0, slash);
            }
        }

        public override string GetUriPath() { return path; }
        public override string GetQueryString() { return query; }
        public override byte[] GetQueryStringRawBytes() { return Encoding.UTF8.GetBytes(query); }
        public override string GetRawUrl() { return string.IsNullOrEmpty(query) ? path : path + "?" + query; }
        public override string GetHttpVerbName() { return verb; }
        public override string GetHttpVersion() { return "HTTP/1.1"; }
        public override string GetRemoteAddress() { return remoteAddress; }
        public override int GetRemotePort() { return remotePort; }
        public override string GetLocalAddress() { return "127.0.0.1"; }
        public override int GetLocalPort() { return localPort; }
        public override string GetServerName() { return "localhost"; }
        public override string GetFilePath() { return FilePath; }
        public override string GetPathInfo() { return path.Substring(FilePath.Length); }
        public override string GetFilePathTranslated() { return MapPath(FilePath); }
        public override string GetAppPath() { return HttpRuntime.AppDomainAppVirtualPath; }
        public override string GetAppPathTranslated() { return HttpRuntime.AppDomainAppPath; }
        public override string MapPath(string virtualPath)
        {
            string rel = virtualPath.TrimStart('/').Replace('/', Path.DirectorySeparatorChar);
            return Path.Combine(HttpRuntime.AppDomainAppPath, rel);
        }
        public override string GetProtocol() { return "http"; }
        public override bool IsSecure() { return false; }

        public override string GetKnownRequestHeader(int index) { return Header(GetKnownRequestHeaderName(index)); }
        public override string GetUnknownRequestHeader(string name) { return Header(name); }
        public override string[][] GetUnknownRequestHeaders()
        {
            var list = new List<string[]>();
            for (int i = 0; i + 1 < headers.Length; i += 2)
                if (GetKnownRequestHeaderIndex(headers[i]) < 0) list.Add(new[] { headers[i], headers[i + 1] });
            return list.ToArray();
        }
        public override string GetServerVariable(string name)
        {
            switch (name)
            {
                case "HTTPS": return "off";
                case "SERVER_SOFTWARE": return "WebHost";
                default: return null;
            }
        }

        public override byte[] GetPreloadedEntityBody() { return body; }
        public override int GetPreloadedEntityBodyLength() { return body.Length; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int GetTotalEntityBodyLength() { return body.Length; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }
        public override int ReadEntityBody(byte[] buffer, int offset, int size) { return 0; }

        public override void SendStatus(int statusCode, string statusDescription) { status = statusCode; statusText = statusDescription; }
        public override void SendKnownResponseHeader(int index, string value) { replyHeaders.Add(GetKnownResponseHeaderName(index)); replyHeaders.Add(value); }
        public override void SendUnknownResponseHeader(string name, string value) { replyHeaders.Add(name); replyHeaders.Add(value); }
        public override void SendResponseFromMemory(byte[] data, int length) { replyBody.Write(data, 0, length); }
        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var f = File.OpenRead(filename))
            {
                f.Seek(offset, SeekOrigin.Begin);
                var buffer = new byte[length < 0 ? f.Length - offset : length];
                int n = f.Read(buffer, 0, buffer.Length);
                replyBody.Write(buffer, 0, n);
            }
        }
        public override void SendResponseFromFile(IntPtr handle, long offset, long length) { throw new NotSupportedException(); }
        public override void FlushResponse(bool finalFlush) { }
        public override void EndOfRequest() { Done.Set(); }
        public override void CloseConnection() { }
        public override bool IsClientConnected() { return true; }
    }
}
