using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Act.Outlook.Service.Shared;
using Act.Outlook.Service.Web;

namespace APFWOutlookServiceClient.Dialogs
{
    /// <summary>Picks the e-mail addresses to create contacts for, and the database to create them in.</summary>
    public class CreateContacts : ClientDialog
    {
        private readonly CheckedListBox addresses = new CheckedListBox { Height = 120, CheckOnClick = true };
        public SelectActDatabaseControl selectActDatabaseControl;

        public CreateContacts(List<object> items) : base("Create Contacts")
        {
            selectActDatabaseControl = Row("Database", new SelectActDatabaseControl());
            DatabaseControlHelper.LoadControl(selectActDatabaseControl);
            Row("Addresses", addresses);
            foreach (object item in items)
            {
                addresses.Items.Add(item, true);
            }
            EndRows();
        }

        public IEnumerable<object> SelectedItems => addresses.CheckedItems.Cast<object>();

        protected override bool Accept()
        {
            if (addresses.CheckedItems.Count == 0 || selectActDatabaseControl.SelectedItem == null)
            {
                Status.Text = "Check the addresses and choose the database.";
                return false;
            }
            return true;
        }
    }
}
