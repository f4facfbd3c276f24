using System;
using System.Collections.Generic;
using System.Windows;

namespace Act.Outlook.Sync
{
    /// <summary>Asks for the database (from the server's list) and the user and password to log on with.</summary>
    public partial class SelectDatabase : Window
    {
        public SelectDatabase(List<string> databaseList, string currentDatabase, string userName)
        {
            InitializeComponent();
            databases.ItemsSource = databaseList;
            databases.Text = currentDatabase;
            user.Text = userName;
        }

        /// <summary>The database, user and password chosen; set by OK.</summary>
        public Tuple<string, string, string> Creds { get; private set; }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            Creds = Tuple.Create(databases.Text, user.Text, password.Password);
            DialogResult = true;
        }
    }
}
