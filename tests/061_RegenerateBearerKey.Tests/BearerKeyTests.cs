using System;
using System.IO;
using System.Xml;
using Tests;
using Xunit;

public class BearerKeyTests
{
    const string Program = "RegenerateBearerKey";

    static string Site(string settings)
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "web.config"), "<configuration><appSettings>" + settings + "</appSettings></configuration>");
        return dir;
    }

    static string Setting(string dir, string key)
    {
        var doc = new XmlDocument();
        doc.Load(Path.Combine(dir, "web.config"));
        return doc.SelectSingleNode("/configuration/appSettings/add[@key='" + key + "']/@value")?.Value;
    }

    [Fact]
    public void WritesANewKeyAndKeepsItUnlessForced()
    {
        string dir = Site("<add key=\"BearerKey\" value=\"\" />");
        Run.Main(Program, "-l", dir);
        string key = Setting(dir, "BearerKey");
        Assert.Matches("^[A-Za-z0-9_-]{86}$", key);

        Run.Main(Program, "-l", dir);
        Assert.Equal(key, Setting(dir, "BearerKey"));

        Run.Main(Program, "-l", dir, "-fk");
        Assert.NotEqual(key, Setting(dir, "BearerKey"));
    }

    [Fact]
    public void PrintModeOnlyPrintsTheKey()
    {
        string dir = Site("");
        Assert.Matches("New private key is : '[A-Za-z0-9_-]{86}'", Run.Main(Program, "-p", "-l", dir));
        Assert.Null(Setting(dir, "BearerKey"));
        Assert.Contains("Could not parse x", Run.Main(Program, "-p", "-s", "x"));
    }

    [Fact]
    public void RateLimitSignsUpThroughThePortalSetting()
    {
        using (var portal = new Listener(ctx => Listener.Reply(ctx, ctx.Request.HttpMethod == "POST"
            ? "<account><id>7</id><applications><application><id>9</id><application_id>app9</application_id></application></applications></account>" : "renamed")))
        {
            string dir = Site("<add key=\"3scaleAdminPortalUrl\" value=\"" + portal.Url + "\" /><add key=\"3scaleUserEmailDomain\" value=\"@example.test\" /><add key=\"rateLimitProviderKey\" value=\"pk\" />");
            Run.Main(Program, "-l", dir, "-rl", "site", "-nokey");
            Assert.Equal(new[] { "POST /signup.xml", "PUT /accounts/7/applications/9.xml" }, portal.Requests);
            Assert.Equal("app9", Setting(dir, "rateLimitAppID"));
            Assert.Null(Setting(dir, "BearerKey"));
        }
    }
}
