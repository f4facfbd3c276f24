using System.IO;
using System.Xml;
using AdminLogger;
using Microsoft.Win32;
using Xunit;

public class LoggerTests
{
    static string InstallFolder(int adminLogging)
    {
        using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ACT\AdminLog"))
            key.SetValue("AdminLogging", adminLogging);
        string install = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(Path.Combine(install, "logs"));
        return install;
    }

    [Fact]
    public void WritesNestedEntriesAndMergesAnotherLog()
    {
        string install = InstallFolder(1);
        string other = Path.Combine(install, "validation.log");
        File.WriteAllText(other, "<AFWAdminLog><Entry>folder ok</Entry></AFWAdminLog>");

        var log = new Logger(install);
        log.StartEntry("Setup");
        log.AddLog("started");
        log.AddLog("no access", "Error");
        log.InsertLogFile(other);
        log.EndEntry();
        log.EndEntry();
        log.AddLog("done");
        log.CloseLogger();

        var doc = new XmlDocument();
        doc.Load(Path.Combine(install, "logs", "AFWAdminLog.log"));
        Assert.Equal("<AFWAdminLog><Setup><Entry>started</Entry><Entry Type=\"Error\">no access</Entry>"
            + "<Log><Entry>folder ok</Entry></Log></Setup><Entry>done</Entry></AFWAdminLog>", doc.DocumentElement.OuterXml);
        Assert.False(File.Exists(other));
    }

    [Fact]
    public void SwitchedOffWritesNothing()
    {
        string install = InstallFolder(0);
        var log = new Logger(install, "off.log");
        log.AddLog("ignored");
        log.CloseLogger();
        Assert.False(File.Exists(Path.Combine(install, "logs", "off.log")));
    }
}
