using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Site = Tests.Site;
using Run = DocumentFormat.OpenXml.Wordprocessing.Run;

// The pages' site staged in the web host with a database of its own: Chris (My Record: Chris Admin) and the group
// Customers (Ann Lee, Bob Stone, Cy Noe without an e-mail address); its workgroup folder holds the supplemental files.
public class MailMergeSite : IDisposable
{
    public readonly string Workgroup;
    internal readonly Site Site;
    readonly string markup;

    public MailMergeSite() : this(null) { }

    protected MailMergeSite(Action<string> change)
    {
        string name = "MM" + Guid.NewGuid().ToString("N").Substring(0, 8);
        markup = Path.Combine(Path.GetTempPath(), "ammsite-" + name);
        string source = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../039_ActMailmergeWebControls/src"));
        foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".cs")))
        {
            string target = Path.Combine(markup, file.Substring(source.Length + 1));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
        Directory.CreateDirectory(Path.Combine(markup, "App_Data"));
        File.WriteAllText(Path.Combine(markup, "App_Data", "MailMerge.pad"), "<ACTDatabase name=\"" + name + "\" host=\"localhost\" location=\"MailMerge.xml\"/>");
        File.WriteAllText(Path.Combine(markup, "App_Data", "MailMerge.xml"), "<ActData><User name=\"Chris\" password=\"secret\" contact=\"c1\"/>" +
            "<Contact id=\"c1\" FULLNAME=\"Chris Admin\" BUSINESS_EMAIL=\"chris@example.com\"/><Contact id=\"c2\" FULLNAME=\"Ann Lee\" BUSINESS_EMAIL=\"ann@example.com\"/>" +
            "<Contact id=\"c3\" FULLNAME=\"Bob Stone\" BUSINESS_EMAIL=\"bob@example.com\"/><Contact id=\"c4\" FULLNAME=\"Cy Noe\"/><Group NAME=\"Customers\" contacts=\"c2 c3 c4\"/></ActData>");
        change?.Invoke(markup);
        Workgroup = Path.Combine(Path.GetTempPath(), "ActHost", name + "-workgroup");
        Site = new Site(markup);
    }

    // A Word template: "Dear " MERGEFIELD FULLNAME (a simple field), ", " MERGEFIELD Contact.BUSINESS_EMAIL (a complex field, as Word writes it).
    public void Template(string folder, string name)
    {
        string file = Path.Combine(Workgroup, folder, name);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        using (var document = WordprocessingDocument.Create(file, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            document.AddMainDocumentPart().Document = new Document(new Body(new Paragraph(new Run(new Text("Dear ") { Space = DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve }),
                new SimpleField(new Run(new Text("«FULLNAME»"))) { Instruction = " MERGEFIELD FULLNAME " }, new Run(new Text(", ") { Space = DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve }),
                new Run(new FieldChar { FieldCharType = FieldCharValues.Begin }), new Run(new FieldCode(" MERGEFIELD Contact.BUSINESS_EMAIL ")),
                new Run(new FieldChar { FieldCharType = FieldCharValues.Separate }), new Run(new Text("«BUSINESS_EMAIL»")), new Run(new FieldChar { FieldCharType = FieldCharValues.End }))));
    }

    public static string Text(byte[] docx)
    {
        using (var document = WordprocessingDocument.Open(new MemoryStream(docx), false))
            return string.Join("|", document.MainDocumentPart.Document.Body.Elements<Paragraph>().Select(p => string.Concat(p.Descendants<Text>().Select(t => t.Text))));
    }

    public void Dispose()
    {
        Site.Dispose();
        foreach (string folder in new[] { markup, Workgroup }) try { Directory.Delete(folder, true); } catch (IOException) { }
    }
}

// A page's form as the browser posts it: its hidden fields, and the fields a test sets by control id.
public class Form : Dictionary<string, string>
{
    readonly string page;

    public Form(Form form) : base(form) { page = form.page; }

    public Form(string page)
    {
        this.page = page;
        foreach (Match m in Regex.Matches(page, "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            this[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
    }

    public string Name(string id) => Regex.Match(page, "name=\"((?:[^\"]*\\$)?" + id + ")\"").Groups[1].Value;

    public Form Set(string id, string value)
    {
        this[id.StartsWith("__") ? id : Name(id)] = value;
        return this;
    }

    public string Body => string.Join("&", this.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value)));
}

// A local SMTP server in tests: it accepts every message and keeps its text.
public sealed class Smtp : IDisposable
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
