using System.Linq;
using System.Windows.Forms;
using Act.Framework.Opportunities;
using DevExpress.XtraEditors;

namespace ValroTix.Controls
{
    /// <summary>The opportunities a record links to, shown as their names (one only when IsSingleRecord).</summary>
    public class ucLinkToOpporunities : XtraUserControl
    {
        readonly TextEdit txtLink = new TextEdit { Dock = DockStyle.Fill, Name = "txtLink" };
        OpportunityList selected;

        public ucLinkToOpporunities()
        {
            txtLink.Properties.ReadOnly = true;
            Controls.Add(txtLink);
            Height = 24;
        }

        public bool IsSingleRecord { get; set; }
        /// <summary>The record whose links the control shows.</summary>
        public object Entity { get; set; }
        public object GridReader { get; set; }
        public OpportunityList SelectedRecords
        {
            get { return selected; }
            set
            {
                selected = value;
                txtLink.Text = value == null ? "" : string.Join("; ", value.Cast<Opportunity>().Take(IsSingleRecord ? 1 : int.MaxValue).Select(o => o.ToString()));
            }
        }
        public OpportunityList SelectedOpportunities { get { return selected; } }
    }
}
