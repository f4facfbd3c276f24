using System.Linq;
using DevExpress.Web;
using ValroTix.Shared;

namespace ValroTix.Web.Controls
{
    public partial class QueryEditor
    {
        /// <summary>Offers every query operator in the criteria grid's operator column.</summary>
        private void FillOperatorItems()
        {
            GridViewDataComboBoxColumn column = gridCriteria.Columns["Operator"] as GridViewDataComboBoxColumn;
            if (column == null)
                return;
            column.PropertiesComboBox.Items.Clear();
            column.PropertiesComboBox.Items.AddRange(QueryOperator.GetAllOperators().Select(o => o.ToString()).ToList());
        }
    }
}
