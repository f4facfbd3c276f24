namespace DalviDorAPFW.Controls
{
    using System.Windows.Forms;

    using Act.Framework.Preferences;
    using Act.Framework.Preferences.Enums;

    /// <summary>
    /// The history options for e-mail the user receives: what its history holds, whose contacts it goes to, whether
    /// unmatched addresses are reported and the user's own record is left out.
    /// </summary>
    public class InboundOptions : OptionsPage
    {
        internal const string ReceiveOption = Act.Outlook.Addin.Shared.ApplicationStorage.ReceivedHistoryOption;
        internal const string ReceiveContactType = Act.Outlook.Addin.Shared.ApplicationStorage.ReceivedContactType;
        private readonly ComboBox receiveOption;
        private readonly ComboBox receiveContactType;
        private readonly CheckBox notifyUnmatched = new CheckBox { Text = "Tell me of addresses that match no contact", AutoSize = true };
        private readonly CheckBox excludeMyRecord = new CheckBox { Text = "Do not record to my own record", AutoSize = true };

        public InboundOptions()
        {
            this.receiveOption = this.Row(GlobalResources.RecordHistoryString, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            this.receiveContactType = this.Row("Record to", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            this.Row(null, this.notifyUnmatched);
            this.Row(null, this.excludeMyRecord);
        }

        protected override void LoadSettings()
        {
            this.LoadChoice(this.receiveOption, ReceiveOption, Defaults.Email_ActEmail_HistoryReceiveOption);
            this.LoadChoice(this.receiveContactType, ReceiveContactType, EmailHistoryReceiveContactType.From);
            this.notifyUnmatched.Checked = this.Configuration.HistoryNotifyOfUnmatchedContacts;
            this.excludeMyRecord.Checked = this.Configuration.ExcludeMyRecordOption_AutoAttach;
        }

        public override void SaveSettings()
        {
            this.SaveChoice(this.receiveOption, ReceiveOption, typeof(EmailHistoryFormatOptions));
            this.SaveChoice(this.receiveContactType, ReceiveContactType, typeof(EmailHistoryReceiveContactType));
            this.Storage.Save();
            this.Configuration.HistoryNotifyOfUnmatchedContacts = this.notifyUnmatched.Checked;
            this.Configuration.ExcludeMyRecordOption_AutoAttach = this.excludeMyRecord.Checked;
        }
    }
}
