using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Tests;
using Xunit;

public class PrereqCommonTests
{
    // The runner writes under %SystemRoot%\Temp\ACTInstLog and loads the task libraries from .\Plugins; the
    // registry (Mono keeps it in files) and the application data folder are the test's own.
    static readonly string Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    static readonly string AppData = Path.Combine(Root, "AppData");

    static PrereqCommonTests()
    {
        Directory.CreateDirectory(Path.Combine(Root, "Plugins"));
        Directory.CreateDirectory(AppData);
        foreach (var dll in new[] { "PrereqCommon.dll", "ActHost.dll" })
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dll), Path.Combine(Root, "Plugins", dll));
        Environment.SetEnvironmentVariable("SystemRoot", Root);
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
    }

    // Runs the program silently on a config named after the job, holding the given tasks; returns its results file.
    static string Check(string job, string tasks)
    {
        Directory.SetCurrentDirectory(Root);
        File.WriteAllText(job + ".xml", "<PrereqConfig><PrereqGlobalParam Name=\"MessageTitle\" value=\"Setup\" />" + tasks + "</PrereqConfig>");
        try { Run.Main("Prereq", "-ConfigFile", job + ".xml", "-failOnError", "false", "-mode", "s"); }
        // A failed task's multi-line exception text (Linux line ends) stops the runner reading its results back.
        catch (TargetInvocationException e) when (e.InnerException is IOException) { }
        return File.ReadAllText(Path.Combine(Root, "Temp", "ACTInstLog", job + ".log")).Replace("\r", "");
    }

    static string Task(string type, string parameters) =>
        "<PrereqTask HostAssembly=\"PrereqCommon\" TypeName=\"" + type + "\"><Severity>3</Severity>" + parameters + "</PrereqTask>";

    [Fact]
    public void ChecksTheMachine()
    {
        Registry.LocalMachine.CreateSubKey(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0").SetValue("~MHz", 2400);
        Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows NT\CurrentVersion").SetValue("CurrentVersion", "6.1");
        Registry.LocalMachine.CreateSubKey(@"System\CurrentControlSet\Control\Lsa\FipsAlgorithmPolicy").SetValue("Enabled", 1);
        Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer").SetValue("Version", "9.0.8112.16421");
        Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Symantec\InstalledApps").SetValue("ACT60", @"C:\ACT");
        string results = Check("machine", Task("CheckForRAM", "<MinimumRAM>524288</MinimumRAM><DisplayMessage>RAM</DisplayMessage>")
            + Task("CheckForCPU", "<MinimumCPUSpeed>600</MinimumCPUSpeed><DisplayMessage>CPU</DisplayMessage>")
            + Task("CheckForFIPSPolicy", "<DisplayMessage>FIPS</DisplayMessage>")
            + Task("CheckIEVersion", "<MinimumVersion>6.0</MinimumVersion><DisplayMessage>IE</DisplayMessage>")
            + Task("CheckOldACTInstalled", "<DisplayMessage>Old</DisplayMessage>")
            + Task("CheckSupportedOS", "<DisplayMessage>OS</DisplayMessage>"));

        Assert.Contains("[CheckForCPU]\nStatus=Pass\nMessage=User's machine processor speed is:2400 ~MHz", results);
        Assert.Contains("[CheckForFIPSPolicy]\nStatus=Fail\nSeverity=3\nDisplayMessage=FIPS\nMessage=Act! has detected that FIPS encryption is enabled.", results);
        Assert.Contains("[CheckIEVersion]\nStatus=Pass\nSeverity=3\nDisplayMessage=IE\nMessage=Internet Explorer installed version: 9.0", results);
        Assert.Contains("[CheckOldACTInstalled]\nStatus=Fail\nSeverity=3\nDisplayMessage=Old\nMessage=An ACT! 3x-6x installation has been detected.", results);
        // Mono has no WMI: the RAM and OS checks throw, and the runner goes on without their results.
        Assert.DoesNotContain("[CheckForRAM]", results);
        Assert.DoesNotContain("[CheckSupportedOS]", results);
        Assert.Contains("Total run time", results);
    }

    [Fact]
    public void DownloadsTheUpdateTheServiceOffers()
    {
        Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Wow6432Node");
        string asked = null;
        using (var service = new Listener(ctx =>
        {
            if (ctx.Request.HttpMethod == "GET") { Listener.Reply(ctx, "update bytes"); return; }
            asked = new StreamReader(ctx.Request.InputStream).ReadToEnd();
            Listener.Reply(ctx, "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<CheckForNewUpdateResponse xmlns=\"http://tempuri.org/\"><CheckForNewUpdateResult>true</CheckForNewUpdateResult>"
                + "<oobUpdateURL>" + ctx.Request.Url.GetLeftPart(UriPartial.Authority) + "/files/Update.exe</oobUpdateURL><version>2.0</version>"
                + "<updateDescription>Fixes</updateDescription><fileName>Update.exe</fileName><isCritical>false</isCritical>"
                + "<isCriticalForCurrentUser>false</isCriticalForCurrentUser><size>12</size></CheckForNewUpdateResponse></soap:Body></soap:Envelope>", "text/xml; charset=utf-8");
        }))
        {
            string config = Path.Combine(AppData, "ActUpdate.config");
            File.WriteAllText(config, "<ActUpdate><UpdateUrl>" + service.Url + "updates</UpdateUrl></ActUpdate>");
            string results = Check("update", Task("CheckAndInstallUpdates", "<ProductID>CRM</ProductID><Language>en</Language>"));

            string file = AppData + "\\Update.exe";
            Assert.Contains("[CheckAndInstallUpdates]\nStatus=Success\nSeverity=3\nMessage=File downloaded successfully to: " + file, results);
            Assert.Equal(new[] { "POST /updates/ActUpdateWebService/ActUpdateWebService.asmx", "GET /files/Update.exe" }, service.Requests);
            Assert.Contains("<productID>CRMInst</productID>", asked);
            Assert.Equal("update bytes", File.ReadAllText(Path.Combine(AppData, "Update.exe")));
            Assert.Equal(file, Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\ActInstallUpdate").GetValue("DownloadPath"));
            Assert.False(File.Exists(config));
        }
    }

    [Fact]
    public void SqlTasksReportThatNoSqlServerRunsHere()
    {
        string src = Path.Combine(Root, "setup");
        Directory.CreateDirectory(Path.Combine(src, "Demo"));
        File.WriteAllText(Path.Combine(src, "Demo", "Demo.mdf"), "data");
        File.WriteAllText(Path.Combine(src, "Demo", "Demo_log.ldf"), "log");
        string results = Check("sql", Task("InstallSQL", "<SrcDir>" + src + "</SrcDir><SQLInstallPath>" + Root + "</SQLInstallPath><InstallPath>" + Root + "</InstallPath>")
            + Task("CheckSQLStatus", "<DisplayMessage>SQL</DisplayMessage>")
            + Task("CreateDemoDB", "<SrcDir>" + src + "</SrcDir><InstallPath>" + Root + "</InstallPath><IsALLUser>False</IsALLUser><Locale>en-US</Locale>"
                + "<BuildType>Pro</BuildType><BuildProduct>Desktop</BuildProduct><DisplayMessage>Demo</DisplayMessage>"));

        // No SQL setup in the source folder: nothing is installed.
        Assert.Contains("[InstallSQL]\nStatus=Failed\nSeverity=3\nDisplayMessage=\nMessage=SQL Install failed", results);
        // Mono has no service control manager.
        Assert.Contains("[CheckSQLStatus]\nStatus=Fail\nSeverity=3\nDisplayMessage=SQL\nMessage=Exception in SQLHelperMethods.CheckSQLStatus System.NotImplementedException", results);
        // The demo database is copied to the user's Databases folder, and attaching it finds no (local)\ACT7.
        Assert.Equal("data", File.ReadAllText(Path.Combine(AppData, "Databases", "Demo.mdf")));
        Assert.Contains("[CreateDemoDB]\nStatus=Fail\nSeverity=3\nDisplayMessage=Demo\nMessage=Exception in SQLHelperMethods.CreateDemoDB System.Data.SqlClient.SqlException", results);
        Assert.Contains("[CreateDemoDB]\nStatus=Fail\nSeverity=3\nMessage=Creating and attaching DemoDB failed.", results);
    }

    [Fact]
    public void ValidatesTheInstallFolders()
    {
        string notAFolder = Path.Combine(Root, "file.txt");
        File.WriteAllText(notAFolder, "");
        string results = Check("folders", Task("ValidateFolders", "<InstallDir>" + Root + "</InstallDir><SQLInstallDir>" + notAFolder + "</SQLInstallDir><DisplayMessage>Folders</DisplayMessage>"));

        Assert.DoesNotContain("Cannot write to Install Directory", results);
        Assert.False(Directory.Exists(Path.Combine(Root, "ActInstTestDir")));
        Assert.Contains("[ValidateFolders]\nStatus=Fail\nSeverity=3\nDisplayMessage=Folders\nMessage=Cannot write to SQL Install Directory: " + notAFolder, results);
        // Mono has no WMI to list the disks: the space check fails with that exception.
        Assert.Contains("Message=Exception in Checking the HD space: System.NotImplementedException", results);
        Assert.DoesNotContain("[ValidateFolders]\nStatus=Success", results);
    }
}
