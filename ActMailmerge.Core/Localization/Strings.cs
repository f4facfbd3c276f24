using System.Globalization;
using System.Resources;

namespace ActMailmerge.Localization
{
    /// <summary>The add-on's texts (Strings.resx), in the current UI culture.</summary>
    public static class Strings
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager
        {
            get { return resourceManager ?? (resourceManager = new ResourceManager("ActMailmerge.Localization.Strings", typeof(Strings).Assembly)); }
        }

        public static CultureInfo Culture { get; set; }

        public static string ActMailmergePlugin_Init_Email_Message => ResourceManager.GetString("ActMailmergePlugin_Init_Email_Message", Culture);
        public static string ActMailmergePlugin_Init_Email_Settings => ResourceManager.GetString("ActMailmergePlugin_Init_Email_Settings", Culture);
        public static string ActMailmergePlugin_Init_Fax_Cover_Page => ResourceManager.GetString("ActMailmergePlugin_Init_Fax_Cover_Page", Culture);
        public static string ActMailmergePlugin_Init_Letter => ResourceManager.GetString("ActMailmergePlugin_Init_Letter", Culture);
        public static string ActMailmergePlugin_Init_Mail_Merge => ResourceManager.GetString("ActMailmergePlugin_Init_Mail_Merge", Culture);
        public static string ActMailmergePlugin_Init_Manage_Templates => ResourceManager.GetString("ActMailmergePlugin_Init_Manage_Templates", Culture);
        public static string ActMailmergePlugin_Init_Memo => ResourceManager.GetString("ActMailmergePlugin_Init_Memo", Culture);
        public static string ActMailmergePlugin_Init_Templates => ResourceManager.GetString("ActMailmergePlugin_Init_Templates", Culture);
        public static string ActMailmergePlugin_Init_Write => ResourceManager.GetString("ActMailmergePlugin_Init_Write", Culture);
        public static string Add => ResourceManager.GetString("Add", Culture);
        public static string CAPTION_BACK => ResourceManager.GetString("CAPTION_BACK", Culture);
        public static string CAPTION_FINISH => ResourceManager.GetString("CAPTION_FINISH", Culture);
        public static string CAPTION_NEXT => ResourceManager.GetString("CAPTION_NEXT", Culture);
        public static string CAPTION_SAVE => ResourceManager.GetString("CAPTION_SAVE", Culture);
        public static string Delete => ResourceManager.GetString("Delete", Culture);
        public static string EmailSettings_LoadStrings_Authentication_Settings => ResourceManager.GetString("EmailSettings_LoadStrings_Authentication_Settings", Culture);
        public static string EmailSettings_LoadStrings_Email_Address => ResourceManager.GetString("EmailSettings_LoadStrings_Email_Address", Culture);
        public static string EmailSettings_LoadStrings_Email_Settings => ResourceManager.GetString("EmailSettings_LoadStrings_Email_Settings", Culture);
        public static string EmailSettings_LoadStrings_Encryption => ResourceManager.GetString("EmailSettings_LoadStrings_Encryption", Culture);
        public static string EmailSettings_LoadStrings_Full_Name => ResourceManager.GetString("EmailSettings_LoadStrings_Full_Name", Culture);
        public static string EmailSettings_LoadStrings_General_Settings => ResourceManager.GetString("EmailSettings_LoadStrings_General_Settings", Culture);
        public static string EmailSettings_LoadStrings_Google => ResourceManager.GetString("EmailSettings_LoadStrings_Google", Culture);
        public static string EmailSettings_LoadStrings_Microsoft => ResourceManager.GetString("EmailSettings_LoadStrings_Microsoft", Culture);
        public static string EmailSettings_LoadStrings_None => ResourceManager.GetString("EmailSettings_LoadStrings_None", Culture);
        public static string EmailSettings_LoadStrings_Password => ResourceManager.GetString("EmailSettings_LoadStrings_Password", Culture);
        public static string EmailSettings_LoadStrings_Please_select_your_email_account_type => ResourceManager.GetString("EmailSettings_LoadStrings_Please_select_your_email_account_type", Culture);
        public static string EmailSettings_LoadStrings_Port => ResourceManager.GetString("EmailSettings_LoadStrings_Port", Culture);
        public static string EmailSettings_LoadStrings_SMTP => ResourceManager.GetString("EmailSettings_LoadStrings_SMTP", Culture);
        public static string EmailSettings_LoadStrings_SMTP_Server => ResourceManager.GetString("EmailSettings_LoadStrings_SMTP_Server", Culture);
        public static string EmailSettings_LoadStrings_SSL => ResourceManager.GetString("EmailSettings_LoadStrings_SSL", Culture);
        public static string EmailSettings_LoadStrings_Sign_in_with_your_Google_account => ResourceManager.GetString("EmailSettings_LoadStrings_Sign_in_with_your_Google_account", Culture);
        public static string EmailSettings_LoadStrings_Sign_in_with_your_Microsoft_account => ResourceManager.GetString("EmailSettings_LoadStrings_Sign_in_with_your_Microsoft_account", Culture);
        public static string EmailSettings_LoadStrings_TLS => ResourceManager.GetString("EmailSettings_LoadStrings_TLS", Culture);
        public static string EmailSettings_LoadStrings_Test_Connection => ResourceManager.GetString("EmailSettings_LoadStrings_Test_Connection", Culture);
        public static string EmailSettings_LoadStrings_Username => ResourceManager.GetString("EmailSettings_LoadStrings_Username", Culture);
        public static string EmailSettings_btnSave_Click_alert___0____ => ResourceManager.GetString("EmailSettings_btnSave_Click_alert___0____", Culture);
        public static string EmailSettings_btnTestGoogle_Click_Test_failed__Please_check_your_email_settings_and_try_again => ResourceManager.GetString("EmailSettings_btnTestGoogle_Click_Test_failed__Please_check_your_email_settings_and_try_again", Culture);
        public static string EmailSettings_btnTestGoogle_Click_Test_successful_ => ResourceManager.GetString("EmailSettings_btnTestGoogle_Click_Test_successful_", Culture);
        public static string FileAttachments => ResourceManager.GetString("FileAttachments", Culture);
        public static string GenericMerge_LoadStrings_Mail_Merge => ResourceManager.GetString("GenericMerge_LoadStrings_Mail_Merge", Culture);
        public static string GenericMerge_LoadStrings_Please_wait___ => ResourceManager.GetString("GenericMerge_LoadStrings_Please_wait___", Culture);
        public static string GenericMerge_OutputHtmlWithDownloadAndClose_Download_Complete => ResourceManager.GetString("GenericMerge_OutputHtmlWithDownloadAndClose_Download_Complete", Culture);
        public static string GenericMerge_OutputHtmlWithDownloadAndClose_This_window_will_close_automatically_in_a_moment___ => ResourceManager.GetString("GenericMerge_OutputHtmlWithDownloadAndClose_This_window_will_close_automatically_in_a_moment___", Culture);
        public static string GenericMerge_OutputHtmlWithDownloadAndClose_Your_download_is_complete_ => ResourceManager.GetString("GenericMerge_OutputHtmlWithDownloadAndClose_Your_download_is_complete_", Culture);
        public static string MailMerge_ASPxCallback1_Callback_Initializing_mail_merge_process___ => ResourceManager.GetString("MailMerge_ASPxCallback1_Callback_Initializing_mail_merge_process___", Culture);
        public static string MailMerge_Bg_DoWork_Processing_Contact___0_ => ResourceManager.GetString("MailMerge_Bg_DoWork_Processing_Contact___0_", Culture);
        public static string MailMerge_InitEmail_It_appears_you_have_not_yet_configured_your_email_account_settings__To_set_up_your_account__please_click_Tools___Preferences___E_mail___Configure_Mail_Server => ResourceManager.GetString("MailMerge_InitEmail_It_appears_you_have_not_yet_configured_your_email_account_settings__To_set_up_your_account__please_click_Tools___Preferences___E_mail___Configure_Mail_Server", Culture);
        public static string MailMerge_LoadStrings_All_details_regarding_the_mail_merge_has_been_collected__Please_press_the__Next__button_to_continue_ => ResourceManager.GetString("MailMerge_LoadStrings_All_details_regarding_the_mail_merge_has_been_collected__Please_press_the__Next__button_to_continue_", Culture);
        public static string MailMerge_LoadStrings_BCC_Addresses => ResourceManager.GetString("MailMerge_LoadStrings_BCC_Addresses", Culture);
        public static string MailMerge_LoadStrings_Browse___ => ResourceManager.GetString("MailMerge_LoadStrings_Browse___", Culture);
        public static string MailMerge_LoadStrings_CC_Addresses => ResourceManager.GetString("MailMerge_LoadStrings_CC_Addresses", Culture);
        public static string MailMerge_LoadStrings_CC_BCC_Settings => ResourceManager.GetString("MailMerge_LoadStrings_CC_BCC_Settings", Culture);
        public static string MailMerge_LoadStrings_Confirmation => ResourceManager.GetString("MailMerge_LoadStrings_Confirmation", Culture);
        public static string MailMerge_LoadStrings_Contact_Settings => ResourceManager.GetString("MailMerge_LoadStrings_Contact_Settings", Culture);
        public static string MailMerge_LoadStrings_Download_File => ResourceManager.GetString("MailMerge_LoadStrings_Download_File", Culture);
        public static string MailMerge_LoadStrings_Email_Options => ResourceManager.GetString("MailMerge_LoadStrings_Email_Options", Culture);
        public static string MailMerge_LoadStrings_Email_Subject => ResourceManager.GetString("MailMerge_LoadStrings_Email_Subject", Culture);
        public static string MailMerge_LoadStrings_History_Settings => ResourceManager.GetString("MailMerge_LoadStrings_History_Settings", Culture);
        public static string MailMerge_LoadStrings_Mail_Merge => ResourceManager.GetString("MailMerge_LoadStrings_Mail_Merge", Culture);
        public static string MailMerge_LoadStrings_Mail_merge_is_now_being_performed__Please_wait___ => ResourceManager.GetString("MailMerge_LoadStrings_Mail_merge_is_now_being_performed__Please_wait___", Culture);
        public static string MailMerge_LoadStrings_Merge_Type => ResourceManager.GetString("MailMerge_LoadStrings_Merge_Type", Culture);
        public static string MailMerge_LoadStrings_Performing_mail_merge => ResourceManager.GetString("MailMerge_LoadStrings_Performing_mail_merge", Culture);
        public static string MailMerge_LoadStrings_Please_select_a_valid_record_from_the_list_ => ResourceManager.GetString("MailMerge_LoadStrings_Please_select_a_valid_record_from_the_list_", Culture);
        public static string MailMerge_LoadStrings_Please_select_the_Contacts_for_the_mail_merge => ResourceManager.GetString("MailMerge_LoadStrings_Please_select_the_Contacts_for_the_mail_merge", Culture);
        public static string MailMerge_LoadStrings_Please_select_the_record_you_wish_to_use_with_the_mail_merge => ResourceManager.GetString("MailMerge_LoadStrings_Please_select_the_record_you_wish_to_use_with_the_mail_merge", Culture);
        public static string MailMerge_LoadStrings_Record_History => ResourceManager.GetString("MailMerge_LoadStrings_Record_History", Culture);
        public static string MailMerge_LoadStrings_Template => ResourceManager.GetString("MailMerge_LoadStrings_Template", Culture);
        public static string MailMerge_LoadStrings_Template_Settings => ResourceManager.GetString("MailMerge_LoadStrings_Template_Settings", Culture);
        public static string MailMerge_LoadStrings_The_mail_merge_process_has_been_completed_successfully_ => ResourceManager.GetString("MailMerge_LoadStrings_The_mail_merge_process_has_been_completed_successfully_", Culture);
        public static string MailMerge_LoadStrings_You_may_click_the_Finish_button_to_return_to_the_previous_page_ => ResourceManager.GetString("MailMerge_LoadStrings_You_may_click_the_Finish_button_to_return_to_the_previous_page_", Culture);
        public static string MailMerge_LoadStrings__Separate_multiple_email_addresses_with_comma_or_semicolon_ => ResourceManager.GetString("MailMerge_LoadStrings__Separate_multiple_email_addresses_with_comma_or_semicolon_", Culture);
        public static string MailMerge_Page_Load_All_Contacts => ResourceManager.GetString("MailMerge_Page_Load_All_Contacts", Culture);
        public static string MailMerge_Page_Load_Attach_document_to_history => ResourceManager.GetString("MailMerge_Page_Load_Attach_document_to_history", Culture);
        public static string MailMerge_Page_Load_Current_Contact => ResourceManager.GetString("MailMerge_Page_Load_Current_Contact", Culture);
        public static string MailMerge_Page_Load_Current_Contact_Lookup => ResourceManager.GetString("MailMerge_Page_Load_Current_Contact_Lookup", Culture);
        public static string MailMerge_Page_Load_Email => ResourceManager.GetString("MailMerge_Page_Load_Email", Culture);
        public static string MailMerge_Page_Load_Email_subject => ResourceManager.GetString("MailMerge_Page_Load_Email_subject", Culture);
        public static string MailMerge_Page_Load_Email_subject_and_body => ResourceManager.GetString("MailMerge_Page_Load_Email_subject_and_body", Culture);
        public static string MailMerge_Page_Load_No => ResourceManager.GetString("MailMerge_Page_Load_No", Culture);
        public static string MailMerge_Page_Load_Selected_Company => ResourceManager.GetString("MailMerge_Page_Load_Selected_Company", Culture);
        public static string MailMerge_Page_Load_Selected_Group => ResourceManager.GetString("MailMerge_Page_Load_Selected_Group", Culture);
        public static string MailMerge_Page_Load_Word => ResourceManager.GetString("MailMerge_Page_Load_Word", Culture);
        public static string MailMerge_RecordHistory_History_recorded => ResourceManager.GetString("MailMerge_RecordHistory_History_recorded", Culture);
        public static string MailMerge_RecordHistory_Recording_History___ => ResourceManager.GetString("MailMerge_RecordHistory_Recording_History___", Culture);
        public static string MailMerge_SendEmailToContact_Contact_does_not_have_an_email_address__Skipping___ => ResourceManager.GetString("MailMerge_SendEmailToContact_Contact_does_not_have_an_email_address__Skipping___", Culture);
        public static string MailMerge_SendEmailToContact_Email_sent_ => ResourceManager.GetString("MailMerge_SendEmailToContact_Email_sent_", Culture);
        public static string MailMerge_SendEmailToContact_Sending_email_to__ => ResourceManager.GetString("MailMerge_SendEmailToContact_Sending_email_to__", Culture);
        public static string Please_select_a_valid_template_ => ResourceManager.GetString("Please_select_a_valid_template_", Culture);
        public static string TemplateConverter_ConvertAdtFiles_Processed_file___ => ResourceManager.GetString("TemplateConverter_ConvertAdtFiles_Processed_file___", Culture);
        public static string TemplateConverter_LoadStrings_Converting_Templates => ResourceManager.GetString("TemplateConverter_LoadStrings_Converting_Templates", Culture);
        public static string TemplateConverter_LoadStrings_Converting_templates__Please_wait___ => ResourceManager.GetString("TemplateConverter_LoadStrings_Converting_templates__Please_wait___", Culture);
        public static string TemplateConverter_LoadStrings_Overwrite_previously_converted_templates => ResourceManager.GetString("TemplateConverter_LoadStrings_Overwrite_previously_converted_templates", Culture);
        public static string TemplateConverter_LoadStrings_Template_Converter => ResourceManager.GetString("TemplateConverter_LoadStrings_Template_Converter", Culture);
        public static string TemplateConverter_LoadStrings_The_template_conversion_process_has_been_completed_successfully_ => ResourceManager.GetString("TemplateConverter_LoadStrings_The_template_conversion_process_has_been_completed_successfully_", Culture);
        public static string TemplateConverter_LoadStrings_The_template_converter_will_convert_all_existing_ADT_templates_into_the_newer_A4TPL_format__To_continue_with_the_conversion_process__please_press_Next_ => ResourceManager.GetString("TemplateConverter_LoadStrings_The_template_converter_will_convert_all_existing_ADT_templates_into_the_newer_A4TPL_format__To_continue_with_the_conversion_process__please_press_Next_", Culture);
        public static string TemplateConverter_LoadStrings_You_may_click_the_Finish_button_to_return_to_the_previous_page_ => ResourceManager.GetString("TemplateConverter_LoadStrings_You_may_click_the_Finish_button_to_return_to_the_previous_page_", Culture);
        public static string TemplateConverter_ValidateControls_Beginning_the_conversion_process___ => ResourceManager.GetString("TemplateConverter_ValidateControls_Beginning_the_conversion_process___", Culture);
        public static string YouMayOptionallyIncludeAttachmentsInYourEmailBelow => ResourceManager.GetString("YouMayOptionallyIncludeAttachmentsInYourEmailBelow", Culture);
    }
}
