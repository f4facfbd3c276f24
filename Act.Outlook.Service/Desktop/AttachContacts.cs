using System.Linq;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;

namespace Act.Outlook.Service.Desktop
{
    /// <summary>
    /// Picks the contacts of the database to attach an e-mail to (those the addresses given match are checked), and
    /// whether the history is private.
    /// </summary>
    public class AttachContacts : DesktopDialog
    {
        private readonly CheckedListBox contacts = new CheckedListBox { Height = 160, Width = 320, CheckOnClick = true };
        private readonly CheckBox privateHistory = new CheckBox { Text = "Private" };

        public AttachContacts() : base("Attach to Contacts")
        {
            Row("Contacts", contacts);
            Row(null, privateHistory);
            EndRows();
        }

        public Contact[] Contacts => contacts.CheckedItems.Cast<Contact>().ToArray();

        public bool IsPrivate => privateHistory.Checked;

        public void Display(ActFramework framework, bool isPrivate, IWin32Window parent, params string[] addresses)
        {
            var matched = addresses.SelectMany(a => framework.Contacts.GetContactsByEmailAddress(a)).ToList();
            foreach (Contact contact in framework.Contacts.GetContacts())
            {
                contacts.Items.Add(contact, matched.Contains(contact.ID));
            }
            privateHistory.Checked = isPrivate;
            ShowDialog(parent);
        }

        protected override bool Accept()
        {
            if (contacts.CheckedItems.Count > 0) return true;
            Status = "Check the contacts to attach the e-mail to.";
            return false;
        }
    }
}
