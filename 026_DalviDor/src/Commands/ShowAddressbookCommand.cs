using System;
using System.Runtime.InteropServices;
using System.Windows.Input;

using Act.Outlook.API;
using Act.Outlook.API.Services;
using Act.Outlook.API.Services.Database;
using Act.Outlook.UI.Dialogs;
using Act.Outlook.UI.ViewModels;
using Act.WebAPI;

using Microsoft.Office.Interop.Outlook;

namespace DalviDor.Commands
{
    public class ShowAddressbookCommand : ICommand
    {
        #region ICommand Members
        // we need at least an active Act! DB connection.
        public bool CanExecute(object parameter)
        {
            ActDatabase activeDb =
                ServiceContainer.Current.Get<IActDatabaseService>().ActiveDatabase;
            return activeDb.Connected;
        }

        public void Execute(object parameter)
        {
            // Only an inline reply in the active explorer supplies a mail item. Otherwise the item
            // is null.
            Explorer inspector = OutlookApplication.ActiveExplorer;
            MailItem item = inspector?.ActiveInlineResponse as MailItem;
            ServiceContainer services = ServiceContainer.Current;
            ILogSupport log = services.Get<ILogSupport>();
            AddressbookVm addressbookVm = new AddressbookVm(item);
            addressbookVm.IsContactPicker = false; // clarify intent
            addressbookVm.IsSearchView = true;  // flag search, to enable TO/CC/BCC + add buttons
            addressbookVm.RequireCancelButton = false; // hide cancel since this is a standalone dialog.

            // Without a mail item there is nothing to add recipients to, so the TO/CC/BCC
            // selectors are hidden.
            if (item == null)
                addressbookVm.HideSelectors();
            // else leave selectors visible, to allow adding a selected action item family, 
            // recipients
            ActAddressBook addressBook = new ActAddressBook(addressbookVm);
            var dialogResult = addressBook.ShowDialog();
            // Released only after the dialog closes, because the view model holds the item.
            if (item != null)
                Marshal.ReleaseComObject(item);
        }

        public event EventHandler CanExecuteChanged;
        #endregion
    }
}
