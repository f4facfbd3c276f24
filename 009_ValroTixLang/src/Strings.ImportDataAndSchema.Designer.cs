namespace ValroTix.Lang {
    public partial class Strings {
        
        public static string ImportDataForm_ImportDataForm_Load_Do_not_overwrite {
            get {
                return ResourceManager.GetString("ImportDataForm_ImportDataForm_Load_Do_not_overwrite", resourceCulture);
            }
        }
        
        public static string ImportDataForm_ImportDataForm_Load_Overwrite {
            get {
                return ResourceManager.GetString("ImportDataForm_ImportDataForm_Load_Overwrite", resourceCulture);
            }
        }
        
        public static string ImportDataForm_ImportDataForm_Load_Overwrite_if_field_is_blank {
            get {
                return ResourceManager.GetString("ImportDataForm_ImportDataForm_Load_Overwrite_if_field_is_blank", resourceCulture);
            }
        }
        
        public static string ImportDataForm_LoadLanguageStrings_Confirmation {
            get {
                return ResourceManager.GetString("ImportDataForm_LoadLanguageStrings_Confirmation", resourceCulture);
            }
        }
        
        public static string ImportDataForm_LoadLanguageStrings_Data_has_been_imported_in_the_Act_database_successfully_ {
            get {
                return ResourceManager.GetString("ImportDataForm_LoadLanguageStrings_Data_has_been_imported_in_the_Act_database_s" +
                        "uccessfully_", resourceCulture);
            }
        }
        
        public static string ImportDataForm_LoadLanguageStrings_Destination_Entity {
            get {
                return ResourceManager.GetString("ImportDataForm_LoadLanguageStrings_Destination_Entity", resourceCulture);
            }
        }
        
        public static string ImportDataForm_LoadLanguageStrings_Duplicate_Check {
            get {
                return ResourceManager.GetString("ImportDataForm_LoadLanguageStrings_Duplicate_Check", resourceCulture);
            }
        }
        
        public static string ImportDataForm_LoadLanguageStrings_Duplicate_Check_Settings {
            get {
                return ResourceManager.GetString("ImportDataForm_LoadLanguageStrings_Duplicate_Check_Settings", resourceCulture);
            }
        }
        
        public static string ImportDataForm_LoadLanguageStrings_Import_Data {
            get {
                return ResourceManager.GetString("ImportDataForm_LoadLanguageStrings_Import_Data", resourceCulture);
            }
        }
        
        public static string ImportDataForm_LoadLanguageStrings_Import_Finished {
            get {
                return ResourceManager.GetString("ImportDataForm_LoadLanguageStrings_Import_Finished", resourceCulture);
            }
        }
        
        public static string ImportDataForm_LoadLanguageStrings_Importing_data___ {
            get {
                return ResourceManager.GetString("ImportDataForm_LoadLanguageStrings_Importing_data___", resourceCulture);
            }
        }
        
        public static string ImportDataForm_LoadLanguageStrings_Load_Map {
            get {
                return ResourceManager.GetString("ImportDataForm_LoadLanguageStrings_Load_Map", resourceCulture);
            }
        }
        
        public static string ImportDataForm_LoadLanguageStrings_Map_Custom_Table_Fields {
            get {
                return ResourceManager.GetString("ImportDataForm_LoadLanguageStrings_Map_Custom_Table_Fields", resourceCulture);
            }
        }
        
        public static string ImportDataForm_LoadLanguageStrings_Map_Entity_Fields {
            get {
                return ResourceManager.GetString("ImportDataForm_LoadLanguageStrings_Map_Entity_Fields", resourceCulture);
            }
        }
        
        public static string ImportDataForm_LoadLanguageStrings_Please_select_the_fields_which_will_be_used_ {
            get {
                return ResourceManager.GetString("ImportDataForm_LoadLanguageStrings_Please_select_the_fields_which_will_be_used_", resourceCulture);
            }
        }
        
        public static string ImportDataForm_LoadLanguageStrings_Please_select_the_spreadsheet_file_which_will_be_imported_in_the_database_ {
            get {
                return ResourceManager.GetString("ImportDataForm_LoadLanguageStrings_Please_select_the_spreadsheet_file_which_will_" +
                        "be_imported_in_the_database_", resourceCulture);
            }
        }
        
        public static string ImportDataForm_LoadLanguageStrings_Required_data_for_the_import_has_been_collected__Please_press_Next_to_being_importing_the_data_ {
            get {
                return ResourceManager.GetString("ImportDataForm_LoadLanguageStrings_Required_data_for_the_import_has_been_collect" +
                        "ed__Please_press_Next_to_being_importing_the_data_", resourceCulture);
            }
        }
        
        public static string ImportDataForm_LoadLanguageStrings_Save_Map {
            get {
                return ResourceManager.GetString("ImportDataForm_LoadLanguageStrings_Save_Map", resourceCulture);
            }
        }
        
        public static string ImportDataForm_LoadLanguageStrings_Select_source_file {
            get {
                return ResourceManager.GetString("ImportDataForm_LoadLanguageStrings_Select_source_file", resourceCulture);
            }
        }
        
        public static string ImportDataForm_LoadLanguageStrings_Select_the_table_where_the_data_will_be_imported_to_ {
            get {
                return ResourceManager.GetString("ImportDataForm_LoadLanguageStrings_Select_the_table_where_the_data_will_be_impor" +
                        "ted_to_", resourceCulture);
            }
        }
        
        public static string ImportDataForm_LoadLanguageStrings_Table_Field {
            get {
                return ResourceManager.GetString("ImportDataForm_LoadLanguageStrings_Table_Field", resourceCulture);
            }
        }
        
        public static string ImportDataForm_LoadLanguageStrings_To_close_this_wizard__click_Finish {
            get {
                return ResourceManager.GetString("ImportDataForm_LoadLanguageStrings_To_close_this_wizard__click_Finish", resourceCulture);
            }
        }
        
        public static string ImportDataForm_LoadLanguageStrings_When_a_duplicate_is_found__perform_the_following_action_ {
            get {
                return ResourceManager.GetString("ImportDataForm_LoadLanguageStrings_When_a_duplicate_is_found__perform_the_follow" +
                        "ing_action_", resourceCulture);
            }
        }
        
        public static string ImportDataForm_PerformImport__duplicates_found__Updating_record_s_ {
            get {
                return ResourceManager.GetString("ImportDataForm_PerformImport__duplicates_found__Updating_record_s_", resourceCulture);
            }
        }
        
        public static string ImportDataForm_PerformImport_Do_you_really_wish_to_cancel_the_import_process_ {
            get {
                return ResourceManager.GetString("ImportDataForm_PerformImport_Do_you_really_wish_to_cancel_the_import_process_", resourceCulture);
            }
        }
        
        public static string ImportDataForm_PerformImport_Error_while_saving_record__ {
            get {
                return ResourceManager.GetString("ImportDataForm_PerformImport_Error_while_saving_record__", resourceCulture);
            }
        }
        
        public static string ImportDataForm_PerformImport_Import_completed__Please_press_Next_to_continue_ {
            get {
                return ResourceManager.GetString("ImportDataForm_PerformImport_Import_completed__Please_press_Next_to_continue_", resourceCulture);
            }
        }
        
        public static string ImportDataForm_PerformImport_Linking_Companies {
            get {
                return ResourceManager.GetString("ImportDataForm_PerformImport_Linking_Companies", resourceCulture);
            }
        }
        
        public static string ImportDataForm_PerformImport_Linking_Contacts {
            get {
                return ResourceManager.GetString("ImportDataForm_PerformImport_Linking_Contacts", resourceCulture);
            }
        }
        
        public static string ImportDataForm_PerformImport_Linking_Groups {
            get {
                return ResourceManager.GetString("ImportDataForm_PerformImport_Linking_Groups", resourceCulture);
            }
        }
        
        public static string ImportDataForm_PerformImport_Linking_Opportunities {
            get {
                return ResourceManager.GetString("ImportDataForm_PerformImport_Linking_Opportunities", resourceCulture);
            }
        }
        
        public static string ImportDataForm_PerformImport_No_duplicate_found__Creating_new_record {
            get {
                return ResourceManager.GetString("ImportDataForm_PerformImport_No_duplicate_found__Creating_new_record", resourceCulture);
            }
        }
        
        public static string ImportDataForm_PerformImport_Preparing_table_for_import___ {
            get {
                return ResourceManager.GetString("ImportDataForm_PerformImport_Preparing_table_for_import___", resourceCulture);
            }
        }
        
        public static string ImportDataForm_PerformImport_Processing_Row___ {
            get {
                return ResourceManager.GetString("ImportDataForm_PerformImport_Processing_Row___", resourceCulture);
            }
        }
        
        public static string ImportDataForm_PerformImport_Skipping_updating_of_duplicate_record_ {
            get {
                return ResourceManager.GetString("ImportDataForm_PerformImport_Skipping_updating_of_duplicate_record_", resourceCulture);
            }
        }
        
        public static string ImportDataForm_PerformImport_Updating_mapped_fields___ {
            get {
                return ResourceManager.GetString("ImportDataForm_PerformImport_Updating_mapped_fields___", resourceCulture);
            }
        }
        
        public static string ImportDataForm_wizardControl1_SelectedPageChanging_Please_select_a_valid_spreadsheet_file {
            get {
                return ResourceManager.GetString("ImportDataForm_wizardControl1_SelectedPageChanging_Please_select_a_valid_spreads" +
                        "heet_file", resourceCulture);
            }
        }
        
        public static string ImportDataForm_wizardControl1_SelectedPageChanging_Please_select_a_valid_table_ {
            get {
                return ResourceManager.GetString("ImportDataForm_wizardControl1_SelectedPageChanging_Please_select_a_valid_table_", resourceCulture);
            }
        }
        
        public static string ImportSchema_Bg_DoWork_Creating_field__ {
            get {
                return ResourceManager.GetString("ImportSchema_Bg_DoWork_Creating_field__", resourceCulture);
            }
        }
        
        public static string ImportSchema_Bg_DoWork_Importing_picklist__ {
            get {
                return ResourceManager.GetString("ImportSchema_Bg_DoWork_Importing_picklist__", resourceCulture);
            }
        }
        
        public static string ImportSchema_Bg_DoWork_Importing_picklists {
            get {
                return ResourceManager.GetString("ImportSchema_Bg_DoWork_Importing_picklists", resourceCulture);
            }
        }
        
        public static string ImportSchema_Bg_DoWork_Picklist_created_ {
            get {
                return ResourceManager.GetString("ImportSchema_Bg_DoWork_Picklist_created_", resourceCulture);
            }
        }
        
        public static string ImportSchema_Bg_DoWork_Processing_table__ {
            get {
                return ResourceManager.GetString("ImportSchema_Bg_DoWork_Processing_table__", resourceCulture);
            }
        }
        
        public static string ImportSchema_Bg_DoWork_User_added_ {
            get {
                return ResourceManager.GetString("ImportSchema_Bg_DoWork_User_added_", resourceCulture);
            }
        }
        
        public static string ImportSchema_LoadStrings_All_necessary_information_about_the_schema_has_been_collected__Please_press_the__Next__button_to_begin_importing_ {
            get {
                return ResourceManager.GetString("ImportSchema_LoadStrings_All_necessary_information_about_the_schema_has_been_col" +
                        "lected__Please_press_the__Next__button_to_begin_importing_", resourceCulture);
            }
        }
        
        public static string ImportSchema_LoadStrings_Import_Act__layouts {
            get {
                return ResourceManager.GetString("ImportSchema_LoadStrings_Import_Act__layouts", resourceCulture);
            }
        }
        
        public static string ImportSchema_LoadStrings_Import_scripts {
            get {
                return ResourceManager.GetString("ImportSchema_LoadStrings_Import_scripts", resourceCulture);
            }
        }
        
        public static string ImportSchema_LoadStrings_Schema_File_ {
            get {
                return ResourceManager.GetString("ImportSchema_LoadStrings_Schema_File_", resourceCulture);
            }
        }
        
        public static string ImportSchema_LoadStrings_Schema_is_being_imported__Please_wait___ {
            get {
                return ResourceManager.GetString("ImportSchema_LoadStrings_Schema_is_being_imported__Please_wait___", resourceCulture);
            }
        }
        
        public static string ImportSchema_LoadStrings_Tables_To_Import {
            get {
                return ResourceManager.GetString("ImportSchema_LoadStrings_Tables_To_Import", resourceCulture);
            }
        }
        
        public static string ImportSchema_LoadStrings_Tables_to_import_ {
            get {
                return ResourceManager.GetString("ImportSchema_LoadStrings_Tables_to_import_", resourceCulture);
            }
        }
        
        public static string ImportSchema_LoadStrings_The_schema_has_been_imported_successfully_ {
            get {
                return ResourceManager.GetString("ImportSchema_LoadStrings_The_schema_has_been_imported_successfully_", resourceCulture);
            }
        }
        
        public static string ImportSchema_LoadStrings_To_close_this_wizard__click_Finish_ {
            get {
                return ResourceManager.GetString("ImportSchema_LoadStrings_To_close_this_wizard__click_Finish_", resourceCulture);
            }
        }
        
        public static string ImportSchema_LoadStrings_Upload {
            get {
                return ResourceManager.GetString("ImportSchema_LoadStrings_Upload", resourceCulture);
            }
        }
        
        public static string ImportSchema_LoadStrings_Upload_Schema {
            get {
                return ResourceManager.GetString("ImportSchema_LoadStrings_Upload_Schema", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Assigning_picklist__ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Assigning_picklist__", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Blank_field_created_ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Blank_field_created_", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Calculated_field_detected__Skipping___ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Calculated_field_detected__Skipping___", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Creating_blank_table_ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Creating_blank_table_", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Creating_new_user {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Creating_new_user", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Database_locked_ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Database_locked_", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Encoding_Layout {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Encoding_Layout", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Error_occured_during_import__ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Error_occured_during_import__", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Field_already_exists_ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Field_already_exists_", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Field_created {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Field_created", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Field_created_ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Field_created_", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Finished_importing_picklists {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Finished_importing_picklists", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Importing__ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Importing__", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Importing_custom_table_Layouts {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Importing_custom_table_Layouts", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Importing_field__ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Importing_field__", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Importing_field___ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Importing_field___", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Importing_fields___ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Importing_fields___", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Importing_layout__ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Importing_layout__", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Importing_Picklists {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Importing_Picklists", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Importing_script {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Importing_script", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Importing_User__ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Importing_User__", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Importing_Users {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Importing_Users", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Layout_Encoded {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Layout_Encoded", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Layout_file_imported_in_the_database_ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Layout_file_imported_in_the_database_", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Locking_database___ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Locking_database___", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Picklist_already_exists {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Picklist_already_exists", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Picklist_saved_ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Picklist_saved_", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Processing_calculated_field__ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Processing_calculated_field__", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Processing_table__ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Processing_table__", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Skipping_field_creation___ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Skipping_field_creation___", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Table_Created {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Table_Created", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_User_already_exists {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_User_already_exists", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_ExportSchemaForm_Load_Please_press_the_Next_button_to_lock_the_database_and_import_the_Mortgage_custom_table_in_your_database_ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_ExportSchemaForm_Load_Please_press_the_Next_button_to_lock_the_" +
                        "database_and_import_the_Mortgage_custom_table_in_your_database_", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_LoadLanguageStrings_Additional_Import_Options {
            get {
                return ResourceManager.GetString("ImportSchemaForm_LoadLanguageStrings_Additional_Import_Options", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_LoadLanguageStrings_Confirmation {
            get {
                return ResourceManager.GetString("ImportSchemaForm_LoadLanguageStrings_Confirmation", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_LoadLanguageStrings_From_the_list_below__please_select_the_tables_that_you_wish_to_import {
            get {
                return ResourceManager.GetString("ImportSchemaForm_LoadLanguageStrings_From_the_list_below__please_select_the_tabl" +
                        "es_that_you_wish_to_import", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_LoadLanguageStrings_Import_Act_Layouts {
            get {
                return ResourceManager.GetString("ImportSchemaForm_LoadLanguageStrings_Import_Act_Layouts", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_LoadLanguageStrings_Import_custom_table_layouts {
            get {
                return ResourceManager.GetString("ImportSchemaForm_LoadLanguageStrings_Import_custom_table_layouts", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_LoadLanguageStrings_Import_Database_Schema {
            get {
                return ResourceManager.GetString("ImportSchemaForm_LoadLanguageStrings_Import_Database_Schema", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_LoadLanguageStrings_Import_Log {
            get {
                return ResourceManager.GetString("ImportSchemaForm_LoadLanguageStrings_Import_Log", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_LoadLanguageStrings_Import_Scripts {
            get {
                return ResourceManager.GetString("ImportSchemaForm_LoadLanguageStrings_Import_Scripts", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_LoadLanguageStrings_Import_Users {
            get {
                return ResourceManager.GetString("ImportSchemaForm_LoadLanguageStrings_Import_Users", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_LoadLanguageStrings_Importing_Schema {
            get {
                return ResourceManager.GetString("ImportSchemaForm_LoadLanguageStrings_Importing_Schema", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_LoadLanguageStrings_Please_press_the_Next_button_to_lock {
            get {
                return ResourceManager.GetString("ImportSchemaForm_LoadLanguageStrings_Please_press_the_Next_button_to_lock", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_LoadLanguageStrings_Please_select_the_schema_file_which_will_be_imported_in_the_database_ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_LoadLanguageStrings_Please_select_the_schema_file_which_will_be" +
                        "_imported_in_the_database_", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_LoadLanguageStrings_Please_wait_while_the_database_schema_is_imported {
            get {
                return ResourceManager.GetString("ImportSchemaForm_LoadLanguageStrings_Please_wait_while_the_database_schema_is_imp" +
                        "orted", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_LoadLanguageStrings_Schema_File {
            get {
                return ResourceManager.GetString("ImportSchemaForm_LoadLanguageStrings_Schema_File", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_LoadLanguageStrings_Schema_file_imported_successfully {
            get {
                return ResourceManager.GetString("ImportSchemaForm_LoadLanguageStrings_Schema_file_imported_successfully", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_LoadLanguageStrings_Select_Tables_To_Import {
            get {
                return ResourceManager.GetString("ImportSchemaForm_LoadLanguageStrings_Select_Tables_To_Import", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_LoadLanguageStrings_Tables_to_import_ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_LoadLanguageStrings_Tables_to_import_", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_LoadLanguageStrings_The_database_schema_file_was_imported_successfully {
            get {
                return ResourceManager.GetString("ImportSchemaForm_LoadLanguageStrings_The_database_schema_file_was_imported_succe" +
                        "ssfully", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_LoadLanguageStrings_To_close_this_wizard__click_Finish {
            get {
                return ResourceManager.GetString("ImportSchemaForm_LoadLanguageStrings_To_close_this_wizard__click_Finish", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_wizard_SelectedPageChanged_Error_occured__ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_wizard_SelectedPageChanged_Error_occured__", resourceCulture);
            }
        }
    }
}
