namespace Act.Outlook.UI.Dialogs
{
    using System.Windows;
    using Act.Outlook.API;
    using Act.Outlook.API.Services;
    using Act.Outlook.UI.ViewModels;

    /// <summary>
    /// Schedules an activity on the active database
    /// </summary>
    public partial class CreateActivityDialog : Window
    {
        public CreateActivityDialog()
        {
            InitializeComponent();
            ViewModel = new CreateActivityVm(ServiceContainer.Current.Get<IActDatabaseService>()?.ActiveDatabase?.Activities);
            DataContext = ViewModel;
        }

        public CreateActivityVm ViewModel { get; }

        /// <summary>
        /// Shows the dialog modally, on top of the other windows when asked
        /// </summary>
        public bool? ShowDialog(bool topmost)
        {
            Topmost = topmost;
            return ShowDialog();
        }

        private void Ok_Click(object sender, RoutedEventArgs e) => DialogResult = true;
    }
}
