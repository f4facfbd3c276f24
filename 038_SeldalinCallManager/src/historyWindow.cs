// The call-history window of manual history: opened for a call with the contacts and companies it was matched to. The
// user picks the history type, edits the regarding line and writes the notes in the notes panel (in the history font
// of the settings); Save records the history on those records, with the call's recording attached when the settings
// include recordings and it has been downloaded.
using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Microsoft.VisualBasic.CompilerServices;

namespace Seldalin.CallManager
{
    public class historyWindow : Form
    {
        public ContactList contacts;
        public CompanyList companies;
        public DateTime starttime;
        public DateTime endtime;
        public string details = "";
        public string sessionId = "";
        public string recordingId = "";
        /// <summary>The call's number in the comparison form (Module1.MatchableNumber).</summary>
        public string phoneKey = "";
        public bool isOutgoingCall;
        public bool isStartOfCall;
        public readonly DateTime openedUtc = DateTime.UtcNow;

        private readonly ComboBox typeBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly TextBox regardingBox = new TextBox { Dock = DockStyle.Top };
        private readonly Label recordsLabel = new Label { Dock = DockStyle.Top, Height = 36, ForeColor = CardPalette.MutedColor };
        // Held as a UserControl: on Mono the notes panel's type cannot load (its editor is WPF), and a field of its type
        // would keep this window's type from loading.
        private readonly UserControl notes;
        private readonly RoundedButton saveButton = new RoundedButton { Text = Language.T("ButtonSave", "Save"), FillTint = CardPalette.ActBlue, ForeColor = Color.White, Size = new Size(90, 30), Radius = 4 };
        private readonly RoundedButton cancelButton = new RoundedButton { Text = Language.T("ButtonCancel", "Cancel"), FillTint = Color.White, BorderTint = CardPalette.ActBlue, ForeColor = CardPalette.ActBlue, Size = new Size(90, 30), Radius = 4 };
        private bool touched;
        private Task<string> recordingDownload;

        public historyWindow()
        {
            Text = Language.T("HistoryWindowTitleEmpty", "Call History");
            Size = new Size(480, 420);
            StartPosition = FormStartPosition.CenterScreen;
            notes = new notesPanel { Dock = DockStyle.Fill, actapp = Module1.actapp };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 42, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(saveButton);
            Controls.Add(notes);
            Controls.Add(regardingBox);
            Controls.Add(typeBox);
            Controls.Add(recordsLabel);
            Controls.Add(buttons);
            saveButton.Click += (s, e) => SaveHistory();
            cancelButton.Click += (s, e) => Close();
            FormClosed += (s, e) => Module1.UnregisterHistoryWindow(this);
        }

        /// <summary>True until the user has changed the type, the regarding line or the notes.</summary>
        public bool IsUntouched() => !touched;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The types the call-log import uses; an answered call is completed or received by its direction.
            typeBox.Items.AddRange(new object[] { "Call Completed", "Call Received", "Call Left Message", "Call Attempted" });
            typeBox.SelectedItem = isOutgoingCall ? "Call Completed" : "Call Received";
            string who = contacts != null && contacts.Count > 0
                ? string.Join(", ", contacts.Cast<Contact>().Select(c => c.FullName))
                : API.FormatPhoneNumberNicely(phoneKey);
            regardingBox.Text = (isOutgoingCall ? "Call to " : "Call from ") + who;
            recordsLabel.Text = who + (companies != null && companies.Count > 0 ? " (" + string.Join(", ", companies.Cast<Company>().Select(c => c.Name)) + ")" : "");
            ((notesPanel)notes).PlainText = details ?? "";
            typeBox.SelectedIndexChanged += (s, a) => touched = true;
            regardingBox.TextChanged += (s, a) => touched = true;
            notes.Enter += (s, a) => touched = true;
        }

        /// <summary>Starts fetching the call's recording when the settings include recordings and the call has one.</summary>
        public void BeginRecordingDownload()
        {
            if (recordingDownload == null && Operators.CompareString(recordingId ?? "", "", false) != 0
                && string.Equals(My.MySettingsProperty.Settings.includeRecordings, "True", StringComparison.OrdinalIgnoreCase))
                recordingDownload = API.DownloadRecording(recordingId);
        }

        /// <summary>The call this window was opened for has ended: its end time is now and its recording can be fetched.</summary>
        public void OnCallEnded(string endedRecordingId)
        {
            endtime = DateTime.Now;
            if (Operators.CompareString(endedRecordingId ?? "", "", false) != 0) recordingId = endedRecordingId;
            BeginRecordingDownload();
        }

        private void SaveHistory()
        {
            Act.Framework.SupplementalFiles.Attachment attachment = null;
            if (recordingDownload != null && recordingDownload.IsCompleted && !string.IsNullOrEmpty(recordingDownload.Result))
                attachment = API.BuildAttachmentFromFile(recordingDownload.Result);
            // A history saved at the start of a call ends now, not at the placeholder end it was opened with.
            DateTime end = isStartOfCall ? DateTime.Now : endtime;
            if (end < starttime) end = starttime;
            Module1.CreateActHistory(contacts, companies, starttime, end, Conversions.ToString(typeBox.SelectedItem), regardingBox.Text, ((notesPanel)notes).RtfText, attachment);
            Close();
        }
    }
}
