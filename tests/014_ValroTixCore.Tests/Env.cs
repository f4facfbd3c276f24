using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Act.Framework;

// A database of its own per test (Chris, whose My Record is Chris Admin), and the user's application data folder in
// the temp folder.
static class Env
{
    static Env() => Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "vtx-" + Guid.NewGuid().ToString("N")));

    public static ActFramework LogOn(string records = "")
    {
        string name = "VT" + Guid.NewGuid().ToString("N").Substring(0, 8), folder = Path.Combine(Path.GetTempPath(), name);
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "db.pad"), "<ACTDatabase name=\"" + name + "\" host=\"localhost\" location=\"db.xml\"/>");
        File.WriteAllText(Path.Combine(folder, "db.xml"), "<ActData><User name=\"Chris\" password=\"secret\" contact=\"c1\"/>" +
            "<Contact id=\"c1\" FULLNAME=\"Chris Admin\" BUSINESS_EMAIL=\"chris@example.com\"/>" + records + "</ActData>");
        var framework = new ActFramework();
        framework.LogOn(Path.Combine(folder, "db.pad"), "Chris", "secret");
        return framework;
    }
}

// A local SMTP server that keeps each message it is given.
sealed class Smtp : IDisposable
{
    readonly TcpListener tcp = new TcpListener(IPAddress.Loopback, 0);
    public readonly List<string> Messages = new List<string>();
    public int Port => ((IPEndPoint)tcp.LocalEndpoint).Port;

    public Smtp()
    {
        tcp.Start();
        new Thread(() => { try { while (true) Serve(tcp.AcceptTcpClient()); } catch (SocketException) { } }) { IsBackground = true }.Start();
    }

    void Serve(TcpClient client)
    {
        using (client)
        {
            var reader = new StreamReader(client.GetStream());
            var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
            writer.WriteLine("220 localhost");
            for (string line; (line = reader.ReadLine()) != null;)
            {
                string command = line.Length < 4 ? line : line.Substring(0, 4).ToUpperInvariant();
                if (command == "QUIT") { writer.WriteLine("221 bye"); return; }
                if (command != "DATA") { writer.WriteLine("250 OK"); continue; }
                writer.WriteLine("354 go ahead");
                var text = new StringBuilder();
                for (string data; (data = reader.ReadLine()) != ".";) text.AppendLine(data);
                lock (Messages) Messages.Add(text.ToString());
                writer.WriteLine("250 queued");
            }
        }
    }

    public void Dispose() => tcp.Stop();
}
