namespace ValroTix.Lang {
    public partial class Strings {

        public static string MigrateForm_LoadStrings_Migrate_data_from_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(90768), resourceCulture)));
            }
        }
        
        public static string MigrateForm_LoadStrings_Migrate_to_Contacts {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(90856), resourceCulture)));
            }
        }
        
        public static string MigrateForm_LoadStrings_Migrating_data {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(90946), resourceCulture)));
            }
        }
        
        public static string MigrateForm_LoadStrings_Migrating_data__Please_wait_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(91026), resourceCulture)));
            }
        }
        
        public static string MigrateForm_LoadStrings_Select_the_table_where_the_data_will_be_imported_to_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(91134), resourceCulture)));
            }
        }
        
        public static string MigrateForm_LoadStrings_The_necessary_information_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(91290), resourceCulture)));
            }
        }
        
        public static string MigrateForm_wizardControl1_SelectedPageChanging_Please_select_a_valid_custom_table {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(91394), resourceCulture)));
            }
        }
        
        public static string OppPicker_LoadStrings_Opportunity_List {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(91562), resourceCulture)));
            }
        }
        
        public static string OppPicker_LoadStrings_Search__ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(91642), resourceCulture)));
            }
        }
        
        public static string OppPicker_LoadStrings_Selected_Opportunities {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(91706), resourceCulture)));
            }
        }
        
        public static string ParentLinkForm_LoadStrings_Customize_Columns {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(91798), resourceCulture)));
            }
        }
        
        public static string ParentLinkForm_LoadStrings_Link_To_Parent {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(91890), resourceCulture)));
            }
        }
        
        public static string ParentLinkForm_LoadStrings_Show_records_linked_to_the_same_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(91976), resourceCulture)));
            }
        }
        
        public static string ParentLinkForm_ParentLinkForm_Load_This_table_doesn_t_appear_to_be_linked_to_a_parent_table_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(92098), resourceCulture)));
            }
        }
        
        public static string ParentLinkForm_ReloadDGV_Error_occured_while_loading_records__ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(92286), resourceCulture)));
            }
        }
        
        public static string ParentTablesList_LoadStrings_Configured_Parent_Tables {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(92414), resourceCulture)));
            }
        }
        
        public static string ParentTablesList_LoadStrings_Create_Parent_Link {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(92524), resourceCulture)));
            }
        }
        
        public static string ParentTablesList_LoadStrings_Delete_Parent_Link {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(92622), resourceCulture)));
            }
        }
        
        public static string ParentTablesList_LoadStrings_Edit_Parent_Link {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(92720), resourceCulture)));
            }
        }
        
        public static string ParentTablesList_LoadStrings_Your_request_is_being_processed__Please_wait___ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(92814), resourceCulture)));
            }
        }
        
        public static string QueryEditorForm_btnOpen_Click_Error_loading_query__ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(92970), resourceCulture)));
            }
        }
        
        public static string QueryEditorForm_btnPreview_Click_The_left_and_right_parentheses_do_not_match_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(93076), resourceCulture)));
            }
        }
        
        public static string QueryEditorForm_btnPreview_Click_The_query_does_not_appear_to_be_valid__Please_edit_the_query_and_try_again_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(93234), resourceCulture)));
            }
        }
        
        public static string QueryEditorForm_btnSave_Click_Error_saving_query__ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(93454), resourceCulture)));
            }
        }
        
        public static string QueryEditorForm_QueryEditorForm_Load_Query_Editor {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(93558), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_After_Next__days_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(93660), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Contains {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(93744), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Contains_Data {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(93810), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Current_Month {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(93886), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Current_Year {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(93962), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Day_Equals__number_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(94036), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Does_Not_Contain {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(94124), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Does_Not_Contain_Data {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(94206), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Ends_With {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(94298), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Equal_To {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(94366), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Greater_Than {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(94432), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Greater_Than_Or_Equal_To {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(94506), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Last_Month {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(94604), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Last_Year {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(94674), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Less_Than {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(94742), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Less_Than_Or_Equal_To {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(94810), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Month_Equals__number_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(94902), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Next_Month {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(94994), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Next_Year {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(95064), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Not_Equal_To {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(95132), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Older_Than__days_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(95206), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_On_or_After {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(95290), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_On_or_Before {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(95362), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Starts_With {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(95436), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Within_Last__days_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(95508), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Within_Next__days_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(95594), resourceCulture)));
            }
        }
        
        public static string QueryOperator_ToString_Year_Equals__number_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(95680), resourceCulture)));
            }
        }
        
        public static string ReorderForm_LoadStrings_Apply {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(95770), resourceCulture)));
            }
        }
        
        public static string ReorderForm_LoadStrings_Close {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(95832), resourceCulture)));
            }
        }
        
        public static string ReorderForm_LoadStrings_Custom_Table_Order {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(95894), resourceCulture)));
            }
        }
        
        public static string ReorderForm_LoadStrings_Move_Down {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(95982), resourceCulture)));
            }
        }
        
        public static string ReorderForm_LoadStrings_Move_Up {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(96052), resourceCulture)));
            }
        }
        
        public static string ReorderForm_LoadStrings_Once_a_view_is_selected__you_may_customize_the_custom_table_order_settings_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(96118), resourceCulture)));
            }
        }
        
        public static string ReorderForm_LoadStrings_Please_first_select_the_view_type__to_view_the_current_order_settings_for_that_view_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(96320), resourceCulture)));
            }
        }
        
        public static string ReorderForm_LoadStrings_View_Type {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(96540), resourceCulture)));
            }
        }
        
        public static string ReorderForm_LoadStrings_View_Type1 {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(96610), resourceCulture)));
            }
        }
        
        public static string ReorderForm_LoadViewTypes_Company_Tab {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(96682), resourceCulture)));
            }
        }
        
        public static string ReorderForm_LoadViewTypes_Contact_Tab {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(96760), resourceCulture)));
            }
        }
        
        public static string ReorderForm_LoadViewTypes_Group_Tab {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(96838), resourceCulture)));
            }
        }
        
        public static string ReorderForm_LoadViewTypes_Navbar {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(96912), resourceCulture)));
            }
        }
        
        public static string ReorderForm_LoadViewTypes_Opportunity_Tab {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(96980), resourceCulture)));
            }
        }
        
        public static string ReplaceFieldForm_LoadStrings_Field_Name {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(97066), resourceCulture)));
            }
        }
        
        public static string ReplaceFieldForm_LoadStrings_Replace_Field {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(97148), resourceCulture)));
            }
        }
        
        public static string ReplaceFieldForm_LoadStrings_Value {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(97236), resourceCulture)));
            }
        }
        
        public static string ReportDesignerForm_LoadDataSource_Fields_List {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(97308), resourceCulture)));
            }
        }
        
        public static string ReportDesignerForm_LoadStrings_Source_Table_and_Filters {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(97402), resourceCulture)));
            }
        }
        
        public static string ScriptEditorForm_btnCheckForErrors_Click_No_errors_were_found_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(97516), resourceCulture)));
            }
        }
        
        public static string ScriptEditorForm_btnReset_Click_Do_you_really_wish_to_reset_the_current_script_to_default_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(97644), resourceCulture)));
            }
        }
        
        public static string ScriptEditorForm_LoadStrings__Reset_Script {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(97828), resourceCulture)));
            }
        }
        
        public static string ScriptEditorForm_LoadStrings_Check_for_errors {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(97916), resourceCulture)));
            }
        }
        
        public static string ScriptEditorForm_LoadStrings_Errors {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(98010), resourceCulture)));
            }
        }
        
        public static string ScriptEditorForm_LoadStrings_Script_Editor {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(98084), resourceCulture)));
            }
        }
        
        public static string SMTPSettingsForm_AuthFinished_Authorization_was_not_successful_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(98172), resourceCulture)));
            }
        }
        
        public static string SMTPSettingsForm_AuthFinished_Successfully_received_authorization_tokens_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(98302), resourceCulture)));
            }
        }
        
        public static string SMTPSettingsForm_btnTestSMTPSettings_Click_Test_successful_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(98452), resourceCulture)));
            }
        }
        
        public static string SMTPSettingsForm_btnTestSMTPSettings_Click_Unable_to_connect_to_SMTP_server__Please_check_the_server_address__port__and_encryption_settings_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(98574), resourceCulture)));
            }
        }
        
        public static string SMTPSettingsForm_btnTestSMTPSettings_Click_Unable_to_log_in_to_SMTP_server__Please_check_your_username_and_password_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(98858), resourceCulture)));
            }
        }
        
        public static string SMTPSettingsForm_LoadString_Authorizing___ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(99094), resourceCulture)));
            }
        }
        
        public static string SMTPSettingsForm_LoadString_Display_Name {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(99182), resourceCulture)));
            }
        }
        
        public static string SMTPSettingsForm_LoadString_Email_Address {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(99266), resourceCulture)));
            }
        }
        
        public static string SMTPSettingsForm_LoadString_Email_Settings {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(99352), resourceCulture)));
            }
        }
        
        public static string SMTPSettingsForm_LoadString_Encryption {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(99440), resourceCulture)));
            }
        }
        
        public static string SMTPSettingsForm_LoadString_Off {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(99520), resourceCulture)));
            }
        }
        
        public static string SMTPSettingsForm_LoadString_Password {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(99586), resourceCulture)));
            }
        }
        
        public static string SMTPSettingsForm_LoadString_Please_select_your_email_hosting_provider_type {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(99662), resourceCulture)));
            }
        }
        
        public static string SMTPSettingsForm_LoadString_Port {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(99814), resourceCulture)));
            }
        }
        
        public static string SMTPSettingsForm_LoadString_Server_Address {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(99882), resourceCulture)));
            }
        }
        
        public static string SMTPSettingsForm_LoadString_Sign_in_with_your_Google_account {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(99970), resourceCulture)));
            }
        }
        
        public static string SMTPSettingsForm_LoadString_Sign_in_with_your_Microsoft_Account {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(100094), resourceCulture)));
            }
        }
        
        public static string SMTPSettingsForm_LoadString_SMTP_Settings {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(100224), resourceCulture)));
            }
        }
        
        public static string SMTPSettingsForm_LoadString_Test_Connection {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(100310), resourceCulture)));
            }
        }
        
        public static string SMTPSettingsForm_LoadString_Username {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(100400), resourceCulture)));
            }
        }
        
        public static string SwapFieldForm_LoadStrings_Field_A {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(100476), resourceCulture)));
            }
        }
        
        public static string SwapFieldForm_LoadStrings_Field_B {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(100546), resourceCulture)));
            }
        }
        
        public static string SwapFieldForm_LoadStrings_Swap_Fields {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(100616), resourceCulture)));
            }
        }
        
        public static string BRADEVIOGridView_BatchActionCallback_Callback_Emails_sent_successfully {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(100694), resourceCulture)));
            }
        }
        
        public static string BRADEVIOGridView_BatchActionCallback_Callback_Selected_rows_have_been_deleted_successfully_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(100828), resourceCulture)));
            }
        }
        
        public static string BRADEVIOGridView_LoadJSEvents_Do_you_really_wish_to_delete_the_selected_records_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(101004), resourceCulture)));
            }
        }
        
        public static string BRADEVIOGridView_LoadStrings_Add {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(101158), resourceCulture)));
            }
        }
        
        public static string BRADEVIOGridView_LoadStrings_Delete {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(101216), resourceCulture)));
            }
        }
        
        public static string BRADEVIOGridView_LoadStrings_Please_enter_the_email_subject_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(101280), resourceCulture)));
            }
        }
        
        public static string TABLE_MyRecord {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(101394), resourceCulture)));
            }
        }
        
        public static string ValroTixCustomTableGridView_barButtonItem6_ItemClick_Couldn_t_export_list_to_Excel__ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(101426), resourceCulture)));
            }
        }
        
        public static string ValroTixCustomTableGridView_btnAdd_Click_Add_Record {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(101602), resourceCulture)));
            }
        }
        
        public static string ValroTixCustomTableGridView_btnAssign_ItemClick__0__has_been_assigned_to_the_selected_custom_table_record_successfully_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(101712), resourceCulture)));
            }
        }
        
        public static string ValroTixCustomTableGridView_btnDelete_Click_Do_you_really_wish_to_delete__0__selected_records_ {
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(101958), resourceCulture)));
            }
        }
    }
}
