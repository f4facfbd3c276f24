using System.Reflection;
using Act.Web.Framework;
using DevExpress.Web;
using ValroTix.Web.Controls;
using ValroTix.Web.Shared;
using Xunit;

// The query editor's list buttons run through its code-behind on the session's query, its criteria grid bound to the
// session's lines as the page's OnInit binds it.
public class QueryEditorTests
{
    readonly ASPxGridView grid = new ASPxGridView();
    readonly QueryLineItem2 first = new QueryLineItem2 { FieldName = "Name" }, second = new QueryLineItem2 { FieldName = "Status" };

    QueryEditor Editor()
    {
        var session = new ACTSessionManager();
        var config = new WebQueryConfig { TableName = "Projects" };
        config.QueryLineItems.AddRange(new[] { first, second });
        WebHelper.AddOrSetSessionVariable(session.ACTSession, "QueryConfig", config);
        grid.KeyFieldName = "ID";
        grid.DataSource = config.QueryLineItems;
        grid.DataBind();
        var page = new QueryEditor();
        typeof(QueryEditor).GetField("gridCriteria", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, grid);
        return page;
    }

    void Click(QueryEditor page, string handler) =>
        typeof(QueryEditor).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { null, null });

    [Fact]
    public void RemoveAllEmptiesTheGrid()
    {
        QueryEditor page = Editor();
        Click(page, "btnDeleteAll_OnClick");
        Assert.Equal(0, grid.VisibleRowCount);
    }

    [Fact]
    public void MoveUpShowsTheFocusedLineOneRowHigher()
    {
        QueryEditor page = Editor();
        grid.FocusedRowIndex = 1;
        Click(page, "btnMoveUp_OnClick");
        Assert.Same(second, grid.GetRow(0));
        Assert.Same(first, grid.GetRow(1));
    }
}
