using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Act.Outlook.Service.Interfaces;
using APFWOutlookServiceClient.OutlookHistoryService;

namespace APFWOutlookServiceClient.Dialogs
{
    /// <summary>
    /// Creates a contact for each address in the database, showing its progress; Cancel stops before the next address.
    /// Dupes holds the contacts the service found with the same name or address as one created.
    /// </summary>
    public class ProgressControl : Form
    {
        private readonly List<RecipientInfo> addresses;
        private readonly IDatabaseInfo database;
        private readonly OutlookHelper helper = new OutlookHelper();
        private readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Top };
        private readonly Label current = new Label { Dock = DockStyle.Top, AutoSize = true };

        public ProgressControl(List<RecipientInfo> addresses, IDatabaseInfo database)
        {
            this.addresses = addresses;
            this.database = database;
            Text = "Creating Contacts";
            Width = 360;
            Height = 120;
            bar.Maximum = addresses.Count;
            var cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom };
            cancel.Click += (s, e) => Cancelled = true;
            Controls.Add(current);
            Controls.Add(bar);
            Controls.Add(cancel);
        }

        public List<OutlookContact> Dupes { get; } = new List<OutlookContact>();
        public bool Cancelled { get; private set; }

        public void Run()
        {
            Show();
            try
            {
                foreach (RecipientInfo address in addresses)
                {
                    Application.DoEvents();
                    if (Cancelled)
                    {
                        break;
                    }
                    current.Text = address.ToString();
                    var request = new CreateContactRequest { FullName = address.DisplayName, bEmail = address.EmailAddress };
                    helper.CreateContact(database, ref request);
                    Trace.WriteLine(string.IsNullOrEmpty(request.IDStatus) ? "Contact " + request.ID + " created: " + address : address + ": " + request.IDStatus, "APFWOutlookServiceClient");
                    Dupes.AddRange(request.DupeContacts ?? new OutlookContact[0]);
                    bar.Value++;
                }
            }
            finally
            {
                Close();
            }
        }
    }
}
