namespace Act.Outlook.UI.Dialogs
{
    using System.Windows;
    using System.Windows.Controls;
    using Act.Outlook.UI.ViewModels;
    using Act.WebAPI.Contracts;
    using Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// The address book: find contacts by e-mail address and pick them, or add them to the mail being written
    /// </summary>
    public partial class ActAddressBook : Window
    {
        private readonly AddressbookVm _viewModel;

        public ActAddressBook(AddressbookVm viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            DataContext = viewModel;
            ToButton.Visibility = CcButton.Visibility = BccButton.Visibility = viewModel.ShowSelectors ? Visibility.Visible : Visibility.Collapsed;
            CancelButton.Visibility = viewModel.RequireCancelButton ? Visibility.Visible : Visibility.Collapsed;
            foreach (var contact in viewModel.Selected)
                ContactList.SelectedItems.Add(contact);
        }

        /// <summary>
        /// Whether the user closed the address book without OK
        /// </summary>
        public bool Cancelled { get; private set; } = true;

        private async void Search_Click(object sender, RoutedEventArgs e) => await _viewModel.Search(SearchText.Text);

        private void ContactList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            foreach (Contact c in e.AddedItems) if (!_viewModel.Selected.Contains(c)) _viewModel.Toggle(c);
            foreach (Contact c in e.RemovedItems) if (_viewModel.Selected.Contains(c)) _viewModel.Toggle(c);
        }

        private void To_Click(object sender, RoutedEventArgs e) => _viewModel.AddRecipients(OlMailRecipientType.olTo);

        private void Cc_Click(object sender, RoutedEventArgs e) => _viewModel.AddRecipients(OlMailRecipientType.olCC);

        private void Bcc_Click(object sender, RoutedEventArgs e) => _viewModel.AddRecipients(OlMailRecipientType.olBCC);

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            Cancelled = false;
            Close();
        }
    }
}
