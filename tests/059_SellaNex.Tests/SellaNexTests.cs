using System;
using Tests;
using Xunit;

public class SellaNexTests
{
    // No browser can be opened here (Mono finds no opener for the sign-in URL): the program prints the
    // error and an empty code instead of waiting for the redirect.
    [Fact]
    public void WithoutABrowserItPrintsTheErrorAndAnEmptyCode()
    {
        string output = Run.Main("SellaNex", "-port=18559");
        Assert.Contains("Win32Exception", output);
        Assert.EndsWith("Code=" + Environment.NewLine, output);
    }
}
