using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Histories;
using Act.UI;
using Seldalin.CallManager;
using Xunit;

// The plug-in keeps its state in statics (its settings, the host, the current toolbar), so its tests run one at a time.
public class CallManagerTests
{
    static readonly string Dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SeldalinCallManager.dll");

    // Ann and Bo of Acme have mobile numbers, Cy only an office phone; the three are the group Customers.
    static string Pad()
    {
        string dir = Path.Combine(Path.GetTempPath(), "t038-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "T.xml"), "<ActData><User name=\"Chris\" password=\"secret\" contact=\"c9\"/>" +
            "<HistoryType id=\"101\" name=\"Call Completed\"/><HistoryType id=\"105\" name=\"SMS Sent\"/>" +
            "<Table name=\"TBL_CONTACT\"><Field column=\"MOBILE\" name=\"Mobile Phone\" type=\"Phone\"/><Field column=\"JOBTITLE\" name=\"Title\" type=\"Character\"/></Table>" +
            "<Company id=\"a1\" NAME=\"Acme\"/>" +
            "<Contact id=\"c1\" FULLNAME=\"Ann Lee\" COMPANYNAME=\"Acme\" BUSINESS_PHONE=\"5550100123\" MOBILE=\"5550100199\" company=\"a1\"/>" +
            "<Contact id=\"c2\" FULLNAME=\"Bo Diaz\" COMPANYNAME=\"Acme\" MOBILE=\"5550100177\" company=\"a1\"/>" +
            "<Contact id=\"c3\" FULLNAME=\"Cy Ng\" BUSINESS_PHONE=\"5550100155\"/><Contact id=\"c9\" FULLNAME=\"Chris Admin\"/>" +
            "<Group NAME=\"Customers\" contacts=\"c1 c2 c3\"/></ActData>");
        File.WriteAllText(Path.Combine(dir, "T.pad"), "<ACTDatabase name=\"T\" host=\"localhost\" location=\"T.xml\"/>");
        return Path.Combine(dir, "T.pad");
    }

    // The plug-in's My.Settings: back to their defaults, then the values given (RingCentral at the listener).
    static void Settings(params object[] nameValues)
    {
        Type type = typeof(seldalinToolBar).Assembly.GetType("Seldalin.CallManager.My.MySettings");
        object settings = type.GetProperty("Default").GetValue(null);
        type.GetMethod("Reset").Invoke(settings, null);
        for (int i = 0; i < nameValues.Length; i += 2) type.GetProperty((string)nameValues[i]).SetValue(settings, nameValues[i + 1]);
    }

    // A listener standing in for RingCentral: it records each request with its body and answers from the routes given
    // (path prefix -> JSON), 404 otherwise.
    static Tests.Listener RingCentral(List<string> bodies, params string[] routes)
    {
        return new Tests.Listener(ctx =>
        {
            string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
            lock (bodies) bodies.Add(ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery + " " + body);
            for (int i = 0; i < routes.Length; i += 2)
                if (ctx.Request.Url.PathAndQuery.StartsWith(routes[i])) { Tests.Listener.Reply(ctx, routes[i + 1], "application/json"); return; }
            ctx.Response.StatusCode = 404;
        });
    }

    static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

