using System.Collections;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ValroTix.Controls
{
    /// <summary>What the record form's link controls share: the linked record(s) shown read-only in one text line.</summary>
    public abstract class ucLinkControl : XtraUserControl
    {
        protected readonly TextEdit txtLink = new TextEdit { Dock = DockStyle.Fill, Name = "txtLink" };

        protected ucLinkControl()
        {
            txtLink.Properties.ReadOnly = true;
            Controls.Add(txtLink);
            Height = 24;
        }

        public object GridReader { get; set; }

        /// <summary>Shows the records by name, separated by "; " (the first only when single is set; none for null).</summary>
        protected void ShowNames(IEnumerable records, bool single)
        {
            txtLink.Text = records == null ? "" : string.Join("; ", records.Cast<object>().Take(single ? 1 : int.MaxValue));
        }
    }
}
