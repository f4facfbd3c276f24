// Stand-in for the ASP.NET web server (xsp4): the part that lives in the site's application domain and runs each request.
using System;
using System.Web;

namespace WebHost
{
    [Serializable]
    public class Reply
    {
        public int Status;
        public string[] Headers;
        public byte[] Body;
    }

    public class Host : MarshalByRefObject
    {
        public Reply Process(string verb, string path, string query, string[] headers, byte[] body, string remoteAddress, int remotePort, int localPort)
        {
            var wr = new WorkerRequest(verb, path, query, headers, body, remoteAddress, remotePort, localPort);
            HttpRuntime.ProcessRequest(wr);
            wr.Done.WaitOne();
            return wr.Result();
        }

        public override object InitializeLifetimeService() { return null; }
    }
}
