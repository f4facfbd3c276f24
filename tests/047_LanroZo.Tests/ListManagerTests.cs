using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Act.Framework.Groups;
using Act.Framework.Histories;
using Act.Framework.Notes;
using Act.Shared.Collections;
using LanroZo;
using Xunit;

public class ListManagerTests
{
    const string Ann = "00000000-0000-0000-0000-00000000000a", Bo = "00000000-0000-0000-0000-00000000000b";

    // Logs on to a database of its own, made of these records.
    static ActFramework LogOn(string records)
    {
        string dir = Path.Combine(Path.GetTempPath(), "047-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "Db.pad"), "<ACTDatabase name=\"Db\" host=\"localhost\" location=\"Db.xml\"/>");
        File.WriteAllText(Path.Combine(dir, "Db.xml"), "<ActData><User name=\"Chris\" password=\"pw\"/><ActivityType id=\"1\" name=\"Call\"/>"
            + $"<Contact id=\"{Bo}\" FULLNAME=\"Bo\"/><Contact id=\"{Ann}\" FULLNAME=\"Ann\"/>" + records + "</ActData>");
        var fw = new ActFramework();
        fw.LogOn(Path.Combine(dir, "Db.pad"), "Chris", "pw");
        return fw;
    }

    static string[] Names(ListManager list) => Enumerable.Range(0, list.Count).Select(i => ((Contact)list[i]).FullName).ToArray();

    [Fact]
    public void FetchesTheListOfItsTypeCode()
    {
        var fw = LogOn("<Group NAME=\"Customers\"/><Company NAME=\"Acme\"/>");
        var contacts = new ListManager(fw, 'C');
        Assert.Equal(-1, contacts.Count);
        Assert.True(contacts.RetrieveList(new SortCriteria(fw.Contacts.GetFieldDescriptor("FULLNAME"), ListSortDirection.Ascending), null));
        Assert.Equal(new[] { "Ann", "Bo" }, Names(contacts));

        var companies = new ListManager(fw, 'Y');
        Assert.True(companies.RetrieveList());
        Assert.Equal(1, companies.Count);

        // An unknown code lists nothing and clears the type, so the manager stays empty.
        var unknown = new ListManager(fw, 'X');
        Assert.False(unknown.RetrieveList());
        Assert.Equal(-1, unknown.Count);
        Assert.Null(unknown.GetItem(0));
    }

    [Fact]
    public void FindsRecordsById()
    {
        var fw = LogOn("");
        var contacts = new ListManager(fw, 'C');
        Assert.True(contacts.RetrieveListByID(new[] { new Guid(Ann), new Guid(Bo) }));
        Assert.Equal(2, contacts.Count);
        Assert.Equal("Bo", ((Contact)contacts[contacts.IndexOfKey(new Guid(Bo))]).FullName);
        Assert.Equal(-1, contacts.IndexOfKey(Guid.NewGuid()));
    }

    [Fact]
    public void CreatesNotesAndHistoriesForTheListedContacts()
    {
        var fw = LogOn("");
        var contacts = new ListManager(fw, 'C');
        contacts.RetrieveListByID(new[] { new Guid(Ann), new Guid(Bo) });
        Note note = contacts.CreateNoteWithContacts(new NoteType(SystemNoteType.Notepad), "Likes tea", DateTime.Today, false);
        History history = contacts.CreateHistoryWithContacts(new HistoryType(SystemHistoryType.Note), "Met", DateTime.Today, false);

        Contact bo = fw.Contacts.GetContactsByID(null, new[] { new Guid(Bo) })[0];
        var notes = new ListManager(fw, 'N');
        Assert.True(notes.RetrieveListByContact(bo, new NoteSortCriteria[0]));
        Assert.Equal(note.ID, ((Note)notes[0]).ID);
        Assert.Equal("Likes tea", ((Note)notes[0]).NoteText);
        var histories = new ListManager(fw, 'H');
        histories.RetrieveListByContact(bo, new HistorySortCriteria[0]);
        Assert.Equal("Met", ((History)histories[histories.IndexOfKey(history.ID)]).Regarding);

        // Only a contact list makes them.
        Assert.Null(notes.CreateNoteWithContacts(new NoteType(SystemNoteType.Notepad), "x", DateTime.Today, false));
    }

