namespace ValroTix.Lang {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Strings {
        
        /// <summary>
        ///   Looks up a localized string similar to Leverage the equity in your prime property with our Prime Property Equity Loan! Access funds for your goals with competitive rates and favorable terms..
        /// </summary>
        public static string DemoDataHelper_AddDemoData_Prime_Property_Equity_Loan__Leverage_the_equity_in_your_prime_property_with_our_Prime_Property_Equity_Loan__Access_funds_for_your_goals_with_competitive_rates_and_favorable_terms_ {
            get {
                return ResourceManager.GetString("DemoDataHelper_AddDemoData_Prime_Property_Equity_Loan__Leverage_the_equity_in_your_prime_pr" +
                        "operty_with_our_Prime_Property_Equity_Loan__Access_funds_for_your_goals_with_co" +
                        "mpetitive_rates_and_favorable_terms_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quarterly.
        /// </summary>
        public static string DemoDataHelper_AddDemoData_Quarterly {
            get {
                return ResourceManager.GetString("DemoDataHelper_AddDemoData_Quarterly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Semi-annually.
        /// </summary>
        public static string DemoDataHelper_AddDemoData_Semi_annually {
            get {
                return ResourceManager.GetString("DemoDataHelper_AddDemoData_Semi_annually", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you really wish to delete the layout?.
        /// </summary>
        public static string DesignLayoutForm_lnkDeleteTable_Click_Do_you_really_wish_to_delete_the_layout__ {
            get {
                return ResourceManager.GetString("DesignLayoutForm_lnkDeleteTable_Click_Do_you_really_wish_to_delete_the_layout__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy of .
        /// </summary>
        public static string DesignLayoutForm_lnkDuplicateLayout_Click_Copy_of_ {
            get {
                return ResourceManager.GetString("DesignLayoutForm_lnkDuplicateLayout_Click_Copy_of_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Available Layouts.
        /// </summary>
        public static string DesignLayoutForm_LoadLanguageStrings_Available_Layouts {
            get {
                return ResourceManager.GetString("DesignLayoutForm_LoadLanguageStrings_Available_Layouts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create Layout.
        /// </summary>
        public static string DesignLayoutForm_LoadLanguageStrings_Create_Layout {
            get {
                return ResourceManager.GetString("DesignLayoutForm_LoadLanguageStrings_Create_Layout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Layout.
        /// </summary>
        public static string DesignLayoutForm_LoadLanguageStrings_Delete_Layout {
            get {
                return ResourceManager.GetString("DesignLayoutForm_LoadLanguageStrings_Delete_Layout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Design Layouts.
        /// </summary>
        public static string DesignLayoutForm_LoadLanguageStrings_Design_Layouts {
            get {
                return ResourceManager.GetString("DesignLayoutForm_LoadLanguageStrings_Design_Layouts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duplicate Layout.
        /// </summary>
        public static string DesignLayoutForm_LoadLanguageStrings_Duplicate_Layout {
            get {
                return ResourceManager.GetString("DesignLayoutForm_LoadLanguageStrings_Duplicate_Layout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Layout.
        /// </summary>
        public static string DesignLayoutForm_LoadLanguageStrings_Edit_Layout {
            get {
                return ResourceManager.GetString("DesignLayoutForm_LoadLanguageStrings_Edit_Layout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Layout Management.
        /// </summary>
        public static string DesignLayoutForm_LoadLanguageStrings_Layout_Management {
            get {
                return ResourceManager.GetString("DesignLayoutForm_LoadLanguageStrings_Layout_Management", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set as default.
        /// </summary>
        public static string DesignLayoutForm_LoadLanguageStrings_Set_as_default {
            get {
                return ResourceManager.GetString("DesignLayoutForm_LoadLanguageStrings_Set_as_default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default Layout.
        /// </summary>
        public static string DesignLayoutForm_ReloadLayouts_Default_Layout {
            get {
                return ResourceManager.GetString("DesignLayoutForm_ReloadLayouts_Default_Layout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Layout Name.
        /// </summary>
        public static string DesignLayoutForm_ReloadLayouts_Layout_Name {
            get {
                return ResourceManager.GetString("DesignLayoutForm_ReloadLayouts_Layout_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while retrieving fields for layout. Field was not found using display name. .
        /// </summary>
        public static string EditLayoutForm_dataLayoutControl1_FieldRetrieved_Error_while_retrieving_fields_for_layout__Field_was_not_found_using_display_name__ {
            get {
                return ResourceManager.GetString("EditLayoutForm_dataLayoutControl1_FieldRetrieved_Error_while_retrieving_fields_for_layo" +
                        "ut__Field_was_not_found_using_display_name__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to * Data entered in the fields below is for preview purposes only. Data on this screen will not be saved. *.
        /// </summary>
        public static string EditLayoutForm_LoadLanguageStrings___Data_entered_in_the_fields_below_is_for_preview_purposes_only__Data_on_this_screen_will_not_be_saved_ {
            get {
                return ResourceManager.GetString("EditLayoutForm_LoadLanguageStrings___Data_entered_in_the_fields_below_is_for_preview_pur" +
                        "poses_only__Data_on_this_screen_will_not_be_saved_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to * Please include at least 1 link field in the layout, such as Contacts, Companies, etc. *.
        /// </summary>
        public static string EditLayoutForm_LoadLanguageStrings___Please_include_at_least_1_link_field_in_the_layout__such_as_Contacts__Companies__etc_ {
            get {
                return ResourceManager.GetString("EditLayoutForm_LoadLanguageStrings___Please_include_at_least_1_link_field_in_the_layout_" +
                        "_such_as_Contacts__Companies__etc_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Design Layout.
        /// </summary>
        public static string EditLayoutForm_LoadLanguageStrings_Design_Layout {
            get {
                return ResourceManager.GetString("EditLayoutForm_LoadLanguageStrings_Design_Layout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Properties Window.
        /// </summary>
        public static string EditLayoutForm_LoadLanguageStrings_Show_Properties_Window {
            get {
                return ResourceManager.GetString("EditLayoutForm_LoadLanguageStrings_Show_Properties_Window", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while loading saved layout settings. .
        /// </summary>
        public static string EditLayoutForm_LoadLayout_Error_while_loading_saved_layout_settings__ {
            get {
                return ResourceManager.GetString("EditLayoutForm_LoadLayout_Error_while_loading_saved_layout_settings__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The table &apos;{0}&apos; could not be loaded. The layout editor will now exit..
        /// </summary>
        public static string EditLayoutForm_ManageTablesForm_Load_The_table__0__could_not_be_loaded__The_layout_editor_will_now_exit_ {
            get {
                return ResourceManager.GetString("EditLayoutForm_ManageTablesForm_Load_The_table__0__could_not_be_loaded__The_layout_edit" +
                        "or_will_now_exit_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &gt;&gt; Act! Fields.
        /// </summary>
        public static string EditLayoutForm_ReloadTableFields_Act_Fields {
            get {
                return ResourceManager.GetString("EditLayoutForm_ReloadTableFields_Act_Fields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Properties.
        /// </summary>
        public static string EditLayoutForm_ShowCustomizationForm_Properties {
            get {
                return ResourceManager.GetString("EditLayoutForm_ShowCustomizationForm_Properties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A layout with the same name already exists for this table. Please choose another name..
        /// </summary>
        public static string EditLayoutForm_simpleButton1_Click_A_layout_with_the_same_name_already_exists_for_this_table__Please_choose_another_name_ {
            get {
                return ResourceManager.GetString("EditLayoutForm_simpleButton1_Click_A_layout_with_the_same_name_already_exists_for_this_ta" +
                        "ble__Please_choose_another_name_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter a valid Layout name..
        /// </summary>
        public static string EditLayoutForm_simpleButton1_Click_Please_enter_a_valid_Layout_name_ {
            get {
                return ResourceManager.GetString("EditLayoutForm_simpleButton1_Click_Please_enter_a_valid_Layout_name_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occured while saving record: .
        /// </summary>
        public static string EditRecord_btnOK_Click_Error_occured_while_saving_record__ {
            get {
                return ResourceManager.GetString("EditRecord_btnOK_Click_Error_occured_while_saving_record__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The field &apos;{0}&apos; does not allow blank values..
        /// </summary>
        public static string EditRecord_btnOK_Click_The_field__0__does_not_allow_blank_values_ {
            get {
                return ResourceManager.GetString("EditRecord_btnOK_Click_The_field__0__does_not_allow_blank_values_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No default layout was found for this table. Please create a layout by navigating to Custom Tables -&gt; Manage Custom Tables -&gt; Design Layouts.
        /// </summary>
        public static string EditRecord_LoadLayout_No_default_layout_was_found_for_this_table__Please_create_a_layout_by_navigating_to_Custom_Tables___Manage_Custom_Tables___Design_Layouts_ {
            get {
                return ResourceManager.GetString("EditRecord_LoadLayout_No_default_layout_was_found_for_this_table__Please_create_a_layout" +
                        "_by_navigating_to_Custom_Tables___Manage_Custom_Tables___Design_Layouts_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to alert(&apos;The selected record was not found in the database. It may have already been deleted.&apos;); window.close();.
        /// </summary>
        public static string EditRecord_Page_Load_alert__The_selected_record_was_not_found_in_the_database__It_may_have_already_been_deleted_____window_close___ {
            get {
                return ResourceManager.GetString("EditRecord_Page_Load_alert__The_selected_record_was_not_found_in_the_database__It_may_hav" +
                        "e_already_been_deleted_____window_close___", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error saving value for the field &apos;.
        /// </summary>
        public static string EditRecord_WriteStringToAct_Error_saving_value_for_the_field__ {
            get {
                return ResourceManager.GetString("EditRecord_WriteStringToAct_Error_saving_value_for_the_field__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please close and re-open the Edit Record window in order to load the new layout..
        /// </summary>
        public static string EditRecordForm_btnApplyLayout_Click_Please_close_and_re_open_the_Edit_Record_window_in_order_to_load_the_new_layout_ {
            get {
                return ResourceManager.GetString("EditRecordForm_btnApplyLayout_Click_Please_close_and_re_open_the_Edit_Record_window_in_or" +
                        "der_to_load_the_new_layout_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Layout.
        /// </summary>
        public static string EditRecordForm_LoadLanguageStrings_Layout {
            get {
                return ResourceManager.GetString("EditRecordForm_LoadLanguageStrings_Layout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Click to edit the &apos;{0}&apos; dropdown list..
        /// </summary>
        public static string EditRecordForm_ManuallyUpdateLayoutFields_Click_to_edit_the___0___dropdown_list_ {
            get {
                return ResourceManager.GetString("EditRecordForm_ManuallyUpdateLayoutFields_Click_to_edit_the___0___dropdown_list_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit List.
        /// </summary>
        public static string EditRecordForm_ManuallyUpdateLayoutFields_Edit_List {
            get {
                return ResourceManager.GetString("EditRecordForm_ManuallyUpdateLayoutFields_Edit_List", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test Email.
        /// </summary>
        public static string EmailEngine_TestSMTPCredential_Test_Email {
            get {
                return ResourceManager.GetString("EmailEngine_TestSMTPCredential_Test_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This is a test email. If you see this message, your SMTP server settings are correct..
        /// </summary>
        public static string EmailEngine_TestSMTPCredential_This_is_a_test_email__If_you_see_this_message__your_SMTP_server_settings_are_correct_ {
            get {
                return ResourceManager.GetString("EmailEngine_TestSMTPCredential_This_is_a_test_email__If_you_see_this_message__your_SMTP_" +
                        "server_settings_are_correct_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to * This field only allows 1 record.
        /// </summary>
        public static string EntityLinkForm_btnOK_Click_1_This_field_only_allows_1_record {
            get {
                return ResourceManager.GetString("EntityLinkForm_btnOK_Click_1_This_field_only_allows_1_record", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link Records.
        /// </summary>
        public static string EntityLinkForm_LoadStrings_Link_Records {
            get {
                return ResourceManager.GetString("EntityLinkForm_LoadStrings_Link_Records", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search....
        /// </summary>
        public static string EntityLinkForm_LoadStrings_Search_ {
            get {
                return ResourceManager.GetString("EntityLinkForm_LoadStrings_Search_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search Records.
        /// </summary>
        public static string EntityLinkForm_LoadStrings_Search_Records {
            get {
                return ResourceManager.GetString("EntityLinkForm_LoadStrings_Search_Records", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected Records.
        /// </summary>
        public static string EntityLinkForm_LoadStrings_Selected_Records {
            get {
                return ResourceManager.GetString("EntityLinkForm_LoadStrings_Selected_Records", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Act! Layouts.
        /// </summary>
        public static string ExportSchemaForm_LoadStrings_Act_Layouts {
            get {
                return ResourceManager.GetString("ExportSchemaForm_LoadStrings_Act_Layouts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Additional Export Options.
        /// </summary>
        public static string ExportSchemaForm_LoadStrings_Additional_Export_Options {
            get {
                return ResourceManager.GetString("ExportSchemaForm_LoadStrings_Additional_Export_Options", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirmation.
        /// </summary>
        public static string ExportSchemaForm_LoadStrings_Confirmation {
            get {
                return ResourceManager.GetString("ExportSchemaForm_LoadStrings_Confirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dropdown List Management.
        /// </summary>
        public static string ExportSchemaForm_LoadStrings_Dropdown_List_Management {
            get {
                return ResourceManager.GetString("ExportSchemaForm_LoadStrings_Dropdown_List_Management", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export Database Schema.
        /// </summary>
        public static string ExportSchemaForm_LoadStrings_Export_Database_Schema {
            get {
                return ResourceManager.GetString("ExportSchemaForm_LoadStrings_Export_Database_Schema", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export User accounts (with blank passwords).
        /// </summary>
        public static string ExportSchemaForm_LoadStrings_Export_User_accounts__with_blank_passwords_ {
            get {
                return ResourceManager.GetString("ExportSchemaForm_LoadStrings_Export_User_accounts__with_blank_passwords_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exporting Schema.
        /// </summary>
        public static string ExportSchemaForm_LoadStrings_Exporting_Schema {
            get {
                return ResourceManager.GetString("ExportSchemaForm_LoadStrings_Exporting_Schema", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From the list below, please select the tables that you wish to export..
        /// </summary>
        public static string ExportSchemaForm_LoadStrings_From_the_list_below__please_select_the_tables_that_you_wish_to_export_ {
            get {
                return ResourceManager.GetString("ExportSchemaForm_LoadStrings_From_the_list_below__please_select_the_tables_that_you_wish" +
                        "_to_export_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Layouts to export.
        /// </summary>
        public static string ExportSchemaForm_LoadStrings_Layouts_to_export {
            get {
                return ResourceManager.GetString("ExportSchemaForm_LoadStrings_Layouts_to_export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only export dropdown list linked to the selected tables.
        /// </summary>
        public static string ExportSchemaForm_LoadStrings_Only_export_dropdown_list_linked_to_the_selected_tables {
            get {
                return ResourceManager.GetString("ExportSchemaForm_LoadStrings_Only_export_dropdown_list_linked_to_the_selected_tables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please press the Next button to export the selected tables to a schema file..
        /// </summary>
        public static string ExportSchemaForm_LoadStrings_Please_press_the_Next_button_to_export_the_selected_tables_to_a_schema_file_ {
            get {
                return ResourceManager.GetString("ExportSchemaForm_LoadStrings_Please_press_the_Next_button_to_export_the_selected_tables_" +
                        "to_a_schema_file_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a location where the schema file will be saved..
        /// </summary>
        public static string ExportSchemaForm_LoadStrings_Please_select_a_location_where_the_schema_file_will_be_saved_ {
            get {
                return ResourceManager.GetString("ExportSchemaForm_LoadStrings_Please_select_a_location_where_the_schema_file_will_be_saved_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please wait while the database schema is exported.
        /// </summary>
        public static string ExportSchemaForm_LoadStrings_Please_wait_while_the_database_schema_is_exported {
            get {
                return ResourceManager.GetString("ExportSchemaForm_LoadStrings_Please_wait_while_the_database_schema_is_exported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Schema file exported successfully..
        /// </summary>
        public static string ExportSchemaForm_LoadStrings_Schema_file_exported_successfully_ {
            get {
                return ResourceManager.GetString("ExportSchemaForm_LoadStrings_Schema_file_exported_successfully_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Schema Save Location.
        /// </summary>
        public static string ExportSchemaForm_LoadStrings_Schema_Save_Location {
            get {
                return ResourceManager.GetString("ExportSchemaForm_LoadStrings_Schema_Save_Location", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Tables To Export.
        /// </summary>
        public static string ExportSchemaForm_LoadStrings_Select_Tables_To_Export {
            get {
                return ResourceManager.GetString("ExportSchemaForm_LoadStrings_Select_Tables_To_Export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tables to export.
        /// </summary>
        public static string ExportSchemaForm_LoadStrings_Tables_to_export {
            get {
                return ResourceManager.GetString("ExportSchemaForm_LoadStrings_Tables_to_export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The database schema file was exported successfully..
        /// </summary>
        public static string ExportSchemaForm_LoadStrings_The_database_schema_file_was_exported_successfully_ {
            get {
                return ResourceManager.GetString("ExportSchemaForm_LoadStrings_The_database_schema_file_was_exported_successfully_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To close this wizard, click Finish..
        /// </summary>
        public static string ExportSchemaForm_LoadStrings_To_close_this_wizard__click_Finish {
            get {
                return ResourceManager.GetString("ExportSchemaForm_LoadStrings_To_close_this_wizard__click_Finish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Management.
        /// </summary>
        public static string ExportSchemaForm_LoadStrings_User_Management {
            get {
                return ResourceManager.GetString("ExportSchemaForm_LoadStrings_User_Management", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Field Security.
        /// </summary>
        public static string FieldSecurityForm_LoadStrings_Field_Security {
            get {
                return ResourceManager.GetString("FieldSecurityForm_LoadStrings_Field_Security", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to connect to the server. Please ensure the server URL, database name, username, and password are entered correctly. .
        /// </summary>
        public static string Form1_ConnectAndDownloadSchema_Unable_to_connect_to_the_server__Please_ensure_the_server_URL__database_name__username__and_password_are_entered_correctly_ {
            get {
                return ResourceManager.GetString("Form1_ConnectAndDownloadSchema_Unable_to_connect_to_the_server__Please_ensure_the_server" +
                        "_URL__database_name__username__and_password_are_entered_correctly_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Authentication failed. Please check your database login information and try again..
        /// </summary>
        public static string Form1_GetDatabaseHostFromActAPI_Authentication_failed__Please_check_your_database_login_information_and_try_again_ {
            get {
                return ResourceManager.GetString("Form1_GetDatabaseHostFromActAPI_Authentication_failed__Please_check_your_database_login_" +
                        "information_and_try_again_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In order to publish your layout changes to the server, please click the &apos; Save Layout &apos; menu button.
        /// </summary>
        public static string Form1_lnkCreateLayout_Click_In_order_to_publish_your_layout_changes_to_the_server__please_click_the__Save_Layout__menu_button_ {
            get {
                return ResourceManager.GetString("Form1_lnkCreateLayout_Click_In_order_to_publish_your_layout_changes_to_the_server__pleas" +
                        "e_click_the__Save_Layout__menu_button_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The selected layout was saved to the server successfully! If you are currently logged in to Act For Web through your browser, please log off and log back in to view the changes..
        /// </summary>
        public static string Form1_lnkUpload_Click_The_selected_layout_was_saved_to_the_server_successfully__If_you_are_currently_logged_in_to_Act_For_Web_through_your_browser__please_log_off_and_log_back_in_to_view_the_changes_ {
            get {
                return ResourceManager.GetString("Form1_lnkUpload_Click_The_selected_layout_was_saved_to_the_server_successfully__If_you_a" +
                        "re_currently_logged_in_to_Act_For_Web_through_your_browser__please_log_off_and" +
                        "_log_back_in_to_view_the_changes_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Act! Premium for Web Database.
        /// </summary>
        public static string Form1_LoadStrings_Act__Premium_for_Web_Database {
            get {
                return ResourceManager.GetString("Form1_LoadStrings_Act__Premium_for_Web_Database", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connecting.
        /// </summary>
        public static string Form1_LoadStrings_Connecting {
            get {
                return ResourceManager.GetString("Form1_LoadStrings_Connecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom Table Layout Editor.
        /// </summary>
        public static string Form1_LoadStrings_Custom_Table_Layout_Editor {
            get {
                return ResourceManager.GetString("Form1_LoadStrings_Custom_Table_Layout_Editor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database.
        /// </summary>
        public static string Form1_LoadStrings_Database {
            get {
                return ResourceManager.GetString("Form1_LoadStrings_Database", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database Connection.
        /// </summary>
        public static string Form1_LoadStrings_Database_Connection {
            get {
                return ResourceManager.GetString("Form1_LoadStrings_Database_Connection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        public static string Form1_LoadStrings_Password {
            get {
                return ResourceManager.GetString("Form1_LoadStrings_Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter the database connection information below..
        /// </summary>
        public static string Form1_LoadStrings_Please_enter_the_database_connection_information_below {
            get {
                return ResourceManager.GetString("Form1_LoadStrings_Please_enter_the_database_connection_information_below", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please wait while we connect to the Act! database and download layout information. This may take a few minutes.
        /// </summary>
        public static string Form1_LoadStrings_Please_wait_while_we_connect_to_the_Act__database_and_download_layout_information__This_may_take_a_few_minutes {
            get {
                return ResourceManager.GetString("Form1_LoadStrings_Please_wait_while_we_connect_to_the_Act__database_and_download_layout_" +
                        "information__This_may_take_a_few_minutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Layout.
        /// </summary>
        public static string Form1_LoadStrings_Save_Layout {
            get {
                return ResourceManager.GetString("Form1_LoadStrings_Save_Layout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Custom Table.
        /// </summary>
        public static string Form1_LoadStrings_Select_Custom_Table {
            get {
                return ResourceManager.GetString("Form1_LoadStrings_Select_Custom_Table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Table.
        /// </summary>
        public static string Form1_LoadStrings_Select_Table {
            get {
                return ResourceManager.GetString("Form1_LoadStrings_Select_Table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Web Service address can be found in the E-mail Integration section of the E-mail Preferences dialog in Act! Premium for Web.
        /// </summary>
        public static string Form1_LoadStrings_The_Web_Service_address_can_be_found_in_the_E_mail_Integration_section_of_the_E_mail_Preferences_dialog_in_Act__Premium_for_Web_ {
            get {
                return ResourceManager.GetString("Form1_LoadStrings_The_Web_Service_address_can_be_found_in_the_E_mail_Integration_section" +
                        "_of_the_E_mail_Preferences_dialog_in_Act__Premium_for_Web_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User name.
        /// </summary>
        public static string Form1_LoadStrings_User_name {
            get {
                return ResourceManager.GetString("Form1_LoadStrings_User_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web Service.
        /// </summary>
        public static string Form1_LoadStrings_Web_Service {
            get {
                return ResourceManager.GetString("Form1_LoadStrings_Web_Service", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web Service address .
        /// </summary>
        public static string Form1_LoadStrings_Web_Service_address_ {
            get {
                return ResourceManager.GetString("Form1_LoadStrings_Web_Service_address_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter a valid Act! database name..
        /// </summary>
        public static string Form1_wizard_SelectedPageChanging_Please_enter_a_valid_Act__database_name_ {
            get {
                return ResourceManager.GetString("Form1_wizard_SelectedPageChanging_Please_enter_a_valid_Act__database_name_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter a valid Act! username..
        /// </summary>
        public static string Form1_wizard_SelectedPageChanging_Please_enter_a_valid_Act__username_ {
            get {
                return ResourceManager.GetString("Form1_wizard_SelectedPageChanging_Please_enter_a_valid_Act__username_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter a valid server URL..
        /// </summary>
        public static string Form1_wizard_SelectedPageChanging_Please_enter_a_valid_server_URL_ {
            get {
                return ResourceManager.GetString("Form1_wizard_SelectedPageChanging_Please_enter_a_valid_server_URL_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a valid custom table..
        /// </summary>
        public static string Form1_wizard_SelectedPageChanging_Please_select_a_valid_custom_table_ {
            get {
                return ResourceManager.GetString("Form1_wizard_SelectedPageChanging_Please_select_a_valid_custom_table_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &gt;&gt; Group List.
        /// </summary>
        public static string GroupPicker_LoadStrings_Group_List {
            get {
                return ResourceManager.GetString("GroupPicker_LoadStrings_Group_List", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &gt;&gt; Selected Groups.
        /// </summary>
        public static string GroupPicker_LoadStrings_Selected_Groups {
            get {
                return ResourceManager.GetString("GroupPicker_LoadStrings_Selected_Groups", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only CSV, XLS, and XLSX files are allowed. .
        /// </summary>
        public static string ImportData_btnUpload_Click_Only_CSV__XLS__and_XLSX_files_are_allowed_ {
            get {
                return ResourceManager.GetString("ImportData_btnUpload_Click_Only_CSV__XLS__and_XLSX_files_are_allowed_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a valid spreadsheet file..
        /// </summary>
        public static string ImportData_btnUpload_Click_Please_select_a_valid_spreadsheet_file_ {
            get {
                return ResourceManager.GetString("ImportData_btnUpload_Click_Please_select_a_valid_spreadsheet_file_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The spreadsheet file does not appear to contain any data columns..
        /// </summary>
        public static string ImportData_LoadExcelFile_The_spreadsheet_file_does_not_appear_to_contain_any_data_columns_ {
            get {
                return ResourceManager.GetString("ImportData_LoadExcelFile_The_spreadsheet_file_does_not_appear_to_contain_any_data_column" +
                        "s_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The spreadsheet file does not appear to contain any data rows..
        /// </summary>
        public static string ImportData_LoadExcelFile_The_spreadsheet_file_does_not_appear_to_contain_any_data_rows_ {
            get {
                return ResourceManager.GetString("ImportData_LoadExcelFile_The_spreadsheet_file_does_not_appear_to_contain_any_data_rows_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All necessary information about the import has been collected. Please press the &apos; Next &apos; button to begin the import process..
        /// </summary>
        public static string ImportData_LoadStrings_All_necessary_information_about_the_import_has_been_collected__Please_press_the__Next__button_to_begin_the_import_process_ {
            get {
                return ResourceManager.GetString("ImportData_LoadStrings_All_necessary_information_about_the_import_has_been_collected__Pl" +
                        "ease_press_the__Next__button_to_begin_the_import_process_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contacts.
        /// </summary>
        public static string ImportData_LoadStrings_Contacts {
            get {
                return ResourceManager.GetString("ImportData_LoadStrings_Contacts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data import completed.
        /// </summary>
        public static string ImportData_LoadStrings_Data_import_completed {
            get {
                return ResourceManager.GetString("ImportData_LoadStrings_Data_import_completed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Map Custom Table fields.
        /// </summary>
        public static string ImportData_LoadStrings_Map_custom_table_fields {
            get {
                return ResourceManager.GetString("ImportData_LoadStrings_Map_custom_table_fields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select the fields which will be used to link the newly created records to Contacts, Groups, Companies, or Opportunities. If no matches are found, the records will be linked to your own Contact record..
        /// </summary>
        public static string ImportData_LoadStrings_Please_select_the_fields_which_will_be_used_to_link_the_newly_created_records_to_Contacts__Groups__Companies__or_Opportunities__If_no_matches_are_found__the_records_will_be_linked_to_your_own_Contact_record_ {
            get {
                return ResourceManager.GetString("ImportData_LoadStrings_Please_select_the_fields_which_will_be_used_to_link_the_newly_cre" +
                        "ated_records_to_Contacts__Groups__Companies__or_Opportunities__If_no_matches_ar" +
                        "e_found__the_records_will_be_linked_to_your_own_Contact_record_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select the spreadsheet file which will be imported in the database..
        /// </summary>
        public static string ImportData_LoadStrings_Please_select_the_spreadsheet_file_which_will_be_imported_in_the_database_ {
            get {
                return ResourceManager.GetString("ImportData_LoadStrings_Please_select_the_spreadsheet_file_which_will_be_imported_in_the_d" +
                        "atabase_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the table where the data will be imported to..
        /// </summary>
        public static string ImportData_LoadStrings_Select_the_table_where_the_data_will_be_imported_to_ {
            get {
                return ResourceManager.GetString("ImportData_LoadStrings_Select_the_table_where_the_data_will_be_imported_to_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spreadsheet File.
        /// </summary>
        public static string ImportData_LoadStrings_Spreadsheet_File_ {
            get {
                return ResourceManager.GetString("ImportData_LoadStrings_Spreadsheet_File_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The data has been successfully imported!.
        /// </summary>
        public static string ImportData_LoadStrings_The_data_has_been_successfully_imported_ {
            get {
                return ResourceManager.GetString("ImportData_LoadStrings_The_data_has_been_successfully_imported_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To close this wizard, click Finish.
        /// </summary>
        public static string ImportData_LoadStrings_To_close_this_wizard__click_Finish_ {
            get {
                return ResourceManager.GetString("ImportData_LoadStrings_To_close_this_wizard__click_Finish_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to When a duplicate is found, perform the following action:.
        /// </summary>
        public static string ImportData_LoadStrings_When_a_duplicate_is_found__perform_the_following_action_ {
            get {
                return ResourceManager.GetString("ImportData_LoadStrings_When_a_duplicate_is_found__perform_the_following_action_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Map Files.
        /// </summary>
        public static string ImportDataForm_btnLoadMap_Click_Map_Files {
            get {
                return ResourceManager.GetString("ImportDataForm_btnLoadMap_Click_Map_Files", resourceCulture);
            }
        }
    }
}
