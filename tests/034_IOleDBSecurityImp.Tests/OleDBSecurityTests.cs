using System;
using System.IO;
using System.Reflection;
using Xunit;

public class OleDBSecurityTests
{
    static string Pad(string xml)
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pad");
        File.WriteAllText(file, xml);
        return file;
    }

    [Fact]
    public void ReadsThePadAndRefusesTheLogOnWithoutTheDatabaseServer()
    {
        // The .invalid host never resolves: no SQL Server answers, as on this machine.
        string pad = Pad("<ACTDatabase name=\"Demo\" host=\"sqlhost.invalid\" location=\"C:\\Data\\Demo.ADF\" type=\"SQL\"/>");
        string db, host, location, type, dbPassword, userId, userHash;
        bool ok = new IOleDBSecurityImp.IOleDBSecurityImp().OpenPAD(pad, "Chris", "secret",
            out db, out host, out location, out type, out dbPassword, out userId, out userHash);
        Assert.False(ok);
        Assert.Equal(new[] { "Demo", "sqlhost.invalid\\ACT7", "C:\\Data\\Demo.ADF", "SQL", "" }, new[] { db, host, location, type, dbPassword });
        Assert.Null(userId);

        // Older .pad elements are read too; a host that names its instance keeps it.
        new IOleDBSecurityImp.IOleDBSecurityImp().OpenPAD(Pad("<MercuryDatabase name=\"Old\" host=\"sqlhost.invalid\\SALES\"/>"), "Chris", "secret",
            out db, out host, out location, out type, out dbPassword, out userId, out userHash);
        Assert.Equal(new[] { "Old", "sqlhost.invalid\\SALES" }, new[] { db, host });
    }

    [Fact]
    public void ComparesPasswordsAsUnpaddedHexOfTheirHashes()
    {
        var compare = typeof(IOleDBSecurityImp.IOleDBSecurityImp).GetMethod("PasswordCompare", BindingFlags.NonPublic | BindingFlags.Instance);
        Func<string, string, bool, bool> matches = (typed, stored, caseSensitive) =>
            (bool)compare.Invoke(new IOleDBSecurityImp.IOleDBSecurityImp(), new object[] { typed, stored, caseSensitive });
        const string Sha512ThenSha1 = "3D1F1D11C43398B77BB6F1C949B2EE9FC989D3", Sha1 = "9ADE725577284927526326EF4241F6641AC394F"; // of "secret" in UTF-16

        Assert.True(matches("SeCret", Sha512ThenSha1, false));
        Assert.False(matches("SeCret", Sha512ThenSha1, true));
        Assert.True(matches("secret", Sha1, true));
        Assert.False(matches("secret2", Sha1, false));
    }
}
