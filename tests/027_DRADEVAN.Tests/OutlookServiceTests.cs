using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// The first instance of the program, started by its Main on a thread of its own (as its own process would run it), with
// the provider set in the registry. Mono's named mutexes do not reach other processes, so the second start is made in
// this process too.
public sealed class FirstInstance : IDisposable
{
    public readonly MethodInfo Main = Assembly.Load("DRADEVAN.Outlook.Service").EntryPoint;
    public readonly StringWriter Output = new StringWriter();
    public readonly Form Window;
    readonly Thread thread;
    readonly TextWriter console = Console.Out;

    public FirstInstance()
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Act\OutlookHistoryService\web")) key.SetValue("provider", "web");
        Console.SetOut(TextWriter.Synchronized(Output));
        thread = new Thread(() => Main.Invoke(null, new object[] { new[] { "-start", "minimized" } }));
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        string title = "APFW.OUTLOOK.SERVICE - " + Environment.UserName;
        for (int i = 0; i < 200 && Window == null; i++, Thread.Sleep(100))
            Window = Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(f => f.Text == title && f.IsHandleCreated);
    }

    public void Dispose()
    {
        Window?.Invoke(new Action(Window.Close));
        thread.Join(10000);
        Console.SetOut(console);
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\Act\OutlookHistoryService", false);
    }
}

public class OutlookServiceTests : IClassFixture<FirstInstance>
{
    readonly FirstInstance first;

    public OutlookServiceTests(FirstInstance first)
    {
        this.first = first;
    }

    [Fact]
    public void TheFirstStartShowsItsWindowWithTheProviderFromTheRegistry()
    {
        Assert.NotNull(first.Window);
        Assert.Contains("Provider: web", first.Output.ToString());
        Assert.Contains("Command line: -start minimized", first.Output.ToString());
    }

    [Fact]
    public void ASecondStartHandsItsCommandLineToTheFirst()
    {
        first.Main.Invoke(null, new object[] { new[] { "open", "ann@example.org" } });
        Assert.Contains("Command line: open ann@example.org", first.Output.ToString());
        Assert.Equal(1, Application.OpenForms.Count);
    }
}
