using System.Windows.Forms;
using Act.Outlook.Service.Shared;
using Act.Outlook.Service.Web;
using APFWOutlookServiceClient.Dialogs;

namespace APFWOutlookServiceClient
{
    /// <summary>
    /// Sets up a web database: the web server's address and folder, the database's host and name, and the log-on,
    /// filled in from the first entry of the registered web address book (IWebOutlookAddressBookService). OK stores
    /// it there as the first entry, the password encrypted (left empty, the stored one is kept).
    /// </summary>
    public class ABAddDatabase : ClientDialog
    {
        private readonly IWebOutlookAddressBookService addressBook = (IWebOutlookAddressBookService)Services.GetServiceProvider().GetService(typeof(IWebOutlookAddressBookService));
        private readonly WebDatabaseInfo current;
        private readonly TextBox url, virtualFolder, host, database, userName;
        private readonly TextBox password = new TextBox { UseSystemPasswordChar = true };

        public ABAddDatabase(DBAddOptions options) : base("Add Database")
        {
            current = addressBook.AddressBooks.Count > 0 ? addressBook.AddressBooks[0] as WebDatabaseInfo : null;
            url = Row("Web server", new TextBox { Text = current?.Url });
            virtualFolder = Row("Web folder", new TextBox { Text = current?.VirtualFolderName });
            host = Row("Database host", new TextBox { Text = current?.Host });
            database = Row("Database", new TextBox { Text = current?.Database });
            userName = Row("User name", new TextBox { Text = current?.UserName });
            Row("Password", password);
            EndRows();
        }

        protected override bool Accept()
        {
            string encrypted = password.Text.Length > 0 ? new EmailInfoHistoryHelper().Encrypt(password.Text) : current?.Password ?? string.Empty;
            addressBook.SaveAddressBook(0, new WebDatabaseInfo(host.Text, database.Text, userName.Text, encrypted, true, url.Text, virtualFolder.Text));
            return true;
        }
    }
}
