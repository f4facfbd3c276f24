using System;
using System.Linq;
using System.Windows.Forms;
using Act.Outlook.Service.Shared;
using Act.Outlook.Service.Web;
using APFWOutlookServiceClient.OutlookHistoryService;

namespace APFWOutlookServiceClient.Dialogs
{
    /// <summary>
    /// Picks the contacts to attach an e-mail to: the database, the contacts the e-mail's senders match there (checked),
    /// more contacts found by name, and whether the history is private.
    /// </summary>
    public class AttachContactsDialog : ClientDialog
    {
        private readonly OutlookHelper helper;
        private readonly OutlookContact[] senders;
        private readonly SelectActDatabaseControl database;
        private readonly CheckedListBox contacts = new CheckedListBox { Height = 120, CheckOnClick = true };
        private readonly TextBox search = new TextBox();
        private readonly CheckBox privateHistory = new CheckBox { Text = "Private" };

        public AttachContactsDialog(OutlookHelper helper, WebDatabaseInfo database, OutlookContact[] senders, bool isPrivate) : base("Attach to Contacts")
        {
            this.helper = helper;
            this.senders = senders;
            this.database = Row("Database", new SelectActDatabaseControl());
            DatabaseControlHelper.LoadControl(this.database);
            if (database != null)
            {
                this.database.SelectedItem = database;
            }
            Row("Contacts", contacts);
            var find = new Button { Text = "Find", AutoSize = true };
            var line = new FlowLayoutPanel { AutoSize = true };
            line.Controls.Add(search);
            line.Controls.Add(find);
            Row("Name", line);
            Row(null, privateHistory).Checked = isPrivate;
            EndRows();
            find.Click += (s, e) => Find();
            Load += (s, e) => Match();
        }

        public WebABDatabaseItem AddressBook => database.SelectedItem as WebABDatabaseItem;
        public bool IsPrivate => privateHistory.Checked;
        public OutlookContact[] SelectedContacts => contacts.CheckedItems.Cast<Item>().Select(i => i.Contact).ToArray();

        /// <summary>Lists the contacts the senders match, checked.</summary>
        private void Match()
        {
            try
            {
                foreach (OutlookContact contact in helper.GetSelectedContacts(database.SelectedItem, senders))
                {
                    contacts.Items.Add(new Item(contact), true);
                }
                if (contacts.Items.Count == 0)
                {
                    Status.Text = "No contact matches " + string.Join(", ", senders.Select(s => s.EmailAddress)) + ".";
                }
            }
            catch (Exception exception)
            {
                Status.Text = exception.Message;
            }
        }

        /// <summary>Adds the contacts whose name contains the search text, unchecked.</summary>
        private void Find()
        {
            try
            {
                foreach (OutlookContact contact in helper.QueryContaining(database.SelectedItem, search.Text))
                {
                    if (!contacts.Items.Cast<Item>().Any(i => i.Contact.ID == contact.ID))
                    {
                        contacts.Items.Add(new Item(contact), false);
                    }
                }
            }
            catch (Exception exception)
            {
                Status.Text = exception.Message;
            }
        }

        protected override bool Accept()
        {
            if (contacts.CheckedItems.Count == 0)
            {
                Status.Text = "Check the contacts to attach the e-mail to.";
                return false;
            }
            return true;
        }

        private sealed class Item
        {
            internal Item(OutlookContact contact)
            {
                Contact = contact;
            }

            internal OutlookContact Contact { get; }

            public override string ToString() => string.IsNullOrEmpty(Contact.EmailAddress) ? Contact.Name : Contact.Name + " <" + Contact.EmailAddress + ">";
        }
    }
}
