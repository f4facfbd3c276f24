using Act.Outlook.Service.Interfaces;
using Act.Outlook.Service.Shared;

namespace Act.Outlook.Service.Web
{
    /// <summary>The configured web database, and the database picker filled with the address book's entries.</summary>
    public static class DatabaseControlHelper
    {
        /// <summary>The default address book entry, or null when none is set up.</summary>
        public static IDatabaseInfo ConfiguredDatabase
        {
            get
            {
                try
                {
                    return new WebConfigurationService(null).Database;
                }
                catch (ConfigurationServiceNoAddressBooksException)
                {
                    return null;
                }
            }
        }

        public static void LoadControl(SelectActDatabaseControl control)
        {
            control.SetDatabases(new WebOutlookAddressBookService(null).AddressBooks);
        }
    }
}
