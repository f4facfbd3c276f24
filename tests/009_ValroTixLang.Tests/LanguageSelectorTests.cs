using System;
using System.Threading;
using ValroTix.Lang;
using Xunit;

public class LanguageSelectorTests
{
    // Outside a web site no globalization section names a culture, so the registry is asked next; its key name
    // is a hidden string (here "#52"), which is no registry key name: the lookup throws before any culture is set.
    [Fact]
    public void CultureLookupStopsAtTheHiddenRegistryKeyName()
    {
        var before = Thread.CurrentThread.CurrentUICulture;
        var error = Assert.Throws<ArgumentException>(() => LanguageSelector.GetInstance().SetCurrentCulture());
        Assert.Equal("keyName", error.ParamName);
        Assert.Same(before, Thread.CurrentThread.CurrentUICulture);
    }
}
