/*
 * Connects the host to the shared service provider, the default-database dialog and the configured
 * database's details. A successful ShowAddressBook keeps the dialog's re-encrypted password, and
 * RecryptedPassword returns it later. GetDatabaseInfoString joins five connection fields and
 * returns them encrypted.
 */
using System;
using System.Windows.Forms;

using Act.Outlook.Service.Interfaces;
using Act.Outlook.Service.Shared;
using Act.Outlook.Service.Web;
using Act.Security.Cryptography;

namespace DalviDorAPFW
{
    public class Connector : IWebConnector, IConnector
	{		
		#region Fields

		IServiceProvider serviceProvider;
		/// <summary>
		/// Stays empty until ShowAddressBook ends with OK; later OKs replace it.
		/// </summary>
		string recryptedPassword = "";
		#endregion //Fields

		public Connector()
		{
			serviceProvider = Services.GetServiceProvider();
		}

		public IServiceProvider GetServiceProvider()
		{
			return serviceProvider;
		}

		#region IADDINConnector Members

		/// <summary>
		/// Displays the default database dialog.
		/// </summary>
		/// <returns>boolean indicating whether which button was clicked, OK or Cancel</returns>
		public bool ShowAddressBook(IWin32Window parent)
		{
            APFWOutlookServiceClient.UpdateDefaultDatabase updateDBForm = new APFWOutlookServiceClient.UpdateDefaultDatabase();
            // Opened with no owner window; on Cancel the stored password is kept.
            if (updateDBForm.ShowDialog() == DialogResult.OK)
            {
                this.recryptedPassword = updateDBForm.RecryptedPassword;
                return true;
            }
            else
            {
                return false;
            }
		}


        public string RecryptedPassword()
        {
            return this.recryptedPassword;
        }


		public string GetDatabaseInfoString()
		{
            IDatabaseInfo dataBaseInfo = (serviceProvider.GetService(typeof(IConfigurationService)) as IConfigurationService).Database;
                
			// Field order is host, database, user name, password, default flag, separated by "|";
			// whoever decrypts this must split in the same order.
			string dbString = "{0}|{1}|{2}|{3}|{4}";
			object[] dbInfo = new object[]{ dataBaseInfo.Host, dataBaseInfo.Database, dataBaseInfo.UserName, dataBaseInfo.Password, dataBaseInfo.DefaultDatabase.ToString() };
			dbString = string.Format(dbString, dbInfo);

			Act.Security.Cryptography.Security tmpEncrypt = new Act.Security.Cryptography.Security();
			Act.Security.Cryptography.DebugHelper.InitDebugSession(ref tmpEncrypt);

			// Only the encrypted form of the joined string leaves this method.
			return tmpEncrypt.EncryptToString(dbString);
		}


		public string Url
		{
			get
			{
                // Throws if no configuration service is registered or its database is not a
                // WebDatabaseInfo.
                return ((serviceProvider.GetService(typeof(IConfigurationService)) as IConfigurationService).Database as WebDatabaseInfo).Url;
			}
		}

		#endregion //IADDINConnector Members

	}	
}
