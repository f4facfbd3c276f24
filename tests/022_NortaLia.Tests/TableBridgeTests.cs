using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using Microsoft.Win32;
using Xunit;

// Drives the bridge through Module1's native entry points, as a native caller does. The entry points share one
// framework (Module1.ac), so these tests run one after the other in this class.
public unsafe class TableBridgeTests : IDisposable
{
    const string Ann = "00000000-0000-0000-0000-00000000000a", Bo = "00000000-0000-0000-0000-00000000000b", Customers = "00000000-0000-0000-0000-0000000000c1";
    const sbyte Contacts = (sbyte)'A', Datebook = (sbyte)'D', Notes = (sbyte)'N', Histories = (sbyte)'H';

    readonly string dir = Path.Combine(Path.GetTempPath(), "022-" + Guid.NewGuid().ToString("N"));

    // Writes a database of these records (users Chris, whose own record is Ann, and Pat; contacts Ann and Bo;
    // activity types Call and Meeting) and connects to it.
    bool Connect(string records, string password = "pw")
    {
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "Db.pad"), "<ACTDatabase name=\"Db\" host=\"localhost\" location=\"Db.xml\"/>");
        File.WriteAllText(Path.Combine(dir, "Db.xml"), $"<ActData><User name=\"Chris\" password=\"pw\" contact=\"{Ann}\"/><User name=\"Pat\" password=\"\"/>"
            + "<ActivityType id=\"1\" name=\"Call\"/><ActivityType id=\"5\" name=\"Meeting\"/>"
            + $"<Contact id=\"{Bo}\" FULLNAME=\"Bo\"/><Contact id=\"{Ann}\" FULLNAME=\"Ann\"/>" + records + "</ActData>");
        fixed (char* pad = Path.Combine(dir, "Db.pad"), user = "Chris", pw = password)
            return Module1.Connect(pad, user, pw);
    }

    public void Dispose() => Module1.Disconnect();

    static string Get(sbyte table, string field)
    {
        char* result = stackalloc char[1024];
        fixed (char* name = field)
            Assert.True(Module1.GetFieldAsString(table, name, result, 1024));
        return new string(result);
    }

    static bool Set(sbyte table, string field, string value)
    {
        fixed (char* name = field, text = value)
            return Module1.SetStringField(table, name, text);
    }

    static bool Sort(sbyte table, string field, bool ascending)
    {
        fixed (char* name = field)
            return Module1.Sort(table, name, ascending);
    }

    static bool SortByParent(sbyte table, sbyte parentType, string parentId)
    {
        fixed (char* id = parentId, name = "CREATEDATE")
            return Module1.SortByParent(table, parentType, id, name, false);
    }

    static int Count(sbyte table)
    {
        int count;
        Module1.GetCount(table, &count);
        return count;
    }

    static string Text(Func<IntPtr, bool> call)
    {
        char* result = stackalloc char[1024];
        Assert.True(call((IntPtr)result));
        return new string(result);
    }

    [Fact]
    public void WalksReadsSetsAddsAndDeletesContacts()
    {
        Assert.True(Connect(""));
        Assert.True(Sort(Contacts, "FULLNAME", true));
        Assert.Equal(2, Count(Contacts));
        Assert.True(Module1.MoveFirst(Contacts));
        Assert.Equal("Ann", Get(Contacts, "FULLNAME"));
        Assert.True(Module1.MoveNext(Contacts));
        Assert.Equal("Bo", Get(Contacts, "FULLNAME"));
        Assert.False(Module1.MoveNext(Contacts));

        fixed (char* bo = Bo)
            Assert.True(Module1.MoveToRecord(Contacts, bo));
        Assert.True(Set(Contacts, "BUSINESS_EMAIL", "bo@example.com"));
        Assert.True(Module1.SaveRecord(Contacts, true));
        Assert.True(Sort(Contacts, "FULLNAME", false));
        Assert.True(Module1.MoveFirst(Contacts));
        Assert.Equal("bo@example.com", Get(Contacts, "BUSINESS_EMAIL"));

        Assert.True(Module1.AddRecord(Contacts));
        Assert.True(Set(Contacts, "FULLNAME", "Cy"));
        Assert.True(Module1.SaveRecord(Contacts, true));
        Assert.Equal("Cy", Get(Contacts, "FULLNAME"));
        Assert.Equal(3, Count(Contacts));

        fixed (char* cy = Get(Contacts, "CONTACTID"))
            Assert.True(Module1.DeleteRecord(Contacts, cy, false));
        Assert.Equal(2, Count(Contacts));
    }

    [Fact]
    public void AddsNotesAndHistoriesForContacts()
    {
        Assert.True(Connect(""));
        Assert.True(Module1.AddRecord(Notes));
        Assert.True(Set(Notes, "NoteContacts", Bo));
        Assert.True(Set(Notes, "NOTETEXT", "Likes tea"));
        Assert.True(Module1.SaveRecord(Notes, true));
        Assert.True(SortByParent(Notes, Contacts, Bo));
        Assert.Equal(1, Count(Notes));
        Assert.True(Module1.MoveFirst(Notes));
        Assert.Equal("Likes tea", Get(Notes, "NOTETEXT"));
        Assert.Equal(Bo, Get(Notes, "NOTECONTACTS"));

        // A history type set before its contacts is kept.
        Assert.True(Module1.AddRecord(Histories));
        fixed (char* type = "HistoryTypeID")
            Assert.True(Module1.SetIntField(Histories, type, 6));
        Assert.True(Set(Histories, "HistoryContact", Bo + "\t" + Ann));
        Assert.True(Set(Histories, "DETAILS", @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 Sent \b the\b0  letter\par}"));
        Assert.True(Module1.SaveRecord(Histories, true));
        Assert.True(SortByParent(Histories, Contacts, Ann));
        Assert.True(Module1.MoveFirst(Histories));
        Assert.Equal("Letter", Get(Histories, "HISTORYTYPETEXT"));
        Assert.Equal("Sent the letter", Get(Histories, "DETAILS_NO_RTF"));
        Assert.Equal(2, Get(Histories, "HISTORYCONTACTS").Split('\t').Length);
    }

    [Fact]
    public void ListsActivitiesOneTypeAtATimeAndCompletesThem()
    {
        Assert.True(Connect($"<Activity id=\"{Customers}\" REGARDING=\"Call Ann\" STARTTIME=\"2024-05-01T10:00:00\" type=\"Call\" contacts=\"{Ann}\"/>"
            + "<Activity REGARDING=\"Meet Bo\" STARTTIME=\"2024-05-02T10:00:00\" type=\"Meeting\"/>"
            + "<Activity REGARDING=\"Call later\" STARTTIME=\"2024-07-01T10:00:00\" type=\"Call\"/>"));
        foreach (string flag in new[] { "STARTFILTER=2024-04-01 00:00:00", "ENDFILTER=2024-05-31 00:00:00", "FILTER_CLEARED" })
            fixed (char* f = flag)
                Assert.True(Module1.SetFlag(Datebook, f, true));
        fixed (char* types = "15", field = "STARTTIME")
            Assert.True(Module1.SortTypes(Datebook, types, field, true));
        Assert.True(Module1.MoveFirst(Datebook));
        Assert.Equal("Call Ann", Get(Datebook, "REGARDING"));
        Assert.Equal(Ann, Get(Datebook, "CLXCONTACTLINKS"));
        Assert.True(Module1.MoveNext(Datebook));
        Assert.Equal("Meet Bo", Get(Datebook, "REGARDING"));
        Assert.False(Module1.MoveNext(Datebook));

        Assert.True(Module1.AddRecord(Datebook));
        Assert.True(Set(Datebook, "REGARDING", "Call again"));
        fixed (char* type = "ACTIVITYTYPEID", start = "STARTTIME", end = "ENDTIME")
        {
            Assert.True(Module1.SetIntField(Datebook, type, 1));
            Module1.SetDateField(Datebook, start, new DateTime(2024, 5, 10, 9, 0, 0).ToOADate());
            Module1.SetDateField(Datebook, end, new DateTime(2024, 5, 10, 9, 30, 0).ToOADate());
        }
        Assert.True(Set(Datebook, "CLXCONTACTLINKS", Bo));
        Assert.True(Module1.SaveRecord(Datebook, true));
        Assert.Equal("Call again", Get(Datebook, "REGARDING"));
        Assert.True(Module1.MoveFirst(Datebook));
        Assert.Equal("Call Ann", Get(Datebook, "REGARDING"));

        // Completing records a history of the code's type for the activity's contacts; the cleared call leaves the list.
        fixed (char* id = Customers, code = "1")
            Assert.True(Module1.CompleteRecordUsingCode(Datebook, id, false, code));
        Assert.True(SortByParent(Histories, Contacts, Ann));
        Assert.True(Module1.MoveFirst(Histories));
        Assert.Equal("Call Ann", Get(Histories, "REGARDING"));
        Assert.True(Module1.MoveFirst(Datebook));
        Assert.Equal("Call again", Get(Datebook, "REGARDING"));
    }

    [Fact]
    public void GivesUsersGroupsActivityTypesAndPreferences()
    {
        Assert.True(Connect($"<Group id=\"{Customers}\" NAME=\"Customers\" contacts=\"{Bo}\"/>"));
        Assert.Equal("Ann\r\nPat", Text(p => Module1.GetUserList((char*)p, 1024)));
        Assert.Equal("Chris\r\nPat", Text(p => Module1.GetUserList2((char*)p, 1024, true)));
        Assert.Equal(Ann, Text(p => { fixed (char* name = "Chris") return Module1.GetUserId(name, (char*)p, 1024); }));
        Assert.Equal("1\tCall\r\n5\tMeeting", Text(p => Module1.GetActivityTypes((char*)p, 1024)));
        Assert.Equal(Customers + "\tCustomers", Text(p => Module1.GetGroupList((char*)p, 1024)));

        // With a group list set, the tables list that group's records.
        fixed (char* groups = Customers)
            Assert.True(Module1.SetGroups(groups));
        Assert.Equal(1, Count(Contacts));
        Assert.True(Module1.MoveFirst(Contacts));
        Assert.Equal("Bo", Get(Contacts, "FULLNAME"));

        // A section's preferences are the user's, under "<user id>_<section>_<name>".
        fixed (char* name = "Color", value = "Blue")
            Assert.True(Module1.SetPreferenceString(2, name, value));
        Assert.Equal("Blue", Text(p => { fixed (char* name = "Color") return Module1.GetPreferenceAsString(2, name, (char*)p, 1024); }));
        Assert.Equal("Blue", Text(p => { fixed (char* name = Ann.ToUpper() + "_GI_Color") return Module1.GetPreferenceAsString(0, name, (char*)p, 1024); }));
        char* missing = stackalloc char[8];
        fixed (char* name = "Shape")
            Assert.False(Module1.GetPreferenceAsString(2, name, missing, 8));
    }

    [Fact]
    public void RecordsErrorsForGetLastACTErrorAndTheLogs()
    {
        string errors = Path.Combine(Path.GetTempPath(), "022-errors-" + Guid.NewGuid().ToString("N") + ".log");
        string trace = Path.Combine(Path.GetTempPath(), "022-trace-" + Guid.NewGuid().ToString("N") + ".log");
        fixed (char* path = errors)
            Module1.SetErrorLogPath(path);
        try
        {
            Assert.False(Connect("", password: "wrong"));
            char* text = stackalloc char[1024];
            int type;
            Assert.True(Module1.GetLastACTError(text, 1024, &type));
            Assert.Equal(4, type);
            Assert.StartsWith("Act.Framework.InvalidLogonException", new string(text));
            Assert.False(Module1.GetLastACTError(null, 0, &type));
            Assert.Equal(0, type);
            Assert.Contains("[EXCEPTION] Exception Type: ACT.FRAMEWORK.INVALIDLOGONEXCEPTION", File.ReadAllText(errors));

            fixed (char* path = trace)
                Module1.SetLogPath(path);
            Assert.Contains("Logging Enabled", File.ReadAllText(trace));
        }
        finally
        {
            fixed (char* none = "")
            {
                Module1.SetErrorLogPath(none);
                Module1.SetLogPath(none);
            }
        }
    }

    [Fact]
    public void LoadsSautinSoftDocumentFromTheInstallPath()
    {
        Directory.CreateDirectory(dir);
        AssemblyBuilder builder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("SautinSoft.Document"), AssemblyBuilderAccess.Save, dir);
        builder.DefineDynamicModule("SautinSoft.Document", "SautinSoft.Document.dll");
        builder.Save("SautinSoft.Document.dll");
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ACT\Install"))
        {
            object old = key.GetValue("InstallPath");
            key.SetValue("InstallPath", dir);
            try
            {
                Assert.True(Connect(""));
                Assert.Equal(Path.Combine(dir, "SautinSoft.Document.dll"), Assembly.Load("SautinSoft.Document, Version=0.0.0.0").Location);
            }
            finally
            {
                if (old == null) key.DeleteValue("InstallPath"); else key.SetValue("InstallPath", old);
            }
        }
    }
}
