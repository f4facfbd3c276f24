/*
 * Supplies the host with display strings, toolbar tags and 16-pixel button images for the Outlook
 * add-in. Each property forwards to GlobalResources or asks ImageManager for an icon on every
 * read, and holds no state of its own. Several caption and tooltip pairs return the same resource
 * string.
 */
using System.Drawing;
using Act.Outlook.Addin.Shared;
using Act.Shared.Images;

namespace DalviDorAPFW
{
    /// <summary>
    /// Implements IACTAddinResources. Because every getter reads from GlobalResources, the returned
    /// text follows the current UI culture that SetLocalizedCulture sets on the thread.
    /// </summary>
    class APFWAddinResources : IACTAddinResources
    {
        #region Resources

        public string ACT
        {
            get { return GlobalResources.ACT; }

        }

        public string ACTFolder
        {
            get { return GlobalResources.ActFolder; }

        }

        public string ACTWordTemplateName
        {
            get { return GlobalResources.ACTWordTemplateName; }

        }

        /// <summary>
        /// Returns the resource under its existing spelling, with the triple "s" kept to match the
        /// interface member.
        /// </summary>
        public string NoAddresssBooksMessage
        {
            get { return GlobalResources.NoAddresssBooksMessage; }

        }

        public string NoContactsNotification
        {
            get { return GlobalResources.NoContactsNotification; }

        }

        public string QuickAttachMessage
        {
            get { return GlobalResources.QuickAttachMessage; }
        }

        public string HistoryComboLabelString
        {
            get { return GlobalResources.HistoryComboLabelString; }
        }

        public string HistoryComboToolTipString
        {
            get { return GlobalResources.HistoryComboToolTipString; }
        }

        public string DoNotRecordHistoryString
        {
            get { return GlobalResources.DoNotRecordHistoryString; }
        }

        /// <summary>
        /// The DTS and DTSM variants are separate resource strings and are used as
        /// history-recording choices.
        /// </summary>
        public string RecordHistoryDTSString
        {
            get { return GlobalResources.RecordHistoryDTSString; }
        }

        public string RecordHistoryDTSMString
        {
            get { return GlobalResources.RecordHistoryDTSMString; }
        }

        /// <summary>
        /// Option text for recording email history as an attachment.
        /// </summary>
        public string RecordHistoryAsAttachmentString
        {
            get { return GlobalResources.RecordHistoryAsAttachmentString; }
        }
				
        /// <summary>
        /// Private and Public return the labels for the two history-visibility choices.
        /// </summary>
        public string Private
        {
            get { return GlobalResources.Private; }
        }

        public string Public
        {
            get { return GlobalResources.Public; }
        }

        public string AttachToActString
        {
            get { return GlobalResources.AttachToActString; }
        }

        /// <summary>
        /// Also returned by CreateContactButtonCaption, so both places show the same text.
        /// </summary>
        public string ButtonCaption
        {
            get { return GlobalResources.ButtonCaption; }
        }
        
        /// <summary>
        /// Class name string for the options page; its value comes from resources, not from code.
        /// </summary>
        public string OptionsPageClassName
        {
            get { return GlobalResources.OptionsPageClassName; }
        }

        public string OptionsPageTitle
        {
            get { return GlobalResources.OptionsPageTitle; }
        }
        #endregion

        #region GUIDs

        /// <summary>
        /// Tag strings that identify toolbars and the product; they are read from resources, so
        /// changing them there changes how the host finds its controls.
        /// </summary>
        public string ToolsToolbarTagName
        {
            get { return GlobalResources.ToolsToolbarTagName; }
        }

        public string StandardToolbarTagName
        {
            get { return GlobalResources.StandardToolbarTagName; }
        }
	
        public string ProductTagName
        {
            get { return GlobalResources.ProductTagName; }
        }

        #endregion

        #region Release 13 new buttons
        
        /// <summary>
        /// Caption and tooltip both return GlobalResources.SyncContacts.
        /// </summary>
        public string SyncContactsButtonCaption
        {
            get { return GlobalResources.SyncContacts; }
        }

        public string SyncContactsButtonToolTip
        {
            get { return GlobalResources.SyncContacts; }
        }

        /// <summary>
        /// Calls ImageManager on each read with a fixed icon name at 16 pixels; any caching is left
        /// to ImageManager.
        /// </summary>
        public Image SyncContactsButtonImage
        {
            get { return ImageManager.GetImageFromIco("outlook_contact_sync.ico", ImageSize.X16); }
        }

