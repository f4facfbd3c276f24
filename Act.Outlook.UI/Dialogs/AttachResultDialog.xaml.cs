namespace Act.Outlook.UI.Dialogs
{
    using System.Windows;
    using Act.Outlook.API.Services.Database;
    using Act.Outlook.UI.ViewModels;
    using Act.WebAPI.Contracts;

    /// <summary>
    /// Shows the contacts found for the e-mails and the addresses without one
    /// </summary>
    public partial class AttachResultDialog : Window
    {
        public AttachResultDialog(ActDatabase database)
        {
            InitializeComponent();
            ViewModel = new AttachResultsDialogViewModel(database);
            DataContext = ViewModel;
            RefreshLocalizedText();
        }

        public AttachResultsDialogViewModel ViewModel { get; }

        /// <summary>
        /// Sets the texts that depend on the view-model's flags (several e-mails, another contact allowed)
        /// </summary>
        public void RefreshLocalizedText()
        {
            Title = ViewModel.IsMultiEmail ? "Attach E-mails to Contacts" : "Attach to Contacts";
            CreateButton.Content = ViewModel.AllowAttachToDiff ? "Create or Attach Contact" : "Create Contact";
        }

        private async void Create_Click(object sender, RoutedEventArgs e)
        {
            if (UnmatchedList.SelectedItem is Contact contact)
                await ViewModel.CreateContact(contact);
        }

        private void Ignore_Click(object sender, RoutedEventArgs e)
        {
            if (UnmatchedList.SelectedItem is Contact contact)
                ViewModel.Ignore(contact);
        }

        private void Done_Click(object sender, RoutedEventArgs e) => ViewModel.Done();
    }
}
