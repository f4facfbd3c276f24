/*
 * Creates an Act! contact from the single mail item or Outlook contact selected in the first
 * Outlook explorer window. Execute takes the sender's or contact's email from MailItemData and
 * asks the active database for a contact with that address. If one exists, an information toast
 * says so. Otherwise ContactDialog opens pre-filled from the item, and after the user confirms,
 * the contact from the dialog's view model is added. An item-added event is raised with the new
 * id, and a success or warning toast reports the result.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;

using Act.Outlook.API;
using Act.Outlook.API.Services;
using Act.Outlook.API.Services.Database;
using Act.Outlook.API.Services.Integration;
using Act.Outlook.UI.Dialogs;
using Act.WebAPI;

using DalviDor.Properties;

using Microsoft.Office.Interop.Outlook;
using Contact = Act.WebAPI.Contracts.Contact;

namespace DalviDor.Commands
{
    public class CreateContactCommand : ICommand
    {
        #region ICommand Members
        /// <summary>
        /// Only the active database's connection is checked here; the rules about what is selected
        /// are enforced inside Execute.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            ActDatabase activeDb =
                ServiceContainer.Current.Get<IActDatabaseService>().ActiveDatabase;
            return activeDb.Connected;
        }

        /// <summary>
        /// Create a contact provided certain requirements
        /// <p>Requirements</p>
        /// <li>We're connected to an Act! database</li>
        /// <li>We're a select a single email item or contact in an Outlook Explorer window</li>
        /// <li>The email/contact address has not been found already in an Act! database</li>
        /// </summary>
        /// <param name="parameter">Reference to the IActRibbon (ribbon interface),
        /// necessary to enable/disable the button(s) when a contact is selected.</param>
        public void Execute(object parameter)
        {
            IOutlookApplication outlookService = ServiceContainer.Current.Get<IOutlookApplication>();
            // More than one selected item stops the command, and the next check stops it when
            // there is no explorer or nothing is selected, so the rest runs with exactly one
            // selected item.
            if (OutlookApplication.ExplorerWindows.Count > 0 &&
                OutlookApplication.ExplorerWindows[0].Selection.Count > 1) return;
            ILogSupport log = ServiceContainer.Current.Get<ILogSupport>();
            if (OutlookApplication.ExplorerWindows.Count == 0 ||
                OutlookApplication.ExplorerWindows[0].Selection.Count == 0)
                return;

            MailItemData newMailItemData = null;
            // Outlook COM collections are 1-based, so Selection[1] is the single selected item.
            if (OutlookApplication.ExplorerWindows[0].Selection[1] is MailItem)
            {
                log.LogDebug("Using Outlook Email as the contact-create source");
                var mailItem = OutlookApplication.ExplorerWindows[0].Selection[1] as MailItem;
                if (mailItem != null)
                {
                    newMailItemData = new MailItemData(outlookService, mailItem);
                    // The wrapper is released once MailItemData has been built from it, so
                    // mailItem must not be used after this line.
                    Marshal.ReleaseComObject(mailItem);
                }
            }
            else if (OutlookApplication.ExplorerWindows[0].Selection[1] is ContactItem)
            {
                log.LogDebug("Using Outlook Contact as the contact-create source");
                var item = OutlookApplication.ExplorerWindows[0].Selection[1] as ContactItem;
                if (item != null)
                {
                    newMailItemData = new MailItemData(outlookService, item);
                    Marshal.ReleaseComObject(item);
                }
            }
            // Any other kind of selected item, such as an appointment or task, leaves the data
            // null and the command does nothing.
            if (newMailItemData == null) return;
            
            // ensure the contact does not currently exist in the database
            var from = newMailItemData.IsOutlookContact
                ? newMailItemData.ContactDetails.EmailAddress
                : newMailItemData.Originator.EmailAddress;
            IContactService contactService =
                ServiceContainer.Current.Get<IActDatabaseService>().ActiveDatabase.Contacts;
            // .Result blocks until the lookup completes; a non-null result means the address
            // already belongs to a contact.
            var contacts = contactService.GetContactFromEmail(from).Result;
            if (contacts != null) // we found a matching contact
            {
                INotificationService notifier = ServiceContainer.Current.Get<INotificationService>();
                notifier.ShowNotification(Resources.Create_Contact_Toast_Header, Resources.Create_Contact_Exists_Toast,
                    Corner.BottomRight, ToastType.Information);
                log.LogDebug(string.Format("CreateContact_Click * Contact already exists for email address: {0}", from));
            }
            else
            {
                try
                {
                    Contact newContact = newMailItemData.CreateContactFromData();
                    ContactDialog frmContact = new ContactDialog(newContact);

                    bool? dialogResult = false;
                    var dispatcher = frmContact.Dispatcher;  // Diagnostic.
                    // ShowDialog is modal; only a true result leads to saving, while false or null
                    // ends the command without a toast.
                    dialogResult = frmContact.ShowDialog(true);
                    if (dialogResult == true)
                    {
                        // The contact that is saved is the one edited in the dialog's view model,
                        // not newContact.
                        var dialogVm = frmContact.DataContext as ContactDialogVm;
                        Contact contact = null;
                        if (dialogVm != null)
                            contact = dialogVm.CurrentContact;
                        // The id returned by AddContact decides the outcome below: a non-empty id
                        // gives a success toast, an empty or null one a warning toast.
                        if (contact != null) contact.Id = contactService.AddContact(contact).Result;
                        log.LogDebug(string.Format("CreateContact_Click * AddContact(<{0}/{1}>)", contact.FullName, contact.EmailAddress));
                        string messageStatus;
                        ToastType messageType;
                        if (!string.IsNullOrEmpty(contact.Id))
                        {
                            IOutLookEventService outLookEventService = ServiceContainer.Current.Get<IOutLookEventService>();
                            // Listeners receive the item type "Contact" together with the new id.
                            outLookEventService.RaiseItemAdded(this, "Contact", contact.Id);
                            log.LogDebug(string.Format("CreateContact_Click * contact id: {0}", contact.Id));
                            messageStatus = Resources.ActRibbon_ContactCreated + contact.FullName;
                            messageType = ToastType.Success;
                        }
                        else
                        {
                            messageStatus = Resources.ActRibbon_FailContact;
                            messageType = ToastType.Warning;
                        }
                        ServiceContainer.Notifications.ShowNotification(
                            Resources.Create_Contact_Toast_Header,
                            messageStatus,
                            Corner.BottomRight,
                            messageType);
                    }
                    log.LogDebug("<<CreateContact_Click");
                }
                catch (Exception ex)
                {
                    // Failures while building, showing or adding the contact are only logged; no
                    // toast is shown for them.
                    log.LogError(ex);
                }
            }
        }

        public event EventHandler CanExecuteChanged;
        #endregion
    }
}
