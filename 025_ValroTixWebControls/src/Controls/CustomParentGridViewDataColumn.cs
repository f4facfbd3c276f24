using System.Web;
using System.Web.UI.WebControls;
using DevExpress.Web;
using ValroTix.Logger;

namespace ValroTix.Web.Controls.Controls
{
    /// <summary>
    /// Grid column for parent data; adds no members to GridViewDataColumn yet.
    /// </summary>
    public class CustomParentGridViewDataColumn : GridViewDataColumn
    {
    }
}
