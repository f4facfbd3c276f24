namespace Act.Outlook.API.Services.Integration
{
    using System;

    /// <summary>
    /// Keeps the mail or contact at hand and raises the add-in's events to their subscribers
    /// </summary>
    public class OutLookEventService : IOutLookEventService
    {
        public event EventHandler<ItemAddedEventArgs> ItemAdded;

        public event EventHandler RefreshCurrentView;

        public event EventHandler OnToggleSidebar;

        public event EventHandler<OutlookCreateEmailEventArgs> OnEmailCreate;

        public event EventHandler<OutlookEmailTemplateEventArgs> OnGetEmailTemplateCreate;

        /// <summary>
        /// The mail or contact selected in Outlook, null while none or an outbox is shown
        /// </summary>
        public MailItemData ActiveMailItem { get; private set; }

        public void SetActiveMailItem(MailItemData mailItemData, bool forceRefresh)
        {
            ActiveMailItem = mailItemData;
        }

        public void RaiseItemAdded(object sender, string itemType, string itemId)
        {
            ItemAdded?.Invoke(sender, new ItemAddedEventArgs(itemType, itemId));
        }
    }
}
