using System.Linq;
using System.Windows.Forms;
using Act.Framework.Groups;
using DevExpress.XtraEditors;

namespace ValroTix.Controls
{
    /// <summary>The groups a record links to, shown as their names (one only when IsSingleRecord).</summary>
    public class ucLinkToGroups : XtraUserControl
    {
        readonly TextEdit txtLink = new TextEdit { Dock = DockStyle.Fill, Name = "txtLink" };
        GroupList selected;

        public ucLinkToGroups()
        {
            txtLink.Properties.ReadOnly = true;
            Controls.Add(txtLink);
            Height = 24;
        }

        public bool IsSingleRecord { get; set; }
        /// <summary>The record whose links the control shows.</summary>
        public object Entity { get; set; }
        public object GridReader { get; set; }
        public GroupList SelectedRecords
        {
            get { return selected; }
            set
            {
                selected = value;
                txtLink.Text = value == null ? "" : string.Join("; ", value.Cast<Group>().Take(IsSingleRecord ? 1 : int.MaxValue).Select(g => g.ToString()));
            }
        }
        public GroupList Groups { get { return selected; } }
    }
}
