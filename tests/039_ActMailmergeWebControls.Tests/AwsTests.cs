using System;
using System.IO;
using System.Linq;
using System.Threading;
using Tests;
using Xunit;

// A hosted site (its mobile master page is there), whose e-mail settings go to DynamoDB: the local stand-in.
public class AwsSite : MailMergeSite
{
    internal static readonly DynamoDb Dynamo = new DynamoDb("secret");

    public AwsSite() : base(markup =>
    {
        File.Copy(Path.Combine(markup, "MasterPages", "Common.Site.Master"), Path.Combine(markup, "MasterPages", "Common.Site.Mobile.Master"));
        string config = Path.Combine(markup, "Web.config");
        File.WriteAllText(config, File.ReadAllText(config).Replace("http://localhost:8000/", Dynamo.Http.Url));
    }) { }
}

public class AwsTests : IClassFixture<AwsSite>
{
    readonly AwsSite aws;

    public AwsTests(AwsSite aws) { this.aws = aws; }

    [Fact]
    public void SavesAndReloadsTheEmailSettingsInDynamoDb()
    {
        // ?referrer= keeps a hosted page from sending the browser to Documents.aspx first.
        var form = new Form(aws.Site.Get("EmailSettings.aspx?referrer=menu")).Set("tbFullName", "Chris Admin").Set("tbEmailAddress", "chris@example.com")
            .Set("tbSMTPServer", "mail.example.com").Set("nudPort", "25").Set("lbEmailType", "0").Set("lbEncryption", "0").Set("btnSave", "Save");
        aws.Site.Get("EmailSettings.aspx?referrer=menu", form.Body);
        for (int i = 0; i < 40 && !AwsSite.Dynamo.Calls.Contains("DynamoDB_20120810.PutItem DynamoDB_20120810."); i++) Thread.Sleep(250);
        string page = aws.Site.Get("EmailSettings.aspx?referrer=menu");
        Assert.Contains("value=\"mail.example.com\"", page);
        Assert.Contains("value=\"Chris Admin\"", page);
        // The first visit loads from DynamoDB too, the save reads the stored expiry before it writes.
        Assert.Equal(new[] { "GetItem", "GetItem", "PutItem", "GetItem" }, AwsSite.Dynamo.Calls.Select(c => c.Split(' ')[0].Replace("DynamoDB_20120810.", "")));
        Assert.False(Directory.Exists(Path.Combine(aws.Site.Root, "App_Data", "AMM")));
    }
}
