using System;
using System.Diagnostics;
using System.Windows.Forms;
using Act.Outlook.Service.Interfaces;

namespace APFWOutlookServiceClient.Dialogs
{
    /// <summary>Schedules an activity from an e-mail: its type (the database's), date and time, regarding and details.</summary>
    public class CreateActivityDialog : ClientDialog
    {
        private readonly OutlookHelper helper;
        private readonly IDatabaseInfo database;
        private readonly Guid[] contacts;
        private readonly ComboBox type = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly DateTimePicker start = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "g" };
        private readonly TextBox regarding = new TextBox();
        private readonly TextBox details = new TextBox { Multiline = true, Height = 80, ScrollBars = ScrollBars.Vertical };

        public CreateActivityDialog(OutlookHelper helper, RecipientInfo address, IDatabaseInfo database, Guid[] contacts, DateTime date, string subject, string body)
            : base("Schedule Activity")
        {
            this.helper = helper;
            this.database = database;
            this.contacts = contacts;
            Row("With", new Label { Text = contacts.Length == 0 ? address + " (no contact)" : address.ToString(), AutoSize = true });
            Row("Type", type);
            Row("Date", start).Value = date.Date + DateTime.Now.TimeOfDay;
            Row("Regarding", regarding).Text = subject;
            Row("Details", details).Text = body;
            EndRows();
            Load += (s, e) =>
            {
                try
                {
                    type.Items.AddRange(helper.GetActivityTypes(database));
                    if (type.Items.Count > 0)
                    {
                        type.SelectedIndex = 0;
                    }
                }
                catch (Exception exception)
                {
                    Status.Text = exception.Message;
                }
            };
        }

        /// <summary>The new activity's ID, once scheduled.</summary>
        public Guid ActivityID { get; private set; }

        protected override bool Accept()
        {
            string result = helper.CreateActivity(database, contacts, type.Text, start.Value, regarding.Text, details.Text);
            Guid id;
            if (!Guid.TryParse(result, out id))
            {
                Status.Text = result;
                return false;
            }
            ActivityID = id;
            Trace.WriteLine("Activity " + id + " scheduled: '" + regarding.Text + "'", "APFWOutlookServiceClient");
            return true;
        }
    }
}
