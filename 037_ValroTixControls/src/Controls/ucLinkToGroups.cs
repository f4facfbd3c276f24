using System.Linq;
using System.Windows.Forms;
using Act.Framework.Groups;
using DevExpress.XtraEditors;

namespace ValroTix.Controls
{
    /// <summary>The groups a record links to, shown as their names (one only when IsSingleRecord).</summary>
    public class ucLinkToGroups : ucLinkControl
    {
        GroupList selected;

        public bool IsSingleRecord { get; set; }
        /// <summary>The record whose links the control shows.</summary>
        public object Entity { get; set; }
        public GroupList SelectedRecords
        {
            get { return selected; }
            set
            {
                selected = value;
                ShowNames(value, IsSingleRecord);
            }
        }
        public GroupList Groups { get { return selected; } }
    }
}
