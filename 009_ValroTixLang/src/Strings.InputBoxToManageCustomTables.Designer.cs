namespace ValroTix.Lang {
    public partial class Strings {
        
        public static string ImportSchemaForm_wizard_SelectedPageChanged_Schema_deserialization_returned_null_object_ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_wizard_SelectedPageChanged_Schema_deserialization_returned_null" +
                        "_object_", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_wizardControl1_SelectedPageChanging_Please_select_a_valid_schema_file_ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_wizardControl1_SelectedPageChanging_Please_select_a_valid_sche" +
                        "ma_file_", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_wizardControl1_SelectedPageChanging_Please_select_at_least_one_table_to_import_ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_wizardControl1_SelectedPageChanging_Please_select_at_least_one" +
                        "_table_to_import_", resourceCulture);
            }
        }
        
        public static string InputBoxForm_InputBoxForm_Load_Confirmattion {
            get {
                return ResourceManager.GetString("InputBoxForm_InputBoxForm_Load_Confirmattion", resourceCulture);
            }
        }
        
        public static string InputBoxForm_InputBoxForm_Load_Email_Subject {
            get {
                return ResourceManager.GetString("InputBoxForm_InputBoxForm_Load_Email_Subject", resourceCulture);
            }
        }
        
        public static string InputBoxForm_InputBoxForm_Load_Merge_complete {
            get {
                return ResourceManager.GetString("InputBoxForm_InputBoxForm_Load_Merge_complete", resourceCulture);
            }
        }
        
        public static string InputBoxForm_InputBoxForm_Load_Merge_in_progress {
            get {
                return ResourceManager.GetString("InputBoxForm_InputBoxForm_Load_Merge_in_progress", resourceCulture);
            }
        }
        
        public static string InputBoxForm_InputBoxForm_Load_Merging_data__Please_wait__ {
            get {
                return ResourceManager.GetString("InputBoxForm_InputBoxForm_Load_Merging_data__Please_wait__", resourceCulture);
            }
        }
        
        public static string InputBoxForm_InputBoxForm_Load_Perform_Merge {
            get {
                return ResourceManager.GetString("InputBoxForm_InputBoxForm_Load_Perform_Merge", resourceCulture);
            }
        }
        
        public static string InputBoxForm_InputBoxForm_Load_Please_enter_the_email_subject {
            get {
                return ResourceManager.GetString("InputBoxForm_InputBoxForm_Load_Please_enter_the_email_subject", resourceCulture);
            }
        }
        
        public static string InputBoxForm_InputBoxForm_Load_Please_press_Finish_to_close_this_wizard_ {
            get {
                return ResourceManager.GetString("InputBoxForm_InputBoxForm_Load_Please_press_Finish_to_close_this_wizard_", resourceCulture);
            }
        }
        
        public static string InputBoxForm_InputBoxForm_Load_Please_press_next_to_begin_the_merge_process_ {
            get {
                return ResourceManager.GetString("InputBoxForm_InputBoxForm_Load_Please_press_next_to_begin_the_merge_process_", resourceCulture);
            }
        }
        
        public static string InsertMergeFieldForm_LoadStrings__Insert {
            get {
                return ResourceManager.GetString("InsertMergeFieldForm_LoadStrings__Insert", resourceCulture);
            }
        }
        
        public static string InsertMergeFieldForm_LoadStrings_Field_Name_ {
            get {
                return ResourceManager.GetString("InsertMergeFieldForm_LoadStrings_Field_Name_", resourceCulture);
            }
        }
        
        public static string InsertMergeFieldForm_LoadStrings_Insert_Merge_Field {
            get {
                return ResourceManager.GetString("InsertMergeFieldForm_LoadStrings_Insert_Merge_Field", resourceCulture);
            }
        }
        
        public static string InsertMergeFieldForm_LoadStrings_Record_Type {
            get {
                return ResourceManager.GetString("InsertMergeFieldForm_LoadStrings_Record_Type", resourceCulture);
            }
        }
        
        public static string LayoutList_LoadStrings_Delete_Layout {
            get {
                return ResourceManager.GetString("LayoutList_LoadStrings_Delete_Layout", resourceCulture);
            }
        }
        
        public static string LayoutList_LoadStrings_Download_Layout_Editor {
            get {
                return ResourceManager.GetString("LayoutList_LoadStrings_Download_Layout_Editor", resourceCulture);
            }
        }
        
        public static string LayoutList_LoadStrings_Set_As_Default {
            get {
                return ResourceManager.GetString("LayoutList_LoadStrings_Set_As_Default", resourceCulture);
            }
        }
        
        public static string LayoutList_Page_Load_Cannot_manage_custom_tables_while_not_logged_into_an_Act__database__Please_log_in_and_try_again_ {
            get {
                return ResourceManager.GetString("LayoutList_Page_Load_Cannot_manage_custom_tables_while_not_logged_into_an_Act__d" +
                        "atabase__Please_log_in_and_try_again_", resourceCulture);
            }
        }
        
        public static string LinkEditorForm_LoadStrings_All_Necessary {
            get {
                return ResourceManager.GetString("LinkEditorForm_LoadStrings_All_Necessary", resourceCulture);
            }
        }
        
        public static string LinkEditorForm_LoadStrings_Confirmation {
            get {
                return ResourceManager.GetString("LinkEditorForm_LoadStrings_Confirmation", resourceCulture);
            }
        }
        
        public static string LinkEditorForm_LoadStrings_Display_Field {
            get {
                return ResourceManager.GetString("LinkEditorForm_LoadStrings_Display_Field", resourceCulture);
            }
        }
        
        public static string LinkEditorForm_LoadStrings_Link_Editor {
            get {
                return ResourceManager.GetString("LinkEditorForm_LoadStrings_Link_Editor", resourceCulture);
            }
        }
        
        public static string LinkEditorForm_LoadStrings_Manage_Parent_Links {
            get {
                return ResourceManager.GetString("LinkEditorForm_LoadStrings_Manage_Parent_Links", resourceCulture);
            }
        }
        
        public static string LinkEditorForm_LoadStrings_Parent_Table_Settings {
            get {
                return ResourceManager.GetString("LinkEditorForm_LoadStrings_Parent_Table_Settings", resourceCulture);
            }
        }
        
        public static string LinkEditorForm_LoadStrings_Select_Link_Field {
            get {
                return ResourceManager.GetString("LinkEditorForm_LoadStrings_Select_Link_Field", resourceCulture);
            }
        }
        
        public static string LinkEditorForm_LoadStrings_Select_Parent_Table {
            get {
                return ResourceManager.GetString("LinkEditorForm_LoadStrings_Select_Parent_Table", resourceCulture);
            }
        }
        
        public static string LinkEditorForm_LoadStrings_Table_Links {
            get {
                return ResourceManager.GetString("LinkEditorForm_LoadStrings_Table_Links", resourceCulture);
            }
        }
        
        public static string LinkEditorForm_LoadStrings_The_Link_field_must_be_a_character_field_with {
            get {
                return ResourceManager.GetString("LinkEditorForm_LoadStrings_The_Link_field_must_be_a_character_field_with", resourceCulture);
            }
        }
        
        public static string LinkEditorForm_LoadStrings_This_Link_field_is_used_to_store_the_unique {
            get {
                return ResourceManager.GetString("LinkEditorForm_LoadStrings_This_Link_field_is_used_to_store_the_unique", resourceCulture);
            }
        }
        
        public static string LinkEditorForm_LoadStrings_You_have_successfully_edited_the_parent_link_ {
            get {
                return ResourceManager.GetString("LinkEditorForm_LoadStrings_You_have_successfully_edited_the_parent_link_", resourceCulture);
            }
        }
        
        public static string LocalSeqSettingsForm_LoadStrings_Sequential_Field_Settings {
            get {
                return ResourceManager.GetString("LocalSeqSettingsForm_LoadStrings_Sequential_Field_Settings", resourceCulture);
            }
        }
        
        public static string MailMergeForm_LoadStrings_Template_Editor {
            get {
                return ResourceManager.GetString("MailMergeForm_LoadStrings_Template_Editor", resourceCulture);
            }
        }
        
        public static string MailMergeForm_MailMergeForm_FormClosing_Do_you_really_wish_to_exit_the_template_editor__Any_unsaved_changes_will_be_lost_ {
            get {
                return ResourceManager.GetString("MailMergeForm_MailMergeForm_FormClosing_Do_you_really_wish_to_exit_the_template" +
                        "_editor__Any_unsaved_changes_will_be_lost_", resourceCulture);
            }
        }
        
        public static string ManageCascadingDD_LoadStrings_Source_Field_is_required {
            get {
                return ResourceManager.GetString("ManageCascadingDD_LoadStrings_Source_Field_is_required", resourceCulture);
            }
        }
        
        public static string ManageCascadingDropdownsForm_lnkDeleteParent_Click_Do_you_really_wish_to_delete_the_selected_casc {
            get {
                return ResourceManager.GetString("ManageCascadingDropdownsForm_lnkDeleteParent_Click_Do_you_really_wish_to_delete_" +
                        "the_selected_casc", resourceCulture);
            }
        }
        
        public static string ManageCascadingDropdownsForm_LoadLanguageStrings_Add_cascading_dropdown {
            get {
                return ResourceManager.GetString("ManageCascadingDropdownsForm_LoadLanguageStrings_Add_cascading_dropdown", resourceCulture);
            }
        }
        
        public static string ManageCascadingDropdownsForm_LoadLanguageStrings_Cascading_Dropdowns {
            get {
                return ResourceManager.GetString("ManageCascadingDropdownsForm_LoadLanguageStrings_Cascading_Dropdowns", resourceCulture);
            }
        }
        
        public static string ManageCascadingDropdownsForm_LoadLanguageStrings_Configure_Cascading_Dropdowns {
            get {
                return ResourceManager.GetString("ManageCascadingDropdownsForm_LoadLanguageStrings_Configure_Cascading_Dropdowns", resourceCulture);
            }
        }
        
        public static string ManageCascadingDropdownsForm_LoadLanguageStrings_Delete_cascading_dropdown {
            get {
                return ResourceManager.GetString("ManageCascadingDropdownsForm_LoadLanguageStrings_Delete_cascading_dropdown", resourceCulture);
            }
        }
        
        public static string ManageCascadingDropdownsForm_LoadLanguageStrings_Edit_cascading_dropdown {
            get {
                return ResourceManager.GetString("ManageCascadingDropdownsForm_LoadLanguageStrings_Edit_cascading_dropdown", resourceCulture);
            }
        }
        
        public static string ManageCascadingDropdownsForm_LoadLanguageStrings_Manage_Cascading_Dropdowns {
            get {
                return ResourceManager.GetString("ManageCascadingDropdownsForm_LoadLanguageStrings_Manage_Cascading_Dropdowns", resourceCulture);
            }
        }
        
        public static string ManageCascadingDropdownsForm_ReloadCascDropdowns_Source_Field {
            get {
                return ResourceManager.GetString("ManageCascadingDropdownsForm_ReloadCascDropdowns_Source_Field", resourceCulture);
            }
        }
        
        public static string ManageCascadingDropdownsForm_ReloadCascDropdowns_Target_Field {
            get {
                return ResourceManager.GetString("ManageCascadingDropdownsForm_ReloadCascDropdowns_Target_Field", resourceCulture);
            }
        }
        
        public static string ManageCustomTables_LoadStrings_All_necessary_information_about_the_table_has_been_collected__Please_press_the__Next__button_to_lock_the_database_and_edit_this_table_ {
            get {
                return ResourceManager.GetString("ManageCustomTables_LoadStrings_All_necessary_information_about_the_table_has_bee" +
                        "n_collected__Please_press_the__Next__button_to_lock_the_database_and_edit_this_t" +
                        "able_", resourceCulture);
            }
        }
        
        public static string ManageCustomTables_LoadStrings_Display_Name {
            get {
                return ResourceManager.GetString("ManageCustomTables_LoadStrings_Display_Name", resourceCulture);
            }
        }
        
        public static string ManageCustomTables_LoadStrings_Finish {
            get {
                return ResourceManager.GetString("ManageCustomTables_LoadStrings_Finish", resourceCulture);
            }
        }
        
        public static string ManageCustomTables_LoadStrings_In_most_cases__only_linking_the_table_to_Contacts_and_Companies_will_be_sufficient__Once_the_table_is_saved__you_will_not_be_able_to_modify_these_settings_ {
            get {
                return ResourceManager.GetString("ManageCustomTables_LoadStrings_In_most_cases__only_linking_the_table_to_Contacts" +
                        "_and_Companies_will_be_sufficient__Once_the_table_is_saved__you_will_not_be_able" +
                        "_to_modify_these_settings_", resourceCulture);
            }
        }
        
        public static string ManageCustomTables_LoadStrings_Link_to_Companies {
            get {
                return ResourceManager.GetString("ManageCustomTables_LoadStrings_Link_to_Companies", resourceCulture);
            }
        }
        
        public static string ManageCustomTables_LoadStrings_Link_to_Contacts {
            get {
                return ResourceManager.GetString("ManageCustomTables_LoadStrings_Link_to_Contacts", resourceCulture);
            }
        }
        
        public static string ManageCustomTables_LoadStrings_Link_to_Groups {
            get {
                return ResourceManager.GetString("ManageCustomTables_LoadStrings_Link_to_Groups", resourceCulture);
            }
        }
        
        public static string ManageCustomTables_LoadStrings_Link_to_Opportunities {
            get {
                return ResourceManager.GetString("ManageCustomTables_LoadStrings_Link_to_Opportunities", resourceCulture);
            }
        }
        
        public static string ManageCustomTables_LoadStrings_Logo {
            get {
                return ResourceManager.GetString("ManageCustomTables_LoadStrings_Logo", resourceCulture);
            }
        }
        
        public static string ManageCustomTables_LoadStrings_Note_ {
            get {
                return ResourceManager.GetString("ManageCustomTables_LoadStrings_Note_", resourceCulture);
            }
        }
        
        public static string ManageCustomTables_LoadStrings_Please_specify_the_standard_Act_entities_that_this_table_will_be_linked_to_ {
            get {
                return ResourceManager.GetString("ManageCustomTables_LoadStrings_Please_specify_the_standard_Act_entities_that_thi" +
                        "s_table_will_be_linked_to_", resourceCulture);
            }
        }
        
        public static string ManageCustomTables_LoadStrings_Show_as_a_Opportunity_tab {
            get {
                return ResourceManager.GetString("ManageCustomTables_LoadStrings_Show_as_a_Opportunity_tab", resourceCulture);
            }
        }
        
        public static string ManageCustomTables_LoadStrings_Table_Display_Name_is_required {
            get {
                return ResourceManager.GetString("ManageCustomTables_LoadStrings_Table_Display_Name_is_required", resourceCulture);
            }
        }
        
        public static string ManageCustomTables_LoadStrings_Table_Name {
            get {
                return ResourceManager.GetString("ManageCustomTables_LoadStrings_Table_Name", resourceCulture);
            }
        }
        
        public static string ManageCustomTables_LoadStrings_Table_Name_is_required {
            get {
                return ResourceManager.GetString("ManageCustomTables_LoadStrings_Table_Name_is_required", resourceCulture);
            }
        }
        
        public static string ManageCustomTables_LoadStrings_The_table_is_now_being_updated__Please_do_not_interrupt_this_process_otherwise_your_database_may_be_left_in_a_locked_state_ {
            get {
                return ResourceManager.GetString("ManageCustomTables_LoadStrings_The_table_is_now_being_updated__Please_do_not_int" +
                        "errupt_this_process_otherwise_your_database_may_be_left_in_a_locked_state_", resourceCulture);
            }
        }
        
        public static string ManageCustomTables_LoadStrings_The_table_name_is_not_valid__It_must_not_contains_spaces_or_special_characters_and_not_begin_with_numbers_ {
            get {
                return ResourceManager.GetString("ManageCustomTables_LoadStrings_The_table_name_is_not_valid__It_must_not_contains" +
                        "_spaces_or_special_characters_and_not_begin_with_numbers_", resourceCulture);
            }
        }
        
        public static string ManageCustomTables_LoadStrings_The_table_was_updated_successfully__Your_database_now_unlocked_ {
            get {
                return ResourceManager.GetString("ManageCustomTables_LoadStrings_The_table_was_updated_successfully__Your_database" +
                        "_now_unlocked_", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_lnkCreateTable_Click_After_adding_a_new_custom_table__we_recommend_defining_the_default_columns_that_will_be_displayed_for_all_users__Do_you_wish_to_do_this_now_ {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_lnkCreateTable_Click_After_adding_a_new_custom_table__we_" +
                        "recommend_defining_the_default_columns_that_will_be_displayed_for_all_users__Do" +
                        "_you_wish_to_do_this_now_", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_lnkDeleteField_Click__0__is_a_protected_field_and_cannot_be_deleted_ {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_lnkDeleteField_Click__0__is_a_protected_field_and_cannot_" +
                        "be_deleted_", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_lnkDeleteField_Click_Do_you_wish_to_lock_the_database_and_delete_the_field__ {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_lnkDeleteField_Click_Do_you_wish_to_lock_the_database_and" +
                        "_delete_the_field__", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_lnkDeleteField_Click_Error_occured_while_attemping_to_delete_field__ {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_lnkDeleteField_Click_Error_occured_while_attemping_to_del" +
                        "ete_field__", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_lnkDeleteField_Click_Field_deleted_successfully_ {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_lnkDeleteField_Click_Field_deleted_successfully_", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_lnkDeleteTable_Click_Custom_Tables {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_lnkDeleteTable_Click_Custom_Tables", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_lnkDeleteTable_Click_Deleting_a_table_will_remove_all_fields_and_data_related_to_that_table_from_your_database__Before_proceeding__please_ensure_you_have_a_recent_backup__Do_you_really_wish_to_lock_the_database_and_delete_the_table__ {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_lnkDeleteTable_Click_Deleting_a_table_will_remove_all_fie" +
                        "lds_and_data_related_to_that_table_from_your_database__Before_proceeding__please" +
                        "_ensure_you_have_a_recent_backup__Do_you_really_wish_to_lock_the_database_and_de" +
                        "lete_the_table__", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_lnkDeleteTable_Click_Error_occured_while_attemping_to_delete_the_table__ {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_lnkDeleteTable_Click_Error_occured_while_attemping_to_del" +
                        "ete_the_table__", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_lnkDeleteTable_Click_The_table__0__was_deleted_successfully_ {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_lnkDeleteTable_Click_The_table__0__was_deleted_successfull" +
                        "y_", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_lnkDuplicateTable_Click_Do_you_really_wish_to_duplicate {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_lnkDuplicateTable_Click_Do_you_really_wish_to_duplicate", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_lnkEditField_Click__0__is_a_protected_system_field_and_cannot_be_edited_ {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_lnkEditField_Click__0__is_a_protected_system_field_and_ca" +
                        "nnot_be_edited_", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_lnkEditField_Click_Calculated_fields_cannot_be_edited_once_created__If_you_wish_to_change_the_calculation_method_or_field_name__please_delete_the_existing_field_and_it_re_create_it_ {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_lnkEditField_Click_Calculated_fields_cannot_be_edited_onc" +
                        "e_created__If_you_wish_to_change_the_calculation_method_or_field_name__please_de" +
                        "lete_the_existing_field_and_it_re_create_it_", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_lnkFieldSecurity_Click_Database_must_be_locked_in_order_to_change_the_field_security_settings__Do_you_wish_to_continue_ {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_lnkFieldSecurity_Click_Database_must_be_locked_in_order_t" +
                        "o_change_the_field_security_settings__Do_you_wish_to_continue_", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadCheckForUpdatesLabel_OFF {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadCheckForUpdatesLabel_OFF", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadCheckForUpdatesLabel_ON {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadCheckForUpdatesLabel_ON", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Additional_Customization {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Additional_Customization", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Cascading_Dropdowns {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Cascading_Dropdowns", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Check_for_updates_ {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Check_for_updates_", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Create_Field {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Create_Field", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Create_Table {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Create_Table", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Delete_Field {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Delete_Field", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Delete_Table {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Delete_Table", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Design_Layouts {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Design_Layouts", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Duplicate_Table {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Duplicate_Table", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Edit_Default_Columns {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Edit_Default_Columns", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Edit_Field {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Edit_Field", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Edit_Table {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Edit_Table", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Edit_Table_Script {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Edit_Table_Script", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Export_Schema {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Export_Schema", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Field_Management {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Field_Management", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Field_Security {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Field_Security", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Import_Schema {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Import_Schema", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Industry_Template_Library {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Industry_Template_Library", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Last_edited_by__0__on__1__ {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Last_edited_by__0__on__1__", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Load_Table_ {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Load_Table_", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Manage_Custom_Tables {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Manage_Custom_Tables", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Manage_Parent_Tables {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Manage_Parent_Tables", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Misc__Settings {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Misc__Settings", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Reorder_Custom_Tables {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Reorder_Custom_Tables", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Table_Details {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Table_Details", resourceCulture);
            }
        }
    }
}
