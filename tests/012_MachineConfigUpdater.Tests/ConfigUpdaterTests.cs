using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Tests;
using Xunit;

public class ConfigUpdaterTests
{
    const string Program = "MachineConfigUpdater";

    // The program upper-cases its arguments, paths included: the config file is named in capitals here.
    static string[] Bindings(string dir) =>
        XDocument.Load(Path.Combine(dir, "WEB.CONFIG")).Descendants().Where(e => e.Name.LocalName == "assemblyIdentity")
            .Select(e => (string)e.Attribute("name") + "/" + (string)e.Attribute("publicKeyToken")).ToArray();

    static string InNewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "WEB.CONFIG"), "<configuration><appSettings /></configuration>");
        Directory.SetCurrentDirectory(dir);
        return dir;
    }

    [Fact]
    public void AddsTheEmbeddedEntriesOnceAndRemovesThem()
    {
        string dir = InNewFolder();
        Run.Main(Program, "/CONFIGFILE:web.config", "/WEB");
        Assert.Equal(new[] { "Act.Framework/ebf6b2ff4d0a08aa", "Act.Web/ebf6b2ff4d0a08aa" }, Bindings(dir));

        Run.Main(Program, "/CONFIGFILE:web.config");
        Assert.Equal(new[] { "Act.Framework/ebf6b2ff4d0a08aa" }, Bindings(dir));

        Run.Main(Program, "-configfile:web.config", "-remove");
        Assert.Empty(Bindings(dir));
    }

    [Fact]
    public void RemovingKeepsTheRedirectsOfOtherAssemblies()
    {
        string dir = InNewFolder();
        File.WriteAllText(Path.Combine(dir, "WEB.CONFIG"), "<configuration><runtime><assemblyBinding xmlns=\"urn:schemas-microsoft-com:asm.v1\">" +
            "<dependentAssembly><assemblyIdentity name=\"Other\" publicKeyToken=\"0123456789abcdef\" /></dependentAssembly>" +
            "<dependentAssembly><assemblyIdentity name=\"Act.Framework\" publicKeyToken=\"ebf6b2ff4d0a08aa\" /></dependentAssembly>" +
            "</assemblyBinding></runtime></configuration>");
        Run.Main(Program, "/CONFIGFILE:web.config", "/REMOVE");
        Assert.Equal(new[] { "Other/0123456789abcdef" }, Bindings(dir));
    }

    [Fact]
    public void SourceBeforeWebIsRefused()
    {
        string dir = InNewFolder();
        Assert.Contains("Cannot specify SOURCE and WEBCONFIG", Run.Main(Program, "/SOURCE:x.xml", "/WEB", "/CONFIGFILE:web.config"));
        Environment.ExitCode = 0;
        Assert.Empty(Bindings(dir));
    }
}
