using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Histories;
using IxviVex;
using Tests;
using Xunit;

public class IxviVexTests
{
    static IxviVexTests()
    {
        string folder = Path.Combine(Path.GetTempPath(), "ixvivex-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "Sales.pad"), "<ACTDatabase name=\"Sales\" host=\"crmhost\" location=\"Sales.xml\"/>");
        File.WriteAllText(Path.Combine(folder, "Sales.xml"), "<ActData><User name=\"Chris\" password=\"secret\" role=\"Administrator\" contact=\"c1\"/>" +
            "<HistoryType id=\"100\" name=\"Phone Call\"/><HistoryType id=\"101\" name=\"Visit\"/><ActivityType id=\"1\" name=\"Call\"/>" +
            "<Contact id=\"c1\" FULLNAME=\"Chris Admin\"/><Contact id=\"c2\" FULLNAME=\"Ann Lee\" BUSINESS_EMAIL=\"ann@example.org\"/></ActData>");
        Environment.SetEnvironmentVariable("ACTHOST_PADS", folder);
    }

    [Fact]
    public void LogsOnAndKeepsRecordsThroughTheHelpers()
    {
        var library = new ActLibrary("Sales", "crmhost", "Chris", "secret");
        Contact ann = library.Contacts.GetContact(library.Contacts.GetContactFieldDescriptor("Contact"), "Ann Lee");
        library.Contacts.setField(ann, "E-mail", "ann.lee@example.org");
        ann.Update();
        Assert.Equal("ann.lee@example.org", library.Contacts.getField_String(library.Contacts.GetContactBy_Id(ann.ID), "E-mail"));

        ContactList annOnly = library.actfwk.Contacts.GetContactAsContactList(ann);
        library.Histories.NewHistory(library.actfwk.Histories.GetHistoryType("Phone Call"), DateTime.Now, 15, "Called Ann", _Contacts: annOnly);
        library.Histories.NewHistory(library.actfwk.Histories.GetHistoryType("Visit"), DateTime.Now, 60, "Visited Ann", _Contacts: annOnly);
        HistoryList calls = library.Histories.GetContactHistories(ann, new List<HistoryType> { library.actfwk.Histories.GetHistoryType("Phone Call") });
        Assert.Equal(new[] { "Called Ann" }, calls.Cast<History>().Select(h => h.Regarding));

        Assert.Throws<InvalidLogonException>(() => new ActLibrary("Sales", "crmhost", "Chris", "wrong"));
        // A failed log-on leaves the shared instance on the last library that was built.
        Assert.Same(library, ActLibrary.instance);
    }

    [Fact]
    public void ClearsTheOpenActivitiesOfOneSeries()
    {
        var library = new ActLibrary("Sales", "crmhost", "Chris", "secret");
        Contact ann = library.Contacts.GetContact(library.Contacts.GetContactFieldDescriptor("Contact"), "Ann Lee");
        ContactList annOnly = library.actfwk.Contacts.GetContactAsContactList(ann);
        foreach (string regarding in new[] { "S7 - Call back", "- Send brochure", "Lunch" })
            library.Activities.schedule_Activity(annOnly, library.actfwk.Activities.GetActivityType("Call"), DateTime.Now.AddDays(1), 30, regarding, "", library.actfwk.CurrentUser);

        library.Activities.clear_ActivitySeriesActivities(annOnly, "S7");
        Assert.Equal(new[] { "- Send brochure", "Lunch" }, library.actfwk.Activities.GetActivities().Cast<Act.Framework.Activities.Activity>().Select(a => a.Regarding).OrderBy(r => r));
    }

