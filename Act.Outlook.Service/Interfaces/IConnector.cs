using System;
using System.Windows.Forms;

namespace Act.Outlook.Service.Interfaces
{
    /// <summary>What a flavour of the add-in gives the shared add-in code: its services and its database dialog.</summary>
    public interface IConnector
    {
        IServiceProvider GetServiceProvider();
        bool ShowAddressBook(IWin32Window parent);
    }
}
