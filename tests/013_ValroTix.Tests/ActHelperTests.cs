using System;
using System.IO;
using Act.UI;
using ValroTix.Shared;
using Xunit;

public class ActHelperTests
{
    const string Ann = "2b5e7c1e-0000-4000-8000-000000000002", Roof = "2b5e7c1e-0000-4000-8000-0000000000a1";

    // With the host logged on, records are found by ID and field values by display name (any case); a date field
    // gives the short date, an unknown field or a non-GUID ID gives "" or null; a custom record is found by table.
    [Fact]
    public void LooksUpRecordsAndFieldValuesInTheHost()
    {
        string dir = Path.Combine(Path.GetTempPath(), "vt013-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "Demo.pad"), "<ACTDatabase name=\"Demo\" host=\"localhost\" location=\"Demo.xml\" type=\"SQL\"/>");
        File.WriteAllText(Path.Combine(dir, "Demo.xml"), "<ActData><User name=\"Chris\" password=\"secret\" role=\"Administrator\"/>"
            + "<Table name=\"TBL_CONTACT\"><Field column=\"BIRTHDAY\" name=\"Birthday\" type=\"Date\"/></Table>"
            + "<Table name=\"Project\" parent=\"TBL_CONTACT\"><Field column=\"STAGE\" name=\"Stage\" type=\"Character\"/></Table>"
            + "<Contact id=\"" + Ann + "\" FULLNAME=\"Ann Lee\" BUSINESS_EMAIL=\"ann@example.com\" BIRTHDAY=\"1980-05-01\"/>"
            + "<Record id=\"" + Roof + "\" table=\"Project\" STAGE=\"Quote\" contacts=\"" + Ann + "\"/></ActData>");
        using (var app = new ActApplication())
        {
            app.LogOn(Path.Combine(dir, "Demo.pad"), "Chris", "secret");
            var ann = ActHelper.GetContactsByIDObject(Ann)[0];
            Assert.Equal("ann@example.com", ActHelper.GetContactFieldValue("e-MAIL", ann));
            Assert.Equal(new DateTime(1980, 5, 1).ToShortDateString(), ActHelper.GetContactFieldValue("Birthday", ann));
            Assert.Equal("", ActHelper.GetContactFieldValue("No such field", ann));
            Assert.Null(ActHelper.GetContactsByIDObject("not a guid"));

            var roof = ActHelper.GetCustomSubEntityByID(Guid.Parse(Roof), "Project");
            Assert.Equal("Quote", ActHelper.GetCustomFieldValue("stage", "Project", roof));
            Assert.Null(ActHelper.GetCustomSubEntityByID(Guid.NewGuid(), "Project"));
        }
        Directory.Delete(dir, true);
    }
}