    static void Click(Control c) => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });

    // Keeps the window's messages going until the condition holds (or the seconds are up).
    static bool Pump(Func<bool> done, int seconds)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!done() && DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
        return done();
    }

    // The host as the plug-in host example starts it: plug-in loaded, logged on, the contact detail view loaded.
    static ActApplication Host(string pad)
    {
        var app = new ActApplication();
        app.Show();
        app.LoadPlugins(Dll);
        app.LogOn(pad, "Chris", "secret");
        app.LoadView("Act.UI.IContactDetailView");
        Application.DoEvents();
        return app;
    }

    static History[] Histories(string pad)
    {
        var fw = new ActFramework();
        fw.LogOn(pad, "Chris", "secret");
        return fw.Histories.GetHistories().Cast<History>().ToArray();
    }

    // Runs the action on the plug-in's dialog each time the window's messages go round, until it returns true; after
    // 30 seconds the dialog is closed.
    static Timer OnDialog(string typeName, Func<Form, bool> act)
    {
        var timer = new Timer { Interval = 50 };
        DateTime end = DateTime.Now.AddSeconds(30);
        timer.Tick += (s, e) =>
        {
            Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == typeName && x.Visible);
            if (f != null && DateTime.Now > end) f.Close();
            else if (f != null && act(f)) timer.Stop();
        };
        timer.Start();
        return timer;
    }

    // RingCentral's live-event socket: it accepts the plug-in's connection, reads its subscription and sends the
    // event frames given (a local WebSocket endpoint: Mono's HttpListener has none).
    sealed class EventSocket : IDisposable
    {
        readonly System.Net.Sockets.TcpListener tcp = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        public readonly string Url;

        public EventSocket(params string[] frames)
        {
            tcp.Start();
            Url = "ws://localhost:" + ((IPEndPoint)tcp.LocalEndpoint).Port + "/ws";
            new System.Threading.Thread(() =>
            {
                try
                {
                    var stream = tcp.AcceptTcpClient().GetStream();
                    string request = "";
                    while (!request.EndsWith("\r\n\r\n")) request += (char)stream.ReadByte();
                    string key = request.Split('\n').First(l => l.StartsWith("Sec-WebSocket-Key:")).Substring(18).Trim();
                    string accept = Convert.ToBase64String(System.Security.Cryptography.SHA1.Create().ComputeHash(System.Text.Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
                    Write(stream, System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n"));
                    stream.ReadByte();
                    int length = stream.ReadByte() & 127;
                    if (length == 126) length = stream.ReadByte() << 8 | stream.ReadByte();
                    for (int i = 0; i < 4 + length; i++) stream.ReadByte();
                    foreach (string frame in frames)
                    {
                        byte[] text = System.Text.Encoding.UTF8.GetBytes(frame);
                        Write(stream, new byte[] { 0x81, 126, (byte)(text.Length >> 8), (byte)text.Length });
                        Write(stream, text);
                    }
                    stream.ReadByte();
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        static void Write(System.IO.Stream stream, byte[] bytes) => stream.Write(bytes, 0, bytes.Length);

        public void Dispose() => tcp.Stop();
    }

    static string CallEvent(string status) =>
        "[{\"type\":\"ServerNotification\"},{\"event\":\"/restapi/v1.0/account/~/extension/e1/telephony/sessions\",\"body\":{\"sessionId\":\"S1\",\"telephonySessionId\":\"T1\"," +
        "\"parties\":[{\"id\":\"p1\",\"direction\":\"Outbound\",\"extensionId\":\"e1\",\"status\":{\"code\":\"" + status + "\"}," +
        "\"from\":{\"phoneNumber\":\"+15550100000\",\"extensionId\":\"e1\"},\"to\":{\"phoneNumber\":\"+15550100199\"}}]}}]";

    // Signed out: the toolbar shows the record's numbers and the settings, the call glyph sits beside each phone field
    // with a number, the text glyph beside the mobile field is hidden, and the texting menu entry is disabled.
    [Fact]
    public void ToolbarAndFieldGlyphsInTheContactView()
    {
        Settings();
        string output = Tests.Run.Main("PluginHost", Dll, Pad(), "Chris", "secret", "Act.UI.IContactDetailView");
        Assert.Contains("loaded Seldalin.CallManager.seldalinToolBar", output);
        Assert.Contains("strip item: Seldalin ToolBar > Call Ann Lee > Mobile - 5550100199", output);
        Assert.Contains("strip item: Seldalin ToolBar > Company Contacts > Ann Lee", output);
        Assert.Contains("strip item: Seldalin ToolBar > Dial a number... (hidden)", output);
        Assert.Contains("strip item: Seldalin ToolBar > Call Settings", output);
        Assert.Contains("control: Mobile Phone_RingCentral (callButton) on PanelDetail", output);
        Assert.Contains("control: Phone_RingCentral (callButton) on PanelDetail", output);
        Assert.Contains("control: Mobile Phone_RingCentralText (textButton) on PanelDetail", output);
        Assert.Matches("Mobile Phone_RingCentralText .* \\(hidden\\)", output);
        Assert.Contains("Send Text Message... \"Send Text Message...\" [act-ui://com.act/application/menu/tools/seldalin-text-message] (disabled)", output);
    }

    // Signed in with a desk phone as the device: the call glyph beside the mobile field has RingCentral call out from
    // that device to the number, internationalised.
    [Fact]
    public void CallGlyphCallsOutFromTheDevice()
    {
        var bodies = new List<string>();
        using (var rc = RingCentral(bodies, "/restapi/v1.0/account/~/telephony/call-out", "{\"session\":{\"id\":\"s1\"}}"))
        {
            Settings("ringCentralUrl", rc.Url.TrimEnd('/'), "AccessToken", "token1", "defaultDevice", "Desk Phone", "deviceID", "dev1");
            string output = Tests.Run.Main("PluginHost", Dll, Pad(), "Chris", "secret", "Act.UI.IContactDetailView", "Mobile Phone_RingCentral");
            Assert.DoesNotContain("error in", output);
            string call = bodies.Single(b => b.StartsWith("POST /restapi/v1.0/account/~/telephony/call-out"));
            Assert.Contains("\"deviceId\": \"dev1\"", call);
            Assert.Contains("\"phoneNumber\": \"+15550100199\"", call);
        }
    }

    // The text glyph beside the mobile field opens the text card for that number; Send has RingCentral send the text
    // from the user's number, and the sent text becomes an "SMS Sent" history on the contact.
    [Fact]
    public void TextGlyphSendsTheTextAndRecordsItOnTheContact()
    {
        var bodies = new List<string>();
        string pad = Pad();
        using (var rc = RingCentral(bodies, "/restapi/v1.0/account/~/extension/~/sms", "{\"uri\":\"http://rc/sms/1\",\"messageStatus\":\"Queued\"}"))
        {
            Settings("ringCentralUrl", rc.Url.TrimEnd('/'), "AccessToken", "token1", "myNumber", "15550100000");
            ActApplication app = Host(pad);
            bool sent = false;
            Timer dialog = OnDialog("textMessageWindow", card =>
            {
                if (Field<Panel>(card, "donePanel").Visible) { sent = true; card.Close(); return true; }
                if (Field<RichTextBox>(card, "messageBox").Text == "")
                {
                    Field<RichTextBox>(card, "messageBox").Text = "See you at 3";
                    Field<Button>(card, "sendButton").PerformClick();
                }
                return false;
            });
            Control glyph = app.Controls.Find("Mobile Phone_RingCentralText", true).Single();
            Click(glyph.Controls[0]);
            dialog.Dispose();
            app.Dispose();
            Assert.True(sent);
        }
        string sms = bodies.Single(b => b.StartsWith("POST /restapi/v1.0/account/~/extension/~/sms"));
        Assert.Contains("\"from\" : { \"phoneNumber\" : \"15550100000\" }", sms);
        Assert.Contains("\"to\" : [ { \"phoneNumber\" : \"+15550100199\" } ]", sms);
        History history = Histories(pad).Single();
        Assert.Equal("SMS Sent", history.HistoryType.Name);
        Assert.Equal("To: (555) 010-0199", history.Regarding);
        Assert.Equal("See you at 3", history.Details);
        Assert.Equal(new[] { "Ann Lee" }, history.ContactList.Cast<Act.Framework.Contacts.Contact>().Select(c => c.FullName));
    }

    // The texting entry of the Tools menu opens the mass-text card; sent to the group Customers, the message goes to
    // each member with a mobile number (Cy has none), from the sender number as it is stored, plus sign included.
    [Fact]
    public void MassTextGoesToTheGroupsMobiles()
    {
        var bodies = new List<string>();
        using (var rc = RingCentral(bodies, "/restapi/v1.0/account/~/extension/~/sms", "{\"uri\":\"http://rc/sms/1\",\"messageStatus\":\"Queued\"}"))
        {
            Settings("ringCentralUrl", rc.Url.TrimEnd('/'), "AccessToken", "token1", "myNumber", "+15550100000");
            ActApplication app = Host(Pad());
            Form card = SendToCustomers(app, "Open day on Friday");
            Assert.True(Pump(() => Field<Panel>(card, "donePanel").Visible, 30));
            card.Close();
            app.Dispose();
        }
        string[] sms = bodies.Where(b => b.StartsWith("POST /restapi/v1.0/account/~/extension/~/sms")).ToArray();
        Assert.Equal(2, sms.Length);
        Assert.Contains(sms, b => b.Contains("+15550100199") && b.Contains("Open day on Friday"));
        Assert.Contains(sms, b => b.Contains("+15550100177"));
        Assert.All(sms, b => Assert.Contains("\"from\" : { \"phoneNumber\" : \"+15550100000\" }", b));
    }

    // Opens the mass-text card from the Tools menu and sends the message to the group Customers.
    static Form SendToCustomers(ActApplication app, string message)
    {
        app.Explorer.CommandBarCollection["Connected Menus"].ControlCollection["act-ui://com.act/application/menu/tools/seldalin-text-message"].PerformClick();
        Form card = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "massTextWindow");
        Field<RadioButton>(card, "groupsRadio").Checked = true;
        Field<ListBox>(card, "groupsList").SelectedItem = "Customers";
        Field<RichTextBox>(card, "messageBox").Text = message;
        Field<Button>(card, "sendButton").PerformClick();
        return card;
    }

    // Closing the mass-text card while it sends ends the send: the text in flight goes, no further one.
    [Fact]
    public void ClosingTheMassTextCardStopsTheSend()
    {
        int sent = 0;
        using (var rc = new Tests.Listener(ctx =>
        {
            if (!ctx.Request.Url.PathAndQuery.StartsWith("/restapi/v1.0/account/~/extension/~/sms")) { ctx.Response.StatusCode = 404; return; }
            System.Threading.Interlocked.Increment(ref sent);
            System.Threading.Thread.Sleep(1000);
            Tests.Listener.Reply(ctx, "{\"uri\":\"http://rc/sms/1\",\"messageStatus\":\"Queued\"}", "application/json");
        }))
        {
            Settings("ringCentralUrl", rc.Url.TrimEnd('/'), "AccessToken", "token1", "myNumber", "15550100000");
            ActApplication app = Host(Pad());
            Form card = SendToCustomers(app, "Open day on Friday");
            Assert.True(Pump(() => sent == 1, 30));
            Click(Field<Control>(card, "closeBtn"));
            Pump(() => false, 4);
            app.Dispose();
        }
        Assert.Equal(1, sent);
    }

    // Call Settings opens the settings dialog; OK saves what was chosen in it.
    [Fact]
    public void SettingsDialogSavesTheChoices()
    {
        using (var rc = RingCentral(new List<string>()))
        {
            Settings("ringCentralUrl", rc.Url.TrimEnd('/'), "AccessToken", "token1", "showCallWidget", true, "textHistory", true);
            ActApplication app = Host(Pad());
            Timer dialog = OnDialog("settingsForm", form =>
            {
                if (!Field<bool>(form, "settingsLoaded")) return false;
                Field<CheckBox>(form, "_showCallWidgetCheckBox").Checked = false;
                Field<CheckBox>(form, "_textHistoryCheckBox").Checked = false;
                Field<Button>(form, "_okButton").PerformClick();
                return true;
            });
            app.Controls.Find("Seldalin ToolBar", true).Cast<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == "Call Settings").PerformClick();
            dialog.Dispose();
            app.Dispose();
        }
        Type type = typeof(seldalinToolBar).Assembly.GetType("Seldalin.CallManager.My.MySettings");
        object settings = type.GetProperty("Default").GetValue(null);
        type.GetMethod("Reload").Invoke(settings, null);
        Assert.False((bool)type.GetProperty("showCallWidget").GetValue(settings));
        Assert.False((bool)type.GetProperty("textHistory").GetValue(settings));
    }

    // New Contact in the contact view: OK has the host duplicate Ann (of Acme) and writes the typed name, title, mobile
    // and international phone (its "+" kept) onto the contact it then shows; the view saves them when the user moves
    // off it, and can be shown again.
    [Fact]
    public void NewContactKeepsTheTypedFields()
    {
        Settings();
        string pad = Pad();
        ActApplication app = Host(pad);
        app.Controls.Find("Seldalin ToolBar", true).Cast<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == "New Contact").PerformClick();
        Form form = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "companyMember");
        Field<TextBox>(form, "_nameTextBox").Text = "Dee Park";
        Field<ComboBox>(form, "_titleComboBox").Text = "Buyer";
        Field<TextBox>(form, "_mobileTextBox").Text = "5550100188";
        Field<TextBox>(form, "_phoneTextBox").Text = "+353 1 234 567";
        Click(Field<Control>(form, "_okButton"));
        app.LoadView("Act.UI.ICompanyDetailView");
        var fw = new ActFramework();
        fw.LogOn(pad, "Chris", "secret");
        var dee = fw.Contacts.GetContacts().Cast<Act.Framework.Contacts.Contact>().Single(c => c.FullName == "Dee Park");
        Assert.Equal("Buyer", fw.Contacts.GetMutableEntityFieldDescriptor("JOBTITLE").GetValue(dee));
        Assert.Equal("5550100188", fw.Contacts.GetMutableEntityFieldDescriptor("MOBILE").GetValue(dee));
        Assert.Equal("+3531234567", fw.Contacts.GetMutableEntityFieldDescriptor("BUSINESS_PHONE").GetValue(dee));
        Assert.Equal("Acme", dee.Company);
        app.LoadView("Act.UI.IContactDetailView");
        app.Dispose();
    }

    // Signed in, with automatic history and ACE notes: when RingCentral reports the answered call to Ann's mobile as
    // ended, its call-log record becomes a "Call Completed" history on Ann and Acme, and its details become the notes
    // built from the call's RingSense insights.
    [Fact]
    public void EndedCallBecomesAHistoryWithItsNotes()
    {
        string pad = Pad();
        var bodies = new List<string>();
        using (var events = new EventSocket(CallEvent("Answered"), CallEvent("Disconnected")))
        using (var rc = RingCentral(bodies,
            "/restapi/oauth/wstoken", "{\"ws_access_token\":\"w1\",\"uri\":\"" + events.Url + "\"}",
            "/restapi/v1.0/account/~/extension/~/call-log?sessionId=S1", "{\"records\":[{\"telephonySessionId\":\"T1\",\"direction\":\"Outbound\",\"result\":\"Call connected\"," +
                "\"startTime\":\"2024-05-01T10:00:00Z\",\"duration\":65,\"recording\":{\"id\":\"r1\",\"contentUri\":\"http://rc/r1\"}," +
                "\"legs\":[{\"result\":\"Call connected\",\"direction\":\"Outbound\",\"duration\":65,\"startTime\":\"2024-05-01T10:00:00Z\",\"to\":{\"phoneNumber\":\"+15550100199\"}}]}]}",
            "/restapi/v1.0/account/~/extension/~", "{\"id\":\"e1\"}",
            "/ai/ringsense/v1/public/accounts/~/domains/pbx/sessions/T1/insights", "{\"records\":[{\"insights\":{\"CallNotes\":[{\"value\":" +
                "\"Ann ordered 40 chairs.\\nRecap\\n- Delivery in May\\nTasks\\n- Chris sends the invoice\"}]}}]}"))
        {
            Settings("ringCentralUrl", rc.Url.TrimEnd('/'), "AccessToken", "token1", "automaticHistory", true, "showCallWidget", false, "goToCaller", false, "aiSummarySource", "ACE");
            ActApplication app = Host(pad);
            Assert.True(Pump(() => Histories(pad).Any(h => h.Details.StartsWith("{\\rtf1")), 60));
            app.Dispose();
        }
        History history = Histories(pad).Single();
        Assert.Equal("Call Completed", history.HistoryType.Name);
        Assert.Equal("Call to Ann Lee", history.Regarding);
        Assert.Equal(new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Utc).ToLocalTime(), history.StartTime);
        Assert.Equal(65, (history.EndTime - history.StartTime).TotalSeconds);
        Assert.Equal(new[] { "Ann Lee" }, history.ContactList.Cast<Act.Framework.Contacts.Contact>().Select(c => c.FullName));
        Assert.Equal(new[] { "Acme" }, history.CompanyList.Cast<Act.Framework.Companies.Company>().Select(c => c.Name));
        Assert.Contains("AI Notes", history.Details);
        Assert.Contains("\\b Ann ordered 40 chairs. \\b0", history.Details);
        Assert.Contains("\\bullet  Delivery in May", history.Details);
        Assert.Contains("\\bullet  Chris sends the invoice", history.Details);
    }

    // On an answered call the call card's START REC asks RingCentral to record; when RingCentral refuses, the card goes
    // back to not recording.
    [Fact]
    public void RefusedRecordingLeavesTheCallCardNotRecording()
    {
        using (var events = new EventSocket(CallEvent("Proceeding"), CallEvent("Answered")))
        using (var rc = new Tests.Listener(ctx =>
        {
            string path = ctx.Request.Url.AbsolutePath;
            if (path == "/restapi/oauth/wstoken") Tests.Listener.Reply(ctx, "{\"ws_access_token\":\"w1\",\"uri\":\"" + events.Url + "\"}", "application/json");
            else if (path == "/restapi/v1.0/account/~/extension/~") Tests.Listener.Reply(ctx, "{\"id\":\"e1\"}", "application/json");
            else if (path == "/restapi/v1.0/account/~/telephony/sessions/T1") Tests.Listener.Reply(ctx, "{\"parties\":[{\"id\":\"p1\",\"direction\":\"Outbound\"}]}", "application/json");
            else ctx.Response.StatusCode = path.EndsWith("/recordings") ? 403 : 404;
        }))
        {
            // An earlier test's live socket is still open: close it as signing out does, so this log-on connects anew.
            typeof(seldalinToolBar).Assembly.GetType("Seldalin.CallManager.WebSocketClient").GetMethod("CloseWebSocket").Invoke(null, null);
            Settings("ringCentralUrl", rc.Url.TrimEnd('/'), "AccessToken", "token1", "showCallWidget", true, "goToCaller", false);
            ActApplication app = Host(Pad());
            Form card = null;
            Assert.True(Pump(() => (card = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is CallWidgetForm)) != null && Field<bool>(card, "isAnswered"), 20));
            Click(Field<Control>(card, "startRecBtn"));
            bool stopped = Pump(() => { lock (rc.Requests) return rc.Requests.Any(r => r.EndsWith("/recordings")) && !Field<bool>(card, "isRecordingState"); }, 10);
            app.Dispose();
            Assert.True(stopped);
        }
    }

    // Manual history at the start of a call opens the call-history window with its notes panel. On Mono the panel's
    // editor (WPF in an ElementHost) cannot load: the window does not open, no history is made, the error is logged.
    [Fact]
    public void ManualHistoryWindowCannotOpenOnMono()
    {
        string pad = Pad();
        var bodies = new List<string>();
        using (var rc = RingCentral(bodies, "/restapi/v1.0/account/~/telephony/call-out", "{}"))
        {
            Settings("ringCentralUrl", rc.Url.TrimEnd('/'), "AccessToken", "token1", "defaultDevice", "Desk Phone", "deviceID", "dev1",
                "manualHistory", true, "automaticHistory", false, "callHistoryDirection", "outbound", "callHistoryTiming", "start");
            string logPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Seldalin", "CallManager-errors.log");
            long logged = File.Exists(logPath) ? new FileInfo(logPath).Length : 0;
            string output = Tests.Run.Main("PluginHost", Dll, pad, "Chris", "secret", "Act.UI.IContactDetailView", "Mobile Phone_RingCentral");
            Assert.DoesNotContain("error in", output);
            Assert.Contains(bodies, b => b.StartsWith("POST /restapi/v1.0/account/~/telephony/call-out"));
            Assert.Empty(Histories(pad));
            using (var log = new StreamReader(new FileStream(logPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                log.BaseStream.Position = logged;
                string text = log.ReadToEnd();
                Assert.Contains("Could not open the call history window", text);
                Assert.Contains("PresentationFramework", text);
            }
        }
    }
}
