using System;
using System.IO;
using Xunit;

public class ColorCoordinatorTests
{
    // The plug-in reads its access role's GUID from the hidden string table when its type is first used; the
    // stand-in's text is no GUID, so the plug-in cannot be created and adds nothing (the role gate stays closed).
    [Fact]
    public void PluginIsRefusedAtLoadWhileItsRoleIdIsHidden()
    {
        string dir = Path.Combine(Path.GetTempPath(), "t049-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "T.xml"), "<ActData><User name=\"Chris\" password=\"secret\" role=\"Administrator\"/></ActData>");
        File.WriteAllText(Path.Combine(dir, "T.pad"), "<ACTDatabase name=\"T\" host=\"localhost\" location=\"T.xml\"/>");
        string output = Tests.Run.Main("PluginHost", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ColorCoordinator.dll"),
            Path.Combine(dir, "T.pad"), "Chris", "secret", "Act.UI.IContactDetailView");
        Assert.Contains("TypeInitializationException: The type initializer for 'ColorCoordinator.ActPlugin'", output);
        Assert.Contains("FormatException", output);
        Assert.Contains("added no menu item, toolbar item or button", output);
    }
}
