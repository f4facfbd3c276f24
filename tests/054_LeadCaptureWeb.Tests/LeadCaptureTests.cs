using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using LeadCaptureWeb.EngageContacts;
using Tests;
using Xunit;

// The e-marketing Contacts service, as its contract says, with the web forms and leads a test gives it.
[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true)]
public class ContactsService : Contacts
{
    public readonly Dictionary<Guid, WebformData> Forms = new Dictionary<Guid, WebformData>();
    public readonly Dictionary<Guid, ContactData[][]> Leads = new Dictionary<Guid, ContactData[][]>();
    public readonly List<string> Authorizations = new List<string>();
    public bool Refuse;

    void Authorize()
    {
        var http = (HttpRequestMessageProperty)OperationContext.Current.IncomingMessageProperties[HttpRequestMessageProperty.Name];
        Authorizations.Add(http.Headers[HttpRequestHeader.Authorization]);
        if (Refuse || http.Headers[HttpRequestHeader.Authorization] != "Bearer account-token")
            throw new FaultException<ContactsFault>(new ContactsFault { errorCode = "Unauthorized" }, "Unauthorized");
    }

    public CreateWebformResponse CreateWebform(CreateWebformRequest r)
    {
        Authorize();
        Guid id = Guid.NewGuid();
        Forms[id] = new WebformData { title = r.title, description = r.description, button = r.button, formType = r.formType, SourceId = r.sourceId };
        return new CreateWebformResponse { uri = "http://forms.example/" + id, embedableHtml = "<form>" + r.title + "</form>" };
    }
    public Guid[] GetWebformIdsForSourceId(GetWebformIdsForSourceIdRequest r) { Authorize(); return Forms.Where(f => f.Value.SourceId == r.SourceId).Select(f => f.Key).ToArray(); }
    public WebformData GetUserWebform(Guid id) { Authorize(); return Forms[id]; }
    public WebFormIdList GetUserWebformIdList() { Authorize(); var list = new WebFormIdList(); list.AddRange(Forms.Keys); return list; }
    public GetContactsByIdResponse GetContactsById(GetContactsByIdRequest r)
    {
        Authorize();
        ContactData[][] pages = Leads.ContainsKey(r.Id) ? Leads[r.Id] : new[] { new ContactData[0] };
        return new GetContactsByIdResponse { ContactData = pages[r.PageNumber - 1], CurrentPage = r.PageNumber, MaxPage = pages.Length };
    }

    public int StartUploadContacts(StartUploadContactsRequest r) => throw new NotSupportedException();
    public void UploadContacts(ContactUploadData d) => throw new NotSupportedException();
    public Guid CompleteUploadContacts(CompleteUpload r) => throw new NotSupportedException();
    public ContactLists GetContactLists() => throw new NotSupportedException();
    public CallLists GetCallLists() => throw new NotSupportedException();
    public CallListContactsData GetCallListData(CallListDataRequest r) => throw new NotSupportedException();
    public void AddContactActionHistory(AddContactActionHistoryRequest r) => throw new NotSupportedException();
    public ContactsData GetContactDetails(ContactDetailsRequest r) => throw new NotSupportedException();
    public void UpdateContactSourceId(Guid id, string s) => throw new NotSupportedException();
    public string Ping() => "pong";
    public GetContactDetailsForListResponse GetContactDetailsForList(GetContactDetailsForListRequest r) => throw new NotSupportedException();
    public void CreateCallList(CallListCreateRequest r) => throw new NotSupportedException();
    public void UpdateWebform(UpdateWebformRequest r) => throw new NotSupportedException();
    public void UpdateCallListWeight(UpdateCallListWeightRequest r) => throw new NotSupportedException();
    public GetCallListWeightResponse GetCallListWeight() => throw new NotSupportedException();
    public CallListConatactsDataByDateRange GetCallListDataByDateRange(CallListDataByDateRequest r) => throw new NotSupportedException();
}

