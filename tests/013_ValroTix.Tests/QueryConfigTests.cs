using System.IO;
using ValroTix.Shared;
using Xunit;

public class QueryConfigTests
{
    // A saved query's lines, operators included, read back as they were written (an operator read back is found among
    // the offered ones); a missing file reads as null.
    [Fact]
    public void SavedQueryReadsBackItsLines()
    {
        string file = Path.GetTempFileName();
        var config = new QueryConfig { TableName = "Project" };
        config.QueryLineItems.Add(new QueryLineItem { LBracket = "(", FieldName = "Stage", OperatorObject = new QueryOperator(QueryOperatorEnum.StartsWith), Value = "Qu", AndOr = "AND" });
        config.QueryLineItems.Add(new QueryLineItem { FieldName = "Budget", OperatorObject = new QueryOperator(QueryOperatorEnum.GreaterThan), Value = "1000", RBracket = ")" });
        var manager = new QueryConfigManager();
        Assert.True(manager.SaveConfig(config, file));

        QueryConfig read = manager.LoadConfig(file);
        Assert.Equal("Project", read.TableName);
        Assert.Equal(2, read.QueryLineItems.Count);
        Assert.Equal(new[] { "(", "Stage", "Qu", "AND" }, new[] { read.QueryLineItems[0].LBracket, read.QueryLineItems[0].FieldName, read.QueryLineItems[0].Value, read.QueryLineItems[0].AndOr });
        Assert.Equal(QueryOperatorEnum.StartsWith, read.QueryLineItems[0].OperatorObject.Operator);
        Assert.Equal(QueryOperatorEnum.GreaterThan, read.QueryLineItems[1].OperatorObject.Operator);
        Assert.Contains(read.QueryLineItems[0].OperatorObject, QueryOperator.GetCharOperators());
        Assert.Equal(")", read.QueryLineItems[1].RBracket);

        File.Delete(file);
        Assert.Null(manager.LoadConfig(file));
    }
}
