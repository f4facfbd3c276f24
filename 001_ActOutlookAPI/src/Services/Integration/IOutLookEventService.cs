namespace Act.Outlook.API.Services.Integration
{
    using System;

    /// <summary>
    /// Event bus between Outlook and the add-in's views: the mail or contact at hand, records added, and requests to Outlook
    /// </summary>
    public interface IOutLookEventService
    {
        event EventHandler<ItemAddedEventArgs> ItemAdded;

        event EventHandler RefreshCurrentView;

        event EventHandler OnToggleSidebar;

        event EventHandler<OutlookCreateEmailEventArgs> OnEmailCreate;

        event EventHandler<OutlookEmailTemplateEventArgs> OnGetEmailTemplateCreate;

        void SetActiveMailItem(MailItemData mailItemData, bool forceRefresh);

        void RaiseItemAdded(object sender, string itemType, string itemId);
    }
}
