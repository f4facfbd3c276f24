namespace DalviDorAPFW.Controls
{
    using System.Windows.Forms;

    using Act.Framework.Preferences;
    using Act.Framework.Preferences.Enums;

    /// <summary>The history options for e-mail the user sends: what its history holds.</summary>
    public class RecordHistoryOptions : OptionsPage
    {
        internal const string HistoryOption = Act.Outlook.Addin.Shared.ApplicationStorage.SentHistoryOption;
        private readonly ComboBox historyOption;

        public RecordHistoryOptions()
        {
            this.historyOption = this.Row(GlobalResources.RecordHistoryString, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
        }

        protected override void LoadSettings()
        {
            this.LoadChoice(this.historyOption, HistoryOption, Defaults.Email_ActEmail_HistoryOption);
        }

        public override void SaveSettings()
        {
            this.SaveChoice(this.historyOption, HistoryOption, typeof(EmailCreateHistoryType));
            this.Storage.Save();
        }
    }
}
