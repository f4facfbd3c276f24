using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Tests;
using Xunit;

public class PrereqTests
{
    // The runner writes under %SystemRoot%\Temp\ACTInstLog and loads the task libraries from .\Plugins.
    static readonly string Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    static readonly string LogDir = Path.Combine(Root, "Temp", "ACTInstLog");

    static PrereqTests()
    {
        Directory.CreateDirectory(Path.Combine(Root, "Plugins"));
        foreach (var dll in new[] { "PrereqWeb.dll", "PrereqWindows.dll", "PrereqCommon.dll", "ActHost.dll" })
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dll), Path.Combine(Root, "Plugins", dll));
        Environment.SetEnvironmentVariable("SystemRoot", Root);
        // A config that does not load is mended line by line from a copy in %WINDIR%\Temp.
        Environment.SetEnvironmentVariable("WINDIR", Root);
    }

    // Runs the program silently on a config holding the given tasks; returns the lines it logged and its results file.
    static (string log, string results) Check(string tasks, params string[] args)
    {
        Directory.SetCurrentDirectory(Root);
        File.WriteAllText("checks.xml", "<PrereqConfig><PrereqGlobalParam Name=\"MessageTitle\" value=\"Check\" />" + tasks + "</PrereqConfig>");
        string logFile = Path.Combine(LogDir, "PreReqInstall.log");
        int seen = File.Exists(logFile) ? File.ReadAllText(logFile).Length : 0;
        Run.Main("Prereq", new[] { "-ConfigFile", "checks.xml", "-mode", "s" }.Concat(args).ToArray());
        return (File.ReadAllText(logFile).Substring(seen), File.ReadAllText(Path.Combine(LogDir, "checks.log")));
    }

    const string BothTasks = "<PrereqTask HostAssembly=\"PrereqWeb\" TypeName=\"CheckSupportedOS\"><Severity>1</Severity></PrereqTask>"
        + "<PrereqTask HostAssembly=\"PrereqWindows\" TypeName=\"CheckSupportedOS\"><Severity>1</Severity></PrereqTask>";

    [Fact]
    public void FindsCreatesAndRunsTheTasksOfBothPlugins()
    {
        var (log, results) = Check(BothTasks, "-failOnError", "false");
        Assert.Matches("host: PrereqWeb(.|\n)*Executing Task(.|\n)*host: PrereqWindows(.|\n)*Executing Task", log);
        Assert.Contains("Total run time", results);
    }

    [Fact]
    public void ABareAmpersandAtTheStartOfALineIsEscapedAndTheTasksRun()
    {
        var (log, results) = Check("<PrereqGlobalParam Name=\"Vendor\" value=\"Tom\n& Jerry\" />" + BothTasks, "-failOnError", "false");
        Assert.Contains("\n&amp; Jerry", File.ReadAllText(Path.Combine(Root, "checks.xml")));
        Assert.Contains("Executing Task", log);
        // The tasks themselves fail here (no WMI); loading the config must not.
        Assert.DoesNotContain("LoadXMLDoc", results);
    }

    [Fact]
    public void AConfigPathWithADriveLetterIsTakenWhole()
    {
        var arguments = new Prereq.Arguments(new[] { "-ConfigFile", @"C:\Setup\checks.xml", "-mode", "s" });
        Assert.Equal(@"C:\Setup\checks.xml", arguments["ConfigFile"]);
        Assert.Equal("s", arguments["mode"]);
    }

    [Fact]
    public void AnUnknownTaskStopsTheRunAndFailsTheResults()
    {
        var (log, results) = Check("<PrereqTask HostAssembly=\"PrereqWeb\" TypeName=\"NoSuchTask\"><Severity>1</Severity></PrereqTask>" + BothTasks);
        Assert.Contains("Task not found: PrereqWeb - NoSuchTask", log);
        Assert.DoesNotContain("Executing Task", log);
        Assert.Contains("Status=Fail", results);
    }

    [Fact]
    public void AnUnknownTaskWithFailOnErrorOffFailsTheResultsAndTheRunGoesOn()
    {
        var (log, results) = Check("<PrereqTask HostAssembly=\"PrereqWeb\" TypeName=\"NoSuchTask\"><Severity>1</Severity></PrereqTask>" + BothTasks, "-failOnError", "false");
        Assert.Contains("Executing Task", log);
        Assert.Contains("Status=Fail", results);
    }

    [Fact]
    public void TheFormEndsARunWhoseChecksAllPass()
    {
        Directory.SetCurrentDirectory(Root);
        File.WriteAllText("pass.xml", "<PrereqConfig><PrereqTask HostAssembly=\"PrereqCommon\" TypeName=\"CheckOldACTInstalled\"><Severity>1</Severity><DisplayMessage>Old</DisplayMessage></PrereqTask></PrereqConfig>");
        File.WriteAllText("pass.log", "");
        var form = new Prereq.PrereqForm("pass.xml", true, Path.Combine(Root, "pass.log"));
        Assert.Null(Record.Exception(() => form.CheckSystem()));
    }
}
