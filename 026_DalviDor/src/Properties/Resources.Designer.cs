namespace DalviDor.Properties {
    /// <summary>
    ///  This is a string resource file
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// A resources class constructor
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DalviDor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Address Book.
        /// </summary>
        internal static string ActAddressBook_Title {
            get {
                return ResourceManager.GetString("ActAddressBook_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Your Act! activity was created..
        /// </summary>
        internal static string ActivityCreated {
            get {
                return ResourceManager.GetString("ActivityCreated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The Act! for Outlook Add-In does not support recurring appointments.  Please repair the installation and connect to a version of Act! Premier 2012 or newer..
        /// </summary>
        internal static string ActivityRecurrenceNotSupported {
            get {
                return ResourceManager.GetString("ActivityRecurrenceNotSupported", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Your Act! activity has been updated..
        /// </summary>
        internal static string ActivityUpdated {
            get {
                return ResourceManager.GetString("ActivityUpdated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Log this Email As:.
        /// </summary>
        internal static string ActMailComposeRibbon_button1 {
            get {
                return ResourceManager.GetString("ActMailComposeRibbon_button1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Activity History Combobox Select.
        /// </summary>
        internal static string ActMailComposeRibbon_cboActHistory {
            get {
                return ResourceManager.GetString("ActMailComposeRibbon_cboActHistory", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This Email.
        /// </summary>
        internal static string ActMailComposeRibbon_Group {
            get {
                return ResourceManager.GetString("ActMailComposeRibbon_Group", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Act!.
        /// </summary>
        internal static string ActRibbon_act {
            get {
                return ResourceManager.GetString("ActRibbon_act", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Activities.
        /// </summary>
        internal static string ActRibbon_Activities {
            get {
                return ResourceManager.GetString("ActRibbon_Activities", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Attach._ToContacts.
        /// </summary>
        internal static string ActRibbon_AttachContacts {
            get {
                return ResourceManager.GetString("ActRibbon_AttachContacts", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Attach history to all related contacts and person contacts at the same company as the contacts for the email message displayed..
        /// </summary>
        internal static string ActRibbon_AttachContactsTip {
            get {
                return ResourceManager.GetString("ActRibbon_AttachContactsTip", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Learn More.
        /// </summary>
        internal static string ActRibbon_btnLearnMore {
            get {
                return ResourceManager.GetString("ActRibbon_btnLearnMore", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Change the preferences governing the behaviour of the ribbon in Outlook..
        /// </summary>
        internal static string ActRibbon_ChangePreferences {
            get {
                return ResourceManager.GetString("ActRibbon_ChangePreferences", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The related email address has been successfully attached..
        /// </summary>
        internal static string ActRibbon_ContactCreated {
            get {
                return ResourceManager.GetString("ActRibbon_ContactCreated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create Activity.
        /// </summary>
        internal static string ActRibbon_Create {
            get {
                return ResourceManager.GetString("ActRibbon_Create", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create Activity in Act!.
        /// </summary>
        internal static string ActRibbon_CreateActivity {
            get {
                return ResourceManager.GetString("ActRibbon_CreateActivity", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add Email To Contact.
        /// </summary>
        internal static string ActRibbon_CreateContact {
            get {
                return ResourceManager.GetString("ActRibbon_CreateContact", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to  ()Click to attach the email messages email address to a contact in Act!..
        /// </summary>
        internal static string ActRibbon_CreateContact_Tip {
            get {
                return ResourceManager.GetString("ActRibbon_CreateContact_Tip", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed Add Email To Contact.
        /// </summary>
        internal static string ActRibbon_FailContact {
            get {
                return ResourceManager.GetString("ActRibbon_FailContact", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Act! Info.
        /// </summary>
        internal static string ActRibbon_grpInfo {
            get {
                return ResourceManager.GetString("ActRibbon_grpInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to History was created from email for all contacts associated with the email message from the sender of the email..
        /// </summary>
        internal static string ActRibbon_HistoryCreated {
            get {
                return ResourceManager.GetString("ActRibbon_HistoryCreated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Loading....
        /// </summary>
        internal static string ActRibbon_lblLoading {
            get {
                return ResourceManager.GetString("ActRibbon_lblLoading", resourceCulture);
            }
        }

        internal static string ActRibbon_LearnMoreURL {
            get {
                return ResourceManager.GetString("ActRibbon_LearnMoreURL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to There were no contacts matching the selected email..
        /// </summary>
        internal static string ActRibbon_NoContactsMatched {
            get {
                return ResourceManager.GetString("ActRibbon_NoContactsMatched", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No history was created for this email..
        /// </summary>
        internal static string ActRibbon_NoHistCreated {
            get {
                return ResourceManager.GetString("ActRibbon_NoHistCreated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No History.
        /// </summary>
        internal static string ActRibbon_NoHistoryShort {
            get {
                return ResourceManager.GetString("ActRibbon_NoHistoryShort", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Preferences.
        /// </summary>
        internal static string ActRibbon_Preferences {
            get {
                return ResourceManager.GetString("ActRibbon_Preferences", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Your preferences have been saved.
        /// </summary>
        internal static string ActRibbon_PrefsSaved {
            get {
                return ResourceManager.GetString("ActRibbon_PrefsSaved", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Attach Email.
        /// </summary>
        internal static string ActRibbon_QuickAttach {
            get {
                return ResourceManager.GetString("ActRibbon_QuickAttach", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Log Email to History Cannot Run Until An Email Message Is Selected.
        /// </summary>
        internal static string ActRibbon_QuickAttach_EmailMustBeSelected {
            get {
                return ResourceManager.GetString("ActRibbon_QuickAttach_EmailMustBeSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to  Attaches the email message selected with a Contact History Record..
        /// </summary>
        internal static string ActRibbon_QuickAttachTip {
            get {
                return ResourceManager.GetString("ActRibbon_QuickAttachTip", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please select a single item by clicking on a single email in your Inbox and try again..
        /// </summary>
        internal static string ActRibbon_SelectOneItem {
            get {
                return ResourceManager.GetString("ActRibbon_SelectOneItem", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The related email address has been successfully attached..
        /// </summary>
        internal static string ActRibbon_SenderExcluded {
            get {
                return ResourceManager.GetString("ActRibbon_SenderExcluded", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sync Now.
        /// </summary>
        internal static string ActRibbon_SyncNow {
            get {
                return ResourceManager.GetString("ActRibbon_SyncNow", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Icon).
        /// </summary>
        internal static System.Drawing.Bitmap addBook3 {
            get {
                object obj = ResourceManager.GetObject("addBook3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        internal static System.Drawing.Bitmap attach_to_act_contacts {
            get {
                object obj = ResourceManager.GetObject("attach_to_act_contacts", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Activity and History Creation are disabled in preferences when attaching to contacts..
        /// </summary>
        internal static string Attach_To_Contacts_History_Disabled {
            get {
                return ResourceManager.GetString("Attach_To_Contacts_History_Disabled", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Attach Activities and History to Contacts Disabled.
        /// </summary>
        internal static string Attach_To_Contacts_History_Disabled_Caption {
            get {
                return ResourceManager.GetString("Attach_To_Contacts_History_Disabled_Caption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Attach to Contacts failed because this email message has no contacts..
        /// </summary>
        internal static string Attach_To_Contacts_Select_Error {
            get {
                return ResourceManager.GetString("Attach_To_Contacts_Select_Error", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to There are no contacts in this email..
        /// </summary>
        internal static string Attach_To_Contacts_Select_Header {
            get {
                return ResourceManager.GetString("Attach_To_Contacts_Select_Header", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Contact History Activities Created.
        /// </summary>
        internal static string Attach_To_Contacts_Toast_Header {
            get {
                return ResourceManager.GetString("Attach_To_Contacts_Toast_Header", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon AttachToContact {
            get {
                object obj = ResourceManager.GetObject("AttachToContact", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Your Act! Cloud credentials indicated an incorrect username or password for this database, please try again..
        /// </summary>
        internal static string BadCredentials {
            get {
                return ResourceManager.GetString("BadCredentials", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create Act! Contact.
        /// </summary>
        internal static string btnCreateContact {
            get {
                return ResourceManager.GetString("btnCreateContact", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Show/Hide the Act! pane within Outlook.
        /// </summary>
        internal static string btnToggleBar {
            get {
                return ResourceManager.GetString("btnToggleBar", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Business Address.
        /// </summary>
        internal static string BusinessAddressTab {
            get {
                return ResourceManager.GetString("BusinessAddressTab", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string CancelButton {
            get {
                return ResourceManager.GetString("CancelButton", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to  Ribbon_Label.
        /// </summary>
        internal static string Caption {
            get {
                return ResourceManager.GetString("Caption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Act! for Outlook.
        /// </summary>
        internal static string Caption_Title_ActForOutlook {
            get {
                return ResourceManager.GetString("Caption_Title_ActForOutlook", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to  This message will only appear if housekeeping could not find the task pane when it closed the related inspector window.
        /// </summary>
        internal static string Close_TaskPane_Error_Message {
            get {
                return ResourceManager.GetString("Close_TaskPane_Error_Message", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Companies.
        /// </summary>
        internal static string Companies {
            get {
                return ResourceManager.GetString("Companies", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Contact Card.
        /// </summary>
        internal static string ContactCard {
            get {
                return ResourceManager.GetString("ContactCard", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Activity Created for Each Contact.
        /// </summary>
        internal static string Create_Activity_Toast_Header {
            get {
                return ResourceManager.GetString("Create_Activity_Toast_Header", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The email address for this contact exists on that contact..
        /// </summary>
        internal static string Create_Contact_Exists_Toast {
            get {
                return ResourceManager.GetString("Create_Contact_Exists_Toast", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Contact was created.
        /// </summary>
        internal static string Create_Contact_Toast_Header {
            get {
                return ResourceManager.GetString("Create_Contact_Toast_Header", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Subject, Messsage.
        /// </summary>
        internal static string Create_History_All {
            get {
                return ResourceManager.GetString("Create_History_All", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Subject and Message.
        /// </summary>
        internal static string Create_History_Subject_Message {
            get {
                return ResourceManager.GetString("Create_History_Subject_Message", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to History Subject Only.
        /// </summary>
        internal static string Create_History_Subject_Only {
            get {
                return ResourceManager.GetString("Create_History_Subject_Only", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon CreateContact {
            get {
                object obj = ResourceManager.GetObject("CreateContact", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        internal static System.Drawing.Bitmap createcontact_email {
            get {
                object obj = ResourceManager.GetObject("createcontact_email", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create History.
        /// </summary>
        internal static string CreateHistory {
            get {
                return ResourceManager.GetString("CreateHistory", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add Bcc.
        /// </summary>
        internal static string EmailRecipientControl_AddBccButton_Content {
            get {
                return ResourceManager.GetString("EmailRecipientControl_AddBccButton_Content", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add Cc.
        /// </summary>
        internal static string EmailRecipientControl_AddCcButton_Content {
            get {
                return ResourceManager.GetString("EmailRecipientControl_AddCcButton_Content", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add To.
        /// </summary>
        internal static string EmailRecipientControl_AddToButton_Content {
            get {
                return ResourceManager.GetString("EmailRecipientControl_AddToButton_Content", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clear.
        /// </summary>
        internal static string EmailRecipientControl_ClearButton_Content {
            get {
                return ResourceManager.GetString("EmailRecipientControl_ClearButton_Content", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Explorer.
        /// </summary>
        internal static string Explorer {
            get {
                return ResourceManager.GetString("Explorer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Extension.
        /// </summary>
        internal static string ExtensionLabel {
            get {
                return ResourceManager.GetString("ExtensionLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        internal static string FailedToConnectDialog_BtnClose_Text {
            get {
                return ResourceManager.GetString("FailedToConnectDialog_BtnClose_Text", resourceCulture);
            }
        }

        internal static string FailedToConnectDialog_lblMessage_Text {
            get {
                return ResourceManager.GetString("FailedToConnectDialog_lblMessage_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Act! for Outlook.
        /// </summary>
        internal static string FailedToConnectDialog_Title_Text {
            get {
                return ResourceManager.GetString("FailedToConnectDialog_Title_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Groups.
        /// </summary>
        internal static string Groups {
            get {
                return ResourceManager.GetString("Groups", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Icon).
        /// </summary>
        internal static System.Drawing.Bitmap icon_info_info_grey {
            get {
                object obj = ResourceManager.GetObject("icon-info-info-grey", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        internal static System.Drawing.Bitmap logo {
            get {
                object obj = ResourceManager.GetObject("logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Message_APIFailureToConnect {
            get {
                return ResourceManager.GetString("Message_APIFailureToConnect", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to In Outlook, set your preferences using Act! -&gt; Preferences -&gt; Preferences..
        /// </summary>
        internal static string MsgSetupPrefs {
            get {
                return ResourceManager.GetString("MsgSetupPrefs", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Act! for Outlook.
        /// </summary>
        internal static string MsgTitle {
            get {
                return ResourceManager.GetString("MsgTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create New Contact.
        /// </summary>
        internal static string NewContactTitle {
            get {
                return ResourceManager.GetString("NewContactTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No attachments selected.
        /// </summary>
        internal static string NoContactsSelectedMsg {
            get {
                return ResourceManager.GetString("NoContactsSelectedMsg", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string OKButton {
            get {
                return ResourceManager.GetString("OKButton", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Password Cancel.
        /// </summary>
        internal static string PasswordCancel {
            get {
                return ResourceManager.GetString("PasswordCancel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Phone and Email.
        /// </summary>
        internal static string PhoneEmailTab {
            get {
                return ResourceManager.GetString("PhoneEmailTab", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Act! Preferences Saved.
        /// </summary>
        internal static string Prefs_Save_Toast_Header {
            get {
                return ResourceManager.GetString("Prefs_Save_Toast_Header", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Priority.
        /// </summary>
        internal static string PriorityLabelText {
            get {
                return ResourceManager.GetString("PriorityLabelText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Private.
        /// </summary>
        internal static string PrivateCheck {
            get {
                return ResourceManager.GetString("PrivateCheck", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        internal static System.Drawing.Bitmap quick_attach {
            get {
                object obj = ResourceManager.GetObject("quick_attach", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Log Email to History.
        /// </summary>
        internal static string ReadMail {
            get {
                return ResourceManager.GetString("ReadMail", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Active Database Settings.
        /// </summary>
        internal static string Ribbon_ActiveDatabaseSettings_Caption {
            get {
                return ResourceManager.GetString("Ribbon_ActiveDatabaseSettings_Caption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Information.
        /// </summary>
        internal static string Ribbon_Information_Caption {
            get {
                return ResourceManager.GetString("Ribbon_Information_Caption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select Database.
        /// </summary>
        internal static string Ribbon_SelectDatabase_Caption {
            get {
                return ResourceManager.GetString("Ribbon_SelectDatabase_Caption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select or add databases.
        /// </summary>
        internal static string Ribbon_SelectDatabase_Tooltip {
            get {
                return ResourceManager.GetString("Ribbon_SelectDatabase_Tooltip", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        internal static string SaveBtn {
            get {
                return ResourceManager.GetString("SaveBtn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        internal static System.Drawing.Bitmap sidebar_right_icon_black_34px {
            get {
                object obj = ResourceManager.GetObject("sidebar_right_icon_black_34px", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon SynchronizeNow {
            get {
                object obj = ResourceManager.GetObject("SynchronizeNow", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Activity Updated in the Act! Calendar.
        /// </summary>
        internal static string UpdateActivityCaption {
            get {
                return ResourceManager.GetString("UpdateActivityCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        internal static System.Drawing.Bitmap userImage {
            get {
                object obj = ResourceManager.GetObject("userImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
