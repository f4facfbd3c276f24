namespace Act.Outlook.UI.Dialogs
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Act.Outlook.API.Services.Activities;
    using Act.Outlook.API.Services.Preferences;
    using Act.Outlook.UI.ViewModels;

    /// <summary>
    /// Edits the e-mail history preferences of the primary database
    /// </summary>
    public partial class Preferences : Window
    {
        private readonly PreferencesVm _viewModel;

        public Preferences()
        {
            InitializeComponent();
            _viewModel = new PreferencesVm(HistoryRecordingOptions.GetPrimaryPreferences());
            DataContext = _viewModel;
            Select(SentOption, _viewModel.SentHistoryType);
            Select(ReceivedOption, _viewModel.ReceivedEmailHistoryType);
            Select(AttachOption, _viewModel.HistoryType);
        }

        /// <summary>
        /// Gets the preferences the user changed
        /// </summary>
        public SystemPreferenceList ChangedPreferences => _viewModel.ChangedPreferences;

        /// <summary>
        /// Shows the dialog modally, on top of the other windows when asked
        /// </summary>
        public bool? ShowDialog(bool topmost)
        {
            Topmost = topmost;
            return ShowDialog();
        }

        private void Select(ComboBox box, HistoryEmailRecordingOption option)
        {
            box.ItemsSource = _viewModel.HistoryOptions;
            box.SelectedItem = _viewModel.HistoryOptions.FirstOrDefault(o => o.Id == option.ToString());
        }

        private static HistoryEmailRecordingOption Selected(ComboBox box) =>
            box.SelectedItem is LookupOption o ? (HistoryEmailRecordingOption)Enum.Parse(typeof(HistoryEmailRecordingOption), o.Id) : HistoryEmailRecordingOption.None;

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.SentHistoryType = Selected(SentOption);
            _viewModel.ReceivedEmailHistoryType = Selected(ReceivedOption);
            _viewModel.HistoryType = Selected(AttachOption);
            DialogResult = true;
        }
    }
}
