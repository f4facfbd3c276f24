using Microsoft.Win32;
using Tests;
using Xunit;

public class RedirectTests
{
    const string Program = "ActRedirectExpander";

    [Fact]
    public void ResolvesTheRedirectAndStoresItInTheRegistry()
    {
        using (var site = new Listener(ctx => { ctx.Response.StatusCode = 302; ctx.Response.RedirectLocation = "http://real.example/api"; }))
        {
            string output = Run.Main(Program, site.Url + "go");
            Assert.Contains("Real URL: http://real.example/api", output);
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ACT\Install"))
                Assert.Equal("http://real.example/api", key.GetValue("ActWebAPIURL"));
        }
    }

    [Fact]
    public void AFailedRequestKeepsTheStoredUrl()
    {
        using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ACT\Install"))
            key.SetValue("ActWebAPIURL", "http://real.example/api");
        Assert.Contains("URL not found", Run.Main(Program, "http://localhost:1/go"));
        using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ACT\Install"))
            Assert.Equal("http://real.example/api", key.GetValue("ActWebAPIURL"));
    }

    [Fact]
    public void WrongArgumentCountPrintsUsage()
    {
        Assert.Contains("Usage: ActRedirectExpander <url>", Run.Main(Program));
        Assert.Contains("Too many arguments", Run.Main(Program, "a", "b"));
    }
}