public class LeadCaptureTests : IDisposable
{
    const string Group = "11111111-1111-1111-1111-111111111111";
    const string Other = "22222222-2222-2222-2222-222222222222";
    const string Data = "<ActData><User name=\"Chris\" password=\"secret\" role=\"Administrator\"/>" +
        "<Table name=\"TBL_CONTACT\"><Field column=\"BUSINESS_EMAIL\" name=\"E-mail Address\"/><Field column=\"REFERREDBY\" name=\"Referred By\"/></Table>" +
        "<Group id=\"" + Group + "\" NAME=\"Trade show\"/><Group id=\"" + Other + "\" NAME=\"Open day\"/>" +
        "<Contact id=\"ann\" FULLNAME=\"Ann Lee\" FIRSTNAME=\"Ann\" LASTNAME=\"Lee\" BUSINESS_EMAIL=\"ann@example.com\" BUSINESS_PHONE=\"555-0100\" COMPANYNAME=\"Acme\"/></ActData>";
    // A page of the test's own, in the host's part: opens the group (and the licence's web-to-lead feature), lists its contacts.
    const string HostPage = "<%@ Page Language=\"C#\" %><script runat=\"server\">void Page_Load(object s, EventArgs e) {" +
        "var m = Act.Web.Framework.ACTSessionManager.Current; if (Request[\"group\"] != null) m.Groups.CurrentGroupID = Request[\"group\"];" +
        "if (Request[\"allow\"] != null) m.Framework.Features.Allow(Act.Framework.Features.FeatureManager.Emarketing_WebToLead);" +
        "foreach (Act.Framework.Contacts.Contact c in m.Framework.Groups.GetGroupsByID(null, new[] { new Guid(\"" + Group + "\") })[0].GetStaticContacts(null))" +
        " Response.Write(c.FullName + \"|\" + c.Fields[\"BUSINESS_EMAIL\", true] + \"|\" + c.Fields[\"REFERREDBY\", true] + \";\"); }</script>";

    readonly ContactsService service = new ContactsService();
    readonly ServiceHost host;
    readonly Site site;

    public LeadCaptureTests()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string api = "http://localhost:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/emarketing/";
        probe.Stop();
        host = new ServiceHost(service, new Uri(api));
        host.AddServiceEndpoint(typeof(Contacts), new BasicHttpBinding(), "Contacts");
        host.Open();

