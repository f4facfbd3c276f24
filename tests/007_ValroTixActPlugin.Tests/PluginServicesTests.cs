using System;
using System.IO;
using System.Linq;
using Act.UI;
using ValroTix.ActPlugin;
using ValroTix.ActPlugin.Structures;
using ValroTix.Plugin;
using Xunit;

// An add-on as the Plugins folder holds them: this test assembly, copied there, carries it.
public class SampleAddOn : IA4TPlugin
{
    public ActApplication ActApp { get; set; }
    public bool LoggedOff { get; private set; }
    public void OnActLogoff() { LoggedOff = true; }
}

public class PluginServicesTests
{
    // The loader scans <AppBase>/Plugins: an empty folder gives no add-on; with the add-on's DLL there it creates
    // it and hands it the host; ClosePlugins tells it the user logged off and empties the list.
    [Fact]
    public void FindsCreatesAndClosesTheAddOnsOfThePluginsFolder()
    {
        // The loader's own path: the test host's base folder has no trailing separator, so this is "…/net48Plugins".
        string folder = AppDomain.CurrentDomain.BaseDirectory + "Plugins";
        Directory.CreateDirectory(folder);
        try
        {
            using (var app = new ActApplication())
            {
                var services = new PluginServices(app);
                services.FindPlugins();
                Assert.Empty(services.AvailablePlugins);

                File.Copy(typeof(SampleAddOn).Assembly.Location, Path.Combine(folder, "SampleAddOn.dll"));
                File.WriteAllText(Path.Combine(folder, "readme.txt"), "not an add-on");
                services.FindPlugins();
                var plugin = services.AvailablePlugins.Cast<AvailablePlugin>().Single();
                Assert.Equal("SampleAddOn", plugin.Instance.GetType().Name);
                Assert.Same(app, plugin.Instance.ActApp);

                var addOn = plugin.Instance;
                services.ClosePlugins();
                Assert.True((bool)addOn.GetType().GetProperty("LoggedOff").GetValue(addOn));
                Assert.Empty(services.AvailablePlugins);
            }
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }
}
