using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Act.Outlook.Service.Interfaces;
using DRADEVAN.Office.Outlook.Addin;
using Tests;
using Xunit;

public class AddinConnectorTests
{
    static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));

    // The add-in starts in the Outlook host with the web settings pointing at the history service (043, in the web
    // host); its Default Database button opens its own Connector's dialog, and the Connector answers as the shared
    // add-in code asks it.
    [Fact]
    public void TheAddinStartsAndItsConnectorAnswers()
    {
        string settings = Path.Combine(Path.GetTempPath(), "dradevan-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", settings);
        Environment.SetEnvironmentVariable("ACTHOST_PADS", Path.Combine(Root, "examples/APFWOutlook"));
        Directory.CreateDirectory(Path.Combine(settings, "ACT/Outlook"));
        using (var service = new Site(Path.Combine(Root, "043_APFWOutlookSrvc/src/APFWOutlookSrvc")))
        {
            File.WriteAllText(Path.Combine(settings, "ACT/Outlook/Web.xml"), File.ReadAllText(Path.Combine(Root, "examples/APFWOutlook/Web.xml"))
                .Replace("http://localhost:8043", service.Url.TrimEnd('/')));
            var trace = new StringWriter();
            System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.TextWriterTraceListener(trace));
            string output = Run.Main("OutlookHost", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DRADEVAN.Office.Outlook.Addin.dll"), "DefaultDatabase", "--answer", "ok");
            Assert.Contains("controls: AttachToContact, QuickAttach, CreateContact, CreateActivity, Options, DefaultDatabase", output);
            Assert.DoesNotContain(" threw ", output);
            Assert.Contains("Default database: changed (DRADEVAN.Office.Outlook.Addin.Connector)", trace.ToString());

            var connector = new Connector();
            var configuration = (IConfigurationService)connector.GetServiceProvider().GetService(typeof(IConfigurationService));
            Assert.Equal("Outlook", configuration.Database.Database);
            Assert.Equal(service.Url.TrimEnd('/'), connector.Url);
            var security = new Act.Security.Cryptography.Security();
            Assert.Equal("localhost|Outlook|Chris|D7040F7AEDE1|True", security.Decrypt(connector.GetDatabaseInfoString()));

            Assert.Equal("", connector.RecryptedPassword());
            using (var answer = new Timer { Interval = 100 })
            {
                answer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => ((Button)f.AcceptButton).PerformClick());
                answer.Start();
                Assert.True(connector.ShowAddressBook(null));
            }
            Assert.Equal("D7040F7AEDE1", connector.RecryptedPassword());
        }
        Directory.Delete(settings, true);
    }
}
