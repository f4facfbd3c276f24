namespace Act.Outlook.UI.Dialogs
{
    using System.Windows;
    using Act.WebAPI.Contracts;

    /// <summary>
    /// Edits a new contact before it is saved
    /// </summary>
    public partial class ContactDialog : Window
    {
        public ContactDialog(Contact contact)
        {
            InitializeComponent();
            DataContext = new ContactDialogVm(contact);
        }

        /// <summary>
        /// Shows the dialog modally, on top of the other windows when asked
        /// </summary>
        public bool? ShowDialog(bool topmost)
        {
            Topmost = topmost;
            return ShowDialog();
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            if (((ContactDialogVm)DataContext).CanSave)
                DialogResult = true;
        }
    }
}
