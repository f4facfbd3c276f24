using System;
using System.IO;
using System.Reflection;
using System.Web;
using System.Xml;
using Act.Framework;
using Act.Security.Cryptography;
using Microsoft.Win32;
using Xunit;

public class ValidatorTests
{
    // The install folder (with logs/) that HKLM\SOFTWARE\ACT\Install names, and a database "Val17" with one user.
    static string Install()
    {
        string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(Path.Combine(root, "logs"));
        File.WriteAllText(Path.Combine(root, "Val17.pad"), "<ACTDatabase name=\"Val17\" host=\"srv\" location=\"Val17.xml\"/>");
        File.WriteAllText(Path.Combine(root, "Val17.xml"), "<ActData><User name=\"Chris\" password=\"secret\" role=\"Administrator\"/></ActData>");
        new PADFile().OpenPAD(Path.Combine(root, "Val17.pad"));
        using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ACT\Install")) key.SetValue("InstallPath", root);
        using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ACT\AdminLog")) key.SetValue("AdminLogging", 1);
        return root;
    }

    static int Main(params string[] args)
    {
        return (int)Assembly.Load("AFWValidation").EntryPoint.Invoke(null, new object[] { args });
    }

    // The log-on name and password arrive as the admin program (023) sends them: URL-encoded, encrypted, Base64.
    static string Sealed(string text)
    {
        var security = new Security();
        DebugHelper.InitDebugSession(ref security);
        return Convert.ToBase64String(security.Encrypt(HttpUtility.UrlEncode(text), false));
    }

    static XmlDocument Log(string folder)
    {
        var doc = new XmlDocument();
        doc.Load(Path.Combine(folder, "logs", "validate.log"));
        return doc;
    }

    [Fact]
    public void VerifyDatabaseLogsOnAndChecksTheSupplementalFolders()
    {
        string install = Install();
        int code = Main("-VerifyDatabase", "srv\\ACT7", "Val17", Sealed("Chris"), Sealed("secret"));

        XmlDocument log = Log(install);
        Assert.Contains("Validate access to layouts: ", log.SelectSingleNode("/AFWAdminLog/ValidateDatabase/Entry[2]").InnerText);
        // Mono has no NTFS access rules: the first folder check throws, which maps to UnknownError.
        Assert.Equal(100, code);
        Assert.NotNull(log.SelectSingleNode("/AFWAdminLog/ValidateDatabase/UnexpectedException"));
    }

    [Fact]
    public void LogOnErrorsMapToExitCodesAndLogEntries()
    {
        string install = Install();
        Assert.Equal(8, Main("-VerifyDatabase", "srv", "Val17", Sealed("Chris"), Sealed("wrong")));
        Assert.NotNull(Log(install).SelectSingleNode("/AFWAdminLog/ValidateDatabase/InvalidLogonException"));

        Assert.Equal(16, Main("-VerifyDatabase", "srv", "NoSuchDb", Sealed("Chris"), Sealed("secret")));
        Assert.NotNull(Log(install).SelectSingleNode("/AFWAdminLog/ValidateDatabase/MissingDatabaseException"));

        // With six arguments the password is not read: the log-on is refused.
        Assert.Equal(8, Main("-VerifyDatabase", "srv", "Val17", Sealed("Chris"), Sealed("secret"), "extra"));
        // Too few arguments: generic failure, nothing is checked.
        Assert.Equal(1, Main("-VerifyDatabase", "srv"));
    }

    [Fact]
    public void VerifyWebSiteChecksTheSiteFolder()
    {
        string site = Install();
        Directory.CreateDirectory(Path.Combine(site, "APFW", "Bin"));
        Assert.Equal(1, Main("-VerifyWebSite", site + "\""));

        XmlNode entries = Log(site).SelectSingleNode("/AFWAdminLog/ValidateWebFolders");
        Assert.Equal("Validating: " + Path.Combine(site, "APFW"), entries.SelectSingleNode("Entry").InnerText);
        Assert.Equal(new PlatformNotSupportedException().Message, entries.SelectSingleNode("Exception/Entry[@Type='Message']").InnerText);
    }
}