        // The site's markup with the test's database, host page and settings (the service's address, a connected account).
        string markup = Path.Combine(Path.GetTempPath(), "lc-" + Guid.NewGuid().ToString("N"));
        string source = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../054_LeadCaptureWeb/src"));
        Directory.CreateDirectory(Path.Combine(markup, "App_Data"));
        foreach (string file in Directory.GetFiles(source, "*.aspx")) File.Copy(file, Path.Combine(markup, Path.GetFileName(file)));
        File.WriteAllText(Path.Combine(markup, "Web.config"), File.ReadAllText(Path.Combine(source, "Web.config"))
            .Replace("http://localhost:8933/", api).Replace("AccessToken\" value=\"\"", "AccessToken\" value=\"account-token\""));
        File.WriteAllText(Path.Combine(markup, "App_Data/Demo.pad"), "<ACTDatabase name=\"Demo\" host=\"localhost\" location=\"Demo.xml\"/>");
        File.WriteAllText(Path.Combine(markup, "App_Data/Demo.xml"), Data);
        File.WriteAllText(Path.Combine(markup, "Host.aspx"), HostPage);
        site = new Site(markup);
    }

    string Method(string page, string method, string json = "{}") => site.Get(page + "/" + method, json, "application/json; charset=utf-8");

    [Fact]
    public void InitAddsTheGetLeadsMenuItemAndTheTab()
    {
        string output = Run.Main("WebPluginHost", typeof(LeadCaptureWeb.leadCapture).Assembly.Location, Path.Combine(site.Root, "App_Data", "Demo.pad"), "Chris", "secret");
        Assert.Contains("m \"Marketing\" Folder \n    getLeads \"Get Leads\" Javascript launchGetLeads();", output.Replace("\r", ""));
        Assert.Contains("Tab on Singlewide920: Lead Capture -> /Plugins/LeadCaptureWeb/LeadCaptureTabPage.aspx", output);
    }

    [Fact]
    public void TabPageCreatesAndListsTheGroupsWebForms()
    {
        site.Get("Host.aspx?group=" + Group);
        Assert.Contains("value=\"Create Web Form\" disabled=\"disabled\"", site.Get("LeadCaptureTabPage.aspx"));
        site.Get("Host.aspx?allow=1");
        Assert.DoesNotContain("disabled", site.Get("LeadCaptureTabPage.aspx"));
        Assert.Equal("{\"d\":\"noWebForms\"}", Method("LeadCaptureTabPage.aspx", "GetWebForms"));

        Assert.Equal("{\"d\":\"createWebFormSuccess\"}", Method("CreateWebForm.aspx", "saveWebFormData",
            "{\"button\":\"Sign up\",\"title\":\"Expo\",\"description\":\"Leave your address\",\"type\":\"basic\"}"));
        WebformData form = service.Forms.Values.Single();
        Assert.Equal(Group, form.SourceId);
        Assert.Equal(WebformType.Basic, form.formType);
        Assert.All(service.Authorizations, a => Assert.Equal("Bearer account-token", a));

        string options = Method("LeadCaptureTabPage.aspx", "GetWebForms");
        Assert.Contains("<option value='Expo,Leave your address,Sign up,Basic'>Expo</option>", options.Replace("\\u0027", "'").Replace("\\u003c", "<").Replace("\\u003e", ">"));
    }

    // Two users open the tab page on different groups: each lists, names and creates the web forms of their own group.
    [Fact]
    public void EachUserWorksInTheGroupTheyOpened()
    {
        service.Forms[Guid.NewGuid()] = new WebformData { title = "Expo", SourceId = Group };
        service.Forms[Guid.NewGuid()] = new WebformData { title = "Fair", SourceId = Other };
        site.Get("Host.aspx?group=" + Group);
        site.Get("LeadCaptureTabPage.aspx");
        var otherUser = new CookieContainer(); // a second browser, so a second session
        foreach (string page in new[] { "Host.aspx?group=" + Other, "LeadCaptureTabPage.aspx" })
        {
            var request = (HttpWebRequest)WebRequest.Create(site.Url + page);
            request.CookieContainer = otherUser;
            request.GetResponse().Close();
        }

        string options = Method("LeadCaptureTabPage.aspx", "GetWebForms");
        Assert.Contains("Expo", options);
        Assert.DoesNotContain("Fair", options);
        Assert.Equal("{\"d\":\"Trade show\"}", Method("CreateWebForm.aspx", "getCurrentGroup"));
        Method("CreateWebForm.aspx", "saveWebFormData", "{\"button\":\"Go\",\"title\":\"New\",\"description\":\"\",\"type\":\"basic\"}");
        Assert.Equal(Group, service.Forms.Values.Single(f => f.title == "New").SourceId);
    }

    [Fact]
    public void GetLeadsAddsEachLeadOnceToTheFormsGroup()
    {
        Guid form = Guid.NewGuid();
        service.Forms[form] = new WebformData { title = "Expo", SourceId = Group };
        ContactData Lead(string first, string last, string email, string phone = "", string company = "") =>
            new ContactData { firstName = first, lastName = last, emailAddress = email, workPhone = phone, company = company };
        service.Leads[form] = new[]
        {
            new[] { Lead("Ann", "Lee", "ann@example.com", "555-0100", "Acme"), Lead("Bob", "Day", "bob@example.com") },
            new[] { Lead("", "", "cy@example.com") },
        };
        Assert.Contains("Getting leads...", site.Get("GetLeads.aspx"));
        Assert.Equal("{\"d\":\"\"}", Method("GetLeads.aspx", "getLeadContacts"));
        Assert.Equal("{\"d\":\"\"}", Method("GetLeads.aspx", "getLeadContacts"));

        string[] members = site.Get("Host.aspx").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).OrderBy(m => m).ToArray();
        Assert.Equal(new[] { " |cy@example.com|Expo", "Ann Lee|ann@example.com|", "Bob Day|bob@example.com|Expo" }, members);
    }

    [Fact]
    public void AFaultOfTheServiceAnswersItsErrorCode()
    {
        service.Refuse = true;
        site.Get("GetLeads.aspx");
        Assert.Equal("{\"d\":\"Unauthorized\"}", Method("GetLeads.aspx", "getLeadContacts"));
    }

    public void Dispose()
    {
        site.Dispose();
        host.Close();
    }
}