    [Fact]
    public void LogsToABareFileNameAndRemovesOldLogs()
    {
        string folder = Path.Combine(Path.GetTempPath(), "ixvivex-log-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        string old = Path.Combine(folder, "sms_20200101.log");
        File.WriteAllText(old, "old");
        string cwd = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(folder);
        try
        {
            Logging.StartLogging("sms.log");
            Logging.EndLogging(0);
        }
        finally { Directory.SetCurrentDirectory(cwd); }
        Assert.False(File.Exists(old));
    }

    [Fact]
    public void KeepsTheErrorsOfAnEarlierRunOnTheSameDay()
    {
        string folder = Path.Combine(Path.GetTempPath(), "ixvivex-log-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        string cwd = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(folder);
        try
        {
            foreach (string error in new[] { "first run failed", "second run failed" })
            {
                Logging.SetFilename("sms.log", true);
                Logging.StartLogging();
                Logging.WriteError(error);
                Logging.EndLogging();
            }
        }
        finally { Directory.SetCurrentDirectory(cwd); }
        string errors = File.ReadAllText(Directory.GetFiles(folder, "*_ERROR.txt").Single());
        Assert.Contains("first run failed", errors);
        Assert.Contains("second run failed", errors);
    }

    [Fact]
    public void ReadsADatabaseNullGuidAsEmpty()
    {
        var table = new System.Data.DataTable();
        table.Columns.Add("ID", typeof(Guid));
        Assert.Equal(Guid.Empty, new ActSQL().getGuid(table.Rows.Add(DBNull.Value), "ID"));
    }

    [Fact]
    public void FiltersActivitiesOfAnyOfTheGivenTypes()
    {
        Assert.Equal(" and (Name like 'Call%' or Name like 'Meeting%')", new ActSQL().formatActivityFilter(new[] { "Call%", "Meeting%" }));
    }

    [Fact]
    public void MergesFieldsOfTheRecordsIntoATemplate()
    {
        var library = new ActLibrary("Sales", "crmhost", "Chris", "secret", true);
        Contact ann = library.Contacts.GetContact(library.Contacts.GetContactFieldDescriptor("Contact"), "Ann Lee");
        var merge = new TextMerge(library);
        merge.UseSquareBrackets();
        merge.FieldSeparator = ':';
        // Contact fields, the sender's own record, a token of a record not given and an unknown prefix.
        Assert.Equal("Dear Ann Lee, from Chris Admin. ", merge.MergeText("Dear [c:Contact], from [m:Contact].[o:Opportunity Name] [x:Contact]", ann));
        // A suffix after '~' formats the value.
        Assert.Equal("ANN LEE", merge.MergeText("[c:Contact~u]", ann));
    }

    [Fact]
    public void FindsATemplateFileByItsExactName()
    {
        var library = new ActLibrary("Sales", "crmhost", "Chris", "secret");
        Directory.CreateDirectory(library.templatepath);
        File.WriteAllText(library.templatepath + "Quote.docx", "");
        Assert.Equal(library.templatepath + "Quote.docx", library.getTemplateFileName("Quote.docx", true));
    }

    // RestAPI is internal: it is called as a caller inside the library would, through its static methods.
    static HttpResponseMessage Rest(string method, params object[] args)
    {
        MethodInfo m = typeof(ActLibrary).Assembly.GetType("IxviVex.RestAPI").GetMethods()
            .First(x => x.Name == method && x.GetParameters().Length == args.Length);
        return ((Task<HttpResponseMessage>)m.Invoke(null, args)).Result;
    }

    [Fact]
    public void CallsAWebApiWithBasicOrBearerAuthentication()
    {
        var seen = new List<string>();
        using (var api = new Listener(ctx =>
        {
            string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
            lock (seen) seen.Add(ctx.Request.HttpMethod + " " + ctx.Request.Headers["Authorization"] + " " + body);
            ctx.Response.StatusCode = ctx.Request.Url.AbsolutePath == "/missing" ? 404 : 200;
            Listener.Reply(ctx, "{\"ok\":true}", "application/json");
        }))
        {
            HttpResponseMessage get = Rest("GetHttpResponseWithBasicAuth", api.Url + "contacts", "chris", "pw");
            Assert.Equal("{\"ok\":true}", get.Content.ReadAsStringAsync().Result);
            Rest("PostHttpResponseWithBearerToken", api.Url + "contacts", "T0K3N", "{\"name\":\"Ann\"}", "application/json", null, null);
            Assert.False(Rest("GetHttpResponse", api.Url + "missing").IsSuccessStatusCode);

            Assert.Equal("GET Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("chris:pw")) + " ", seen[0]);
            Assert.Equal("POST Bearer T0K3N {\"name\":\"Ann\"}", seen[1]);
        }
    }
}