    [Fact]
    public void AddsAndRemovesGroupMembers()
    {
        var fw = LogOn($"<Group id=\"g\" NAME=\"Customers\" contacts=\"{Ann}\"/>");
        Group group = fw.Groups.GetGroups()[0];
        Contact ann = fw.Contacts.GetContactsByID(null, new[] { new Guid(Ann) })[0], bo = fw.Contacts.GetContactsByID(null, new[] { new Guid(Bo) })[0];
        var members = new ListManager(fw, 'C');

        Assert.True(members.HelperAddContactToGroup(group, bo));
        members.RetrieveListByGroup(group, null);
        Assert.Equal(2, members.Count);

        Assert.True(members.HelperRemoveContactFromGroup(group, ann));
        Assert.False(members.HelperRemoveContactFromGroup(group, ann));
        members.RetrieveListByGroup(group, null);
        Assert.Equal(new[] { "Bo" }, Names(members));

        // Removing the last member clears the group.
        Assert.True(members.HelperRemoveContactFromGroup(group, bo));
        members.RetrieveListByGroup(group, null);
        Assert.Equal(0, members.Count);
    }

    [Fact]
    public void ListsOnlyTheGroupsActivitiesOpportunitiesAndCompanies()
    {
        const string G = "00000000-0000-0000-0000-0000000000c1";
        var fw = LogOn($"<Group id=\"{G}\" NAME=\"Customers\"/><Group id=\"h\" NAME=\"Other\"/>"
            + $"<Activity REGARDING=\"In\" STARTTIME=\"2024-05-01T10:00:00\" type=\"Call\" groups=\"{G}\"/><Activity REGARDING=\"Out\" STARTTIME=\"2024-05-02T10:00:00\" type=\"Call\" groups=\"h\"/>"
            + $"<Opportunity NAME=\"In\" groups=\"{G}\"/><Opportunity NAME=\"Out\"/><Company NAME=\"In\" groups=\"{G}\"/><Company NAME=\"Out\"/>");
        Group group = fw.Groups.GetGroupsByID(null, new[] { new Guid(G) })[0];
        var activities = new ListManager(fw, 'A');
        Assert.True(activities.RetrieveList(null, null, group));
        Assert.Equal(new[] { "In" }, Enumerable.Range(0, activities.Count).Select(i => ((Activity)activities[i]).Regarding).ToArray());
        // The range still holds for the group's activities.
        activities.RetrieveList(null, null, group, new DateTime(2024, 6, 1), new DateTime(2024, 7, 1));
        Assert.Equal(0, activities.Count);

        var opportunities = new ListManager(fw, 'O');
        Assert.True(opportunities.RetrieveList(null, null, group));
        Assert.Equal(new[] { "In" }, Enumerable.Range(0, opportunities.Count).Select(i => ((Act.Framework.Opportunities.Opportunity)opportunities[i]).Name).ToArray());
        var companies = new ListManager(fw, 'Y');
        Assert.True(companies.RetrieveList(null, null, group));
        Assert.Equal(new[] { "In" }, Enumerable.Range(0, companies.Count).Select(i => ((Act.Framework.Companies.Company)companies[i]).Name).ToArray());
    }

    [Fact]
    public void FiltersActivitiesByTheirDatabaseClause()
    {
        var fw = LogOn("<Activity REGARDING=\"May\" STARTTIME=\"2024-05-01T10:00:00\" type=\"Call\"/>"
            + "<Activity REGARDING=\"June\" STARTTIME=\"2024-06-01T10:00:00\" type=\"Call\" ISCLEARED=\"true\"/>"
            + "<Activity REGARDING=\"Late\" STARTTIME=\"2075-01-01T10:00:00\" type=\"Call\"/>");
        var activities = new ListManager(fw, 'A');
        string[] Regarding() => Enumerable.Range(0, activities.Count).Select(i => ((Activity)activities[i]).Regarding).ToArray();

        // Without a filter the cleared activity is left out.
        activities.RetrieveList();
        Assert.Equal(new[] { "May", "Late" }, Regarding());

        // The filter's own window ends in June 2073.
        var filter = new ActivityFilter();
        activities.RetrieveList(null, new IFilterCriteria[] { filter });
        Assert.Equal(new[] { "May", "June" }, Regarding());

        filter.SetClause("A.STARTTIME >= '2024-05-15' AND A.STARTTIME < '2024-07-01'");
        activities.RetrieveList(null, new IFilterCriteria[] { filter });
        Assert.Equal(new[] { "June" }, Regarding());
    }
}
