using System;
using System.IO;
using System.Linq;
using Tests;
using Xunit;

public class PluginTests
{
    [Fact]
    public void ReplacesTheWriteMenuWithTheMailMergePages()
    {
        string folder = Path.Combine(Path.GetTempPath(), "ammplugin-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "Plugin.pad"), "<ACTDatabase name=\"Plugin\" host=\"localhost\" location=\"Plugin.xml\"/>");
        File.WriteAllText(Path.Combine(folder, "Plugin.xml"), "<ActData><User name=\"Chris\" password=\"secret\"/></ActData>");
        string output = Run.Main("WebPluginHost", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ActMailmerge.Web.Plugin.dll"), Path.Combine(folder, "Plugin.pad"), "Chris", "secret");
        string[] menu = output.Split(new[] { "Menu:" + Environment.NewLine }, StringSplitOptions.None)[1].Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        Assert.Single(menu, "  w \"Write\" JavaScriptFunction ");
        Assert.Contains("      mailMerge-word \"Word\" JavaScriptFunction SaveAndNavigate('../AMM/MailMerge.aspx?Type=0', false);", menu);
        Assert.Contains("      mailMerge-email \"Email\" JavaScriptFunction SaveAndNavigate('../AMM/MailMerge.aspx?Type=1', false);", menu);
        Assert.Contains("      templateConverter \"Template Converter\" JavaScriptFunction SaveAndNavigate('../AMM/TemplateConverter.aspx', false);", menu);
        Assert.Contains("    settings \"Email Settings\" JavaScriptFunction SaveAndNavigate('../AMM/EmailSettings.aspx', false);", menu);
        Assert.Contains("                window.open('../AMM/GenericMerge.aspx?type=0', '_blank');", menu);
    }
}
