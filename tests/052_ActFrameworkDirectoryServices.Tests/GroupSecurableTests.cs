using System;
using System.Linq;
using Act.Framework.DirectoryServices.Authorization.Models;
using Xunit;

public class GroupSecurableTests
{
    [Fact]
    public void GroupsBecomeOnePrivilegePerServerAndDatabase()
    {
        var groups = new[] { "ACT.srv1.crm.Standard", "ACT.SRV1.CRM.manager", "ACT.srv1.sales.Standard.4096", "ACT.srv1.sales.Standard.16384", "ACT.gone.crm.Administrator" };
        var privileges = new GroupSecurable("user", groups, server => server != "GONE").Privilege;

        Assert.Equal(new[] { "SRV1.CRM", "SRV1.SALES" }, privileges.Select(p => p.ToString()));
        Assert.Equal("Manager", privileges[0].Role);
        Assert.Equal(5, privileges[0].Permission.Count);
        Assert.Equal(new[] { "Export to Excel", "Delete My Records" }, privileges[1].Permission.Select(p => p.Label));
    }

    [Fact]
    public void ANameWithoutRoleIsRejected()
    {
        Assert.Throws<ArgumentOutOfRangeException>(() => new GroupSecurable("user", new[] { "ACT.srv1.crm" }, server => true));
    }
}
