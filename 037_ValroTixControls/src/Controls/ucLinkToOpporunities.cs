using System.Linq;
using System.Windows.Forms;
using Act.Framework.Opportunities;
using DevExpress.XtraEditors;

namespace ValroTix.Controls
{
    /// <summary>The opportunities a record links to, shown as their names (one only when IsSingleRecord).</summary>
    public class ucLinkToOpporunities : ucLinkControl
    {
        OpportunityList selected;

        public bool IsSingleRecord { get; set; }
        /// <summary>The record whose links the control shows.</summary>
        public object Entity { get; set; }
        public OpportunityList SelectedRecords
        {
            get { return selected; }
            set
            {
                selected = value;
                ShowNames(value, IsSingleRecord);
            }
        }
        public OpportunityList SelectedOpportunities { get { return selected; } }
    }
}
