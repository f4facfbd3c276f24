using System.Windows.Forms;
using Act.Outlook.Service.Interfaces;
using Act.Outlook.Service.Shared;
using Act.Outlook.Service.Web;
using APFWOutlookServiceClient.Dialogs;

namespace APFWOutlookServiceClient
{
    /// <summary>
    /// Chooses the default database among those set up, with the password to log on with (left empty, the stored one);
    /// OK logs on to test it, then makes it the default. RecryptedPassword is its password, encrypted as stored.
    /// </summary>
    public class UpdateDefaultDatabase : ClientDialog
    {
        private readonly SelectActDatabaseControl database;
        private readonly TextBox password = new TextBox { UseSystemPasswordChar = true };

        public UpdateDefaultDatabase() : base("Default Database")
        {
            database = Row("Database", new SelectActDatabaseControl());
            DatabaseControlHelper.LoadControl(database);
            Row("Password", password);
            EndRows();
        }

        public string RecryptedPassword { get; private set; } = string.Empty;

        protected override bool Accept()
        {
            var chosen = database.SelectedItem as WebDatabaseInfo;
            if (chosen == null)
            {
                Status.Text = "No database is set up.";
                return false;
            }
            if (password.Text.Length > 0)
            {
                chosen.Password = new EmailInfoHistoryHelper().Encrypt(password.Text);
            }
            string error;
            if (!new OutlookHelper().TestLogOn(chosen, out error) || !string.IsNullOrEmpty(error))
            {
                Status.Text = string.IsNullOrEmpty(error) ? "The log-on failed." : error;
                return false;
            }
            Services.Configuration.Database = chosen;
            RecryptedPassword = chosen.Password;
            return true;
        }
    }
}