        /// <summary>
        /// Each button image has a matching mask icon whose name adds "_mask".
        /// </summary>
        public Image SyncContactsButtonMask
        {
            get { return ImageManager.GetImageFromIco("outlook_contact_sync_mask.ico", ImageSize.X16); }
        }
        
        public string SyncContactsTag
        {
            get { return GlobalResources.SyncContactsTag; }
        }

        /// <summary>
        /// Caption and tooltip both return GlobalResources.SyncCalendar.
        /// </summary>
        public string SyncCalendarButtonCaption
        {
            get { return GlobalResources.SyncCalendar; }
        }

        public string SyncCalendarButtonToolTip
        {
            get { return GlobalResources.SyncCalendar; }
        }

        public Image SyncCalendarButtonImage
        {
            get { return ImageManager.GetImageFromIco("outlook_calendar_sync.ico", ImageSize.X16); }
        }

        public Image SyncCalendarButtonMask
        {
            get { return ImageManager.GetImageFromIco("outlook_calendar_sync_mask.ico", ImageSize.X16); }
        }
        
        public string SyncCalendarTag
        {
            get { return GlobalResources.SyncCalendarTag; }
        }

        /// <summary>
        /// Unlike the sync buttons, Quick Attach has separate caption and tooltip resources.
        /// </summary>
        public string QuickAttachButtonCaption
        {
            get { return GlobalResources.QuickAttachBtnCaption; }
        }
        
        public string QuickAttachButtonToolTip
        {
            get { return GlobalResources.QuickAttachBtnTooltip; }
        }

        public Image QuickAttachButtonImage
        {
            // Uses the fully qualified ImageManager name; it resolves to the same class as the
            // other image getters.
            get { return Act.Shared.Images.ImageManager.GetImageFromIco("quick_attach.ico", ImageSize.X16); }
        }

        public Image QuickAttachButtonMask
        {
            get { return Act.Shared.Images.ImageManager.GetImageFromIco("quick_attach_mask.ico", ImageSize.X16); }
        }
        
        public string QuickAttachTag
        {
            get { return GlobalResources.QuickAttachTag; }
        }
        
        /// <summary>
        /// Caption and tooltip both reuse AttachToActString, which is the same text that
        /// AttachToActString returns above.
        /// </summary>
        public string AttachToContactButtonCaption
        {
            get { return GlobalResources.AttachToActString; }
        }

        public string AttachToContactButtonToolTip
        {
            get { return GlobalResources.AttachToActString; }
        }

        public Image AttachToContactButtonImage
        {
            get { return ImageManager.GetImageFromIco("attach_to_act_contacts.ico", ImageSize.X16); }
        }

        public Image AttachToContactButtonMask
        {
            get { return ImageManager.GetImageFromIco("attach_to_act_contacts_mask.ico", ImageSize.X16); }
        }
        
        public string AttachToContactTag
        {
            get { return GlobalResources.AttachToContactTag; }
        }

        public string CreateContactButtonCaption
        {
            get { return GlobalResources.ButtonCaption; }
        }

        /// <summary>
        /// Tooltip has its own resource, while the caption reuses ButtonCaption.
        /// </summary>
        public string CreateContactButtonToolTip
        {
            get { return GlobalResources.ButtonToolTip; }
        }

        public Image CreateContactButtonImage
        {
            get { return ImageManager.GetImageFromIco("createcontact_email.ico", ImageSize.X16); }
        }
        
        public Image CreateContactButtonMask
        {
            get { return ImageManager.GetImageFromIco("createcontact_email_mask.ico", ImageSize.X16); }
        }

        public string CreateContactTag
        {
            get { return GlobalResources.CreateContactTag; }
        }
        /// <summary>
        /// Caption and tooltip both return GlobalResources.CreateActActivity.
        /// </summary>
        public string CreateActivityButtonCaption
        {
            get { return GlobalResources.CreateActActivity; }
        }

        public string CreateActivityButtonToolTip
        {
            get { return GlobalResources.CreateActActivity; }
        }

        public Image CreateActivityButtonImage
        {
            get { return ImageManager.GetImageFromIco("meeting.ico", ImageSize.X16); }
        }

        public Image CreateActivityButtonMask
        {
            get { return ImageManager.GetImageFromIco("meeting_mask.ico", ImageSize.X16); }
        }

        /// <summary>
        /// Tag the host uses for the create-activity button.
        /// </summary>
        public string CreateActivityTag
        {
            get { return GlobalResources.CreateActivityTag; }
        }


        #endregion
    }
}
