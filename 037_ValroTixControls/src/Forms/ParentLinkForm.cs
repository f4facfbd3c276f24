using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Act.Framework.CustomEntities;
using Act.Shared.Collections;
using DevExpress.XtraEditors;
using ValroTix.Common;
using ValroTix.Lang;

namespace ValroTix.Controls
{
    /// <summary>
    /// Picks a record of a custom table (the entry a record is linked to): the table's records in a list; OK keeps the
    /// one chosen as SelectedItem.
    /// </summary>
    public class ParentLinkForm : XtraForm
    {
        readonly string tableName;
        readonly ListBox lstRecords = new ListBox { Location = new Point(12, 12), Size = new Size(348, 260), Name = "lstRecords", IntegralHeight = false };
        readonly SimpleButton btnOK = new SimpleButton { Location = new Point(204, 282), Size = new Size(75, 23), Name = "btnOK" };
        readonly SimpleButton btnCancel = new SimpleButton { Location = new Point(285, 282), Size = new Size(75, 23), Name = "btnCancel", DialogResult = DialogResult.Cancel };

        public ParentLinkForm(string tableName)
        {
            this.tableName = tableName;
            Name = "ParentLinkForm";
            Text = Strings.ParentLinkForm_LoadStrings_Link_To_Parent + " - " + tableName;
            btnOK.Text = Strings.CAPTION_OK;
            btnCancel.Text = Strings.CAPTION_CANCEL;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(372, 315);
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lstRecords, btnOK, btnCancel });
            btnOK.Click += (s, e) => {
                CustomSubEntity record = lstRecords.SelectedItem as CustomSubEntity;
                if (record == null) return;
                SelectedItem = new ParentLinkItem(record);
                DialogResult = DialogResult.OK;
            };
        }

        /// <summary>Set when the form assigns the focused record to the entry chosen (rather than only linking).</summary>
        public bool IsAssigning { get; set; }
        public ParentLinkItem SelectedItem { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            CustomEntityDescriptor table = Launcher.ActFramework.CustomEntities.GetEntityDescriptor(tableName);
            if (table == null) return;
            foreach (CustomSubEntity record in Launcher.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(table).GetCustomEntities(new SortCriteria[0]))
                lstRecords.Items.Add(record);
        }
    }

    /// <summary>The entry chosen in a ParentLinkForm: its linked records, which can be replaced and saved.</summary>
    public class ParentLinkItem
    {
        readonly CustomSubEntity record;

        public ParentLinkItem(CustomSubEntity record) { this.record = record; }

        public Act.Framework.Contacts.ContactList GetSelectedContacts() { return record.GetContacts(); }
        public Act.Framework.Companies.CompanyList GetSelectedCompanies() { return record.GetCompanies(); }
        public Act.Framework.Groups.GroupList GetSelectedGroups() { return record.GetGroups(); }
        public Act.Framework.Opportunities.OpportunityList GetSelectedOpportunities() { return record.GetOpportunities(); }
        public void SetSelectedContacts(Act.Framework.Contacts.ContactList contacts) { record.SetContacts(contacts); }
        public void SetSelectedCompanies(Act.Framework.Companies.CompanyList companies) { record.SetCompanies(companies); }
        public void SetSelectedGroups(Act.Framework.Groups.GroupList groups) { record.SetGroups(groups); }
        public void SetSelectedOpportunities(Act.Framework.Opportunities.OpportunityList opportunities) { record.SetOpportunities(opportunities); }
        public void Save() { record.Update(); }
    }
}
