/*
 * Wraps an aliased DalviDorAPFW Connector and forwards the service provider, URL and database-info
 * calls straight to it. ShowAddressBook also copies the inner connector's RecryptedPassword once
 * the dialog call returns. As a result, RecryptedPassword() returns an empty string until
 * ShowAddressBook has run at least once.
 */
using System;
using System.Windows.Forms;
using Act.Outlook.Service.Interfaces;
using DalviDorDRADEVAN = DalviDorAPFW;

namespace DRADEVAN.Office.Outlook.Addin
{

	public class Connector : IWebConnector, IConnector
	{
	    private DalviDorDRADEVAN.Connector _myConnector;
	    /// <summary>
	    /// Stays empty until ShowAddressBook copies the inner value, and each later ShowAddressBook
	    /// call overwrites it.
	    /// </summary>
	    private string recryptedPassword = "";

 
	    public Connector ()
	    {
            _myConnector = new DalviDorDRADEVAN.Connector();
        }
            
        #region  IConnector Members

        public System.IServiceProvider GetServiceProvider()
        {
            return _myConnector.GetServiceProvider();
        }


        #endregion

        #region  IConnector Members

        public bool ShowAddressBook(IWin32Window parent)
        {
            var result = _myConnector.ShowAddressBook(parent);
            // Copied whatever the dialog returned, so a cancelled dialog still replaces the cached
            // value.
            recryptedPassword = _myConnector.RecryptedPassword();
            return result;
        }

        #endregion
        // Used by ADD-In to access the RecryptedPassword
        public string RecryptedPassword()
        {
            return recryptedPassword;
        }

        #region IWebConnector Members

        public string Url
        {
            get {
                return _myConnector.Url;
            }
        }


        #endregion

        #region  IWebConnector Members



        public string GetDatabaseInfoString()
        {
            return _myConnector.GetDatabaseInfoString();
        }


        #endregion

    }
}
