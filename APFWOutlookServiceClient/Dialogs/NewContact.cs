using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Act.Outlook.Service.Interfaces;
using APFWOutlookServiceClient.OutlookHistoryService;

namespace APFWOutlookServiceClient.Dialogs
{
    /// <summary>
    /// Creates a contact from an e-mail address in the configured database; dupesList holds the contacts the service
    /// found with the same name or address.
    /// </summary>
    public class NewContact : ClientDialog
    {
        private readonly OutlookHelper helper = new OutlookHelper();
        private readonly TextBox fullName = new TextBox();
        private readonly TextBox email = new TextBox();
        private readonly TextBox company = new TextBox();
        private readonly TextBox phone = new TextBox();
        private readonly CheckBox privateContact = new CheckBox { Text = "Private" };

        public NewContact() : base("New Contact")
        {
            Row("Name", fullName);
            Row("E-mail", email);
            Row("Company", company);
            Row("Phone", phone);
            Row(null, privateContact);
            EndRows();
        }

        public List<OutlookContact> dupesList;

        /// <summary>Shows the dialog for the address (its name and e-mail filled in).</summary>
        public void Display(IWin32Window parent, RecipientInfo contactInfo)
        {
            fullName.Text = contactInfo.DisplayName;
            email.Text = contactInfo.EmailAddress;
            ShowDialog(parent);
        }

        /// <summary>Forgets the duplicates of the last contact created.</summary>
        public void Cleanup()
        {
            dupesList = null;
        }

        protected override bool Accept()
        {
            var request = new CreateContactRequest { FullName = fullName.Text, bEmail = email.Text, bCompany = company.Text, bPhone = phone.Text, Private = privateContact.Checked };
            helper.CreateContact(Services.Configuration.Database, ref request);
            if (!string.IsNullOrEmpty(request.IDStatus))
            {
                Status.Text = request.IDStatus;
                return false;
            }
            dupesList = new List<OutlookContact>(request.DupeContacts ?? new OutlookContact[0]);
            Trace.WriteLine("Contact " + request.ID + " created: " + fullName.Text + " <" + email.Text + ">", "APFWOutlookServiceClient");
            return true;
        }
    }
}
