using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Outlook.Service.Interfaces;

namespace Act.Outlook.Service.Desktop
{
    /// <summary>
    /// Creates a contact for an e-mail address in the desktop add-in's database (DesktopConfigurationService); OK
    /// creates it and Contact is the contact created.
    /// </summary>
    public class NewContact : DesktopDialog
    {
        private readonly TextBox fullName = new TextBox { Width = 280 };
        private readonly TextBox email = new TextBox();

        public NewContact() : base("New Contact")
        {
            Row("Name", fullName);
            Row("E-mail", email);
            EndRows();
        }

        public Contact Contact { get; private set; }

        /// <summary>
        /// Shows the dialog for an address: a RecipientInfo, an address, or an unmatched e-mail's details (their Email);
        /// the name is the one shown for the address, else the address.
        /// </summary>
        public void Display(IWin32Window parent, object item)
        {
            var recipient = item as RecipientInfo;
            var details = item as IDictionary<string, object>;
            email.Text = recipient != null ? recipient.EmailAddress : details != null ? Convert.ToString(details["Email"]) : Convert.ToString(item);
            fullName.Text = string.IsNullOrEmpty(recipient?.DisplayName) ? email.Text : recipient.DisplayName;
            ShowDialog(parent);
        }

        protected override bool Accept()
        {
            using (ActFramework framework = DesktopConfigurationService.LogOn(new DesktopConfigurationService().Database))
            {
                Contact contact = framework.Contacts.CreateContact();
                contact.FullName = fullName.Text;
                contact.EmailAddress = email.Text;
                contact.Update();
                Contact = contact;
            }
            Trace.WriteLine("Contact " + Contact.ID + " created: " + fullName.Text + " <" + email.Text + ">", "Act.Outlook");
            return true;
        }
    }
}
