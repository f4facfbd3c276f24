using System;
using System.IO;
using ValroTix.Controls.Classes;
using Xunit;

public class KpiTests
{
    [Fact]
    public void KpiSettingsAreSavedAndLoadedAsJson()
    {
        string file = Path.GetTempFileName();
        KpiSettingsManager.SaveConfig(new KpiSettings { TableName = "PROJECT", KpiFieldName = "STATUS", KpiType = KpiType.Simple, SummaryFunction = SummaryFunction.Sum, SummaryFieldName = "BUDGET" }, file);
        KpiSettings loaded = KpiSettingsManager.LoadConfig(file);
        Assert.Equal(new object[] { "PROJECT", "STATUS", KpiType.Simple, SummaryFunction.Sum, "BUDGET" }, new object[] { loaded.TableName, loaded.KpiFieldName, loaded.KpiType, loaded.SummaryFunction, loaded.SummaryFieldName });
        File.WriteAllText(file, "{ not json");
        Assert.StartsWith("KpiSettingsManager.Load", Assert.Throws<Exception>(() => KpiSettingsManager.LoadConfig(file)).Message);
        File.Delete(file);
        Assert.Null(KpiSettingsManager.LoadConfig(file));
    }
}
