using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Entities;
using DevExpress.XtraEditors;
using ValroTix.Lang;

namespace ValroTix.Controls
{
    /// <summary>
    /// Picks records of one kind (contacts, companies, groups or opportunities) of the database: a search box over
    /// the records' names and a list to check them in; OK keeps the checked ones as SelectedRecords.
    /// </summary>
    public class EntityLinkForm : XtraForm
    {
        readonly LabelControl lblSearch = new LabelControl { Location = new Point(12, 15) };
        readonly TextEdit txtSearch = new TextEdit { Location = new Point(120, 12), Size = new Size(240, 20), Name = "txtSearch" };
        readonly CheckedListBoxControl lstRecords = new CheckedListBoxControl { Location = new Point(12, 42), Size = new Size(348, 240), Name = "lstRecords" };
        readonly SimpleButton btnOK = new SimpleButton { Location = new Point(204, 292), Size = new Size(75, 23), Name = "btnOK", DialogResult = DialogResult.OK };
        readonly SimpleButton btnCancel = new SimpleButton { Location = new Point(285, 292), Size = new Size(75, 23), Name = "btnCancel", DialogResult = DialogResult.Cancel };
        readonly HashSet<Guid> checkedIds = new HashSet<Guid>();
        List<Entity> records = new List<Entity>();

        public EntityLinkForm()
        {
            Name = "EntityLinkForm";
            Text = Strings.EntityLinkForm_LoadStrings_Link_Records;
            lblSearch.Text = Strings.EntityLinkForm_LoadStrings_Search_;
            btnOK.Text = Strings.CAPTION_OK;
            btnCancel.Text = Strings.CAPTION_CANCEL;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(372, 325);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lblSearch, txtSearch, lstRecords, btnOK, btnCancel });
            SelectedRecords = new List<object>();
            txtSearch.EditValueChanged += (s, e) => ShowRecords();
            lstRecords.ItemCheck += (s, e) => {
                Entity record = (Entity)lstRecords.Items[e.Index].Value;
                if (e.State == CheckState.Checked) checkedIds.Add(record.ID); else checkedIds.Remove(record.ID);
            };
            btnOK.Click += (s, e) => SelectedRecords = records.Where(r => checkedIds.Contains(r.ID)).Cast<object>().ToList();
        }

        public ActFramework ActFramework { get; set; }
        /// <summary>The kind of records offered.</summary>
        public RecordType LookupType { get; set; }
        /// <summary>The records checked when OK was clicked (entities).</summary>
        public List<object> SelectedRecords { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            switch (LookupType)
            {
                case RecordType.Company: records = ActFramework.Companies.GetCompanies().Cast<Entity>().ToList(); break;
                case RecordType.Group: records = ActFramework.Groups.GetGroups().Cast<Entity>().ToList(); break;
                case RecordType.Opportunity: records = ActFramework.Opportunities.GetOpportunities().Cast<Entity>().ToList(); break;
                default: records = ActFramework.Contacts.GetContacts().Cast<Entity>().ToList(); break;
            }
            ShowRecords();
        }

        void ShowRecords()
        {
            lstRecords.Items.Clear();
            string search = txtSearch.Text ?? "";
            foreach (Entity record in records.Where(r => r.ToString().IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0))
                lstRecords.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(record, checkedIds.Contains(record.ID)) { Description = record.ToString() });
        }
    }
}
