namespace DalviDorAPFW.Controls
{
    using System.Windows.Forms;

    using Act.Framework.Preferences;
    using Act.Framework.Preferences.Enums;
    using Act.Outlook.Addin.Shared;

    /// <summary>
    /// The options for e-mail the user attaches to contacts: what its history holds, which addresses a quick attach
    /// records to, whether contacts are created for unknown addresses and the user's own record is left out.
    /// </summary>
    public class AttachOptions : OptionsPage
    {
        private readonly ComboBox attachOption;
        private readonly ComboBox attachContactType;
        private readonly CheckBox createContacts = new CheckBox { Text = "Create contacts for addresses that match none", AutoSize = true };
        private readonly CheckBox excludeMyRecord = new CheckBox { Text = "Do not record to my own record", AutoSize = true };

        public AttachOptions()
        {
            this.attachOption = this.Row(GlobalResources.RecordHistoryString, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            this.attachContactType = this.Row(GlobalResources.QuickAttachBtnCaption, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            this.Row(null, this.createContacts);
            this.Row(null, this.excludeMyRecord);
        }

        protected override void LoadSettings()
        {
            this.LoadChoice(this.attachOption, ApplicationStorage.AttachHistoryOption, Defaults.Email_ActEmail_HistoryAttachOption);
            this.LoadChoice(this.attachContactType, ApplicationStorage.AttachContactType, Defaults.Email_ActEmail_HistoryAttachContactType);
            this.createContacts.Checked = this.LoadFlag(ApplicationStorage.AttachCreateContacts, Defaults.Email_ActEmail_HistoryAttachCreateContacts);
            this.excludeMyRecord.Checked = this.Configuration.ExcludeMyRecordOption_QuickAttach;
        }

        public override void SaveSettings()
        {
            this.SaveChoice(this.attachOption, ApplicationStorage.AttachHistoryOption, typeof(EmailHistoryFormatOptions));
            this.SaveChoice(this.attachContactType, ApplicationStorage.AttachContactType, typeof(EmailHistoryContactType));
            this.Storage.SetValue(ApplicationStorage.AttachCreateContacts, this.createContacts.Checked.ToString());
            this.Storage.Save();
            this.Configuration.ExcludeMyRecordOption_QuickAttach = this.excludeMyRecord.Checked;
        }
    }
}
