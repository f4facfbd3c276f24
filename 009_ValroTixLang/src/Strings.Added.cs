namespace ValroTix.Lang {
    // The strings the other ValroTix parts read that the designer files above do not hold.
    public partial class Strings {
        
        public static string ACTFrameworkNotAvailable {
            get {
                return ResourceManager.GetString("ACTFrameworkNotAvailable", resourceCulture);
            }
        }
        
        public static string ASSIGNED_SALESMAN {
            get {
                return ResourceManager.GetString("ASSIGNED_SALESMAN", resourceCulture);
            }
        }
        
        public static string ActCustomFields_ClientCustomFields_Version {
            get {
                return ResourceManager.GetString("ActCustomFields_ClientCustomFields_Version", resourceCulture);
            }
        }
        
        public static string CALL_BACK_MOVE_FIELDS {
            get {
                return ResourceManager.GetString("CALL_BACK_MOVE_FIELDS", resourceCulture);
            }
        }
        
        public static string CHILD_VIEW {
            get {
                return ResourceManager.GetString("CHILD_VIEW", resourceCulture);
            }
        }
        
        public static string COMPANIES {
            get {
                return ResourceManager.GetString("COMPANIES", resourceCulture);
            }
        }
        
        public static string COMP_TYPE_TO_FIND {
            get {
                return ResourceManager.GetString("COMP_TYPE_TO_FIND", resourceCulture);
            }
        }
        
        public static string CONTACTS {
            get {
                return ResourceManager.GetString("CONTACTS", resourceCulture);
            }
        }
        
        public static string CONTACT_TYPE_TO_FIND {
            get {
                return ResourceManager.GetString("CONTACT_TYPE_TO_FIND", resourceCulture);
            }
        }
        
        public static string CREATED_BY {
            get {
                return ResourceManager.GetString("CREATED_BY", resourceCulture);
            }
        }
        
        public static string ChartTypeForm_wizardControl_SelectedPageChanging_KPI_Settings {
            get {
                return ResourceManager.GetString("ChartTypeForm_wizardControl_SelectedPageChanging_KPI_Settings", resourceCulture);
            }
        }
        
        public static string Column_Address {
            get {
                return ResourceManager.GetString("Column_Address", resourceCulture);
            }
        }
        
        public static string Column_Contact {
            get {
                return ResourceManager.GetString("Column_Contact", resourceCulture);
            }
        }
        
        public static string Column_Description {
            get {
                return ResourceManager.GetString("Column_Description", resourceCulture);
            }
        }
        
        public static string Column_First_Repayment_Interest_Rate {
            get {
                return ResourceManager.GetString("Column_First_Repayment_Interest_Rate", resourceCulture);
            }
        }
        
        public static string Column_Initial_Principal_Repayment {
            get {
                return ResourceManager.GetString("Column_Initial_Principal_Repayment", resourceCulture);
            }
        }
        
        public static string Column_Initial_Repayment {
            get {
                return ResourceManager.GetString("Column_Initial_Repayment", resourceCulture);
            }
        }
        
        public static string Column_Initial_Variable_Interest_Fee {
            get {
                return ResourceManager.GetString("Column_Initial_Variable_Interest_Fee", resourceCulture);
            }
        }
        
        public static string Column_LVR {
            get {
                return ResourceManager.GetString("Column_LVR", resourceCulture);
            }
        }
        
        public static string Column_Lender {
            get {
                return ResourceManager.GetString("Column_Lender", resourceCulture);
            }
        }
        
        public static string Column_Loan_Type {
            get {
                return ResourceManager.GetString("Column_Loan_Type", resourceCulture);
            }
        }
        
        public static string Column_Name {
            get {
                return ResourceManager.GetString("Column_Name", resourceCulture);
            }
        }
        
        public static string Column_Period {
            get {
                return ResourceManager.GetString("Column_Period", resourceCulture);
            }
        }
        
        public static string Column_Principal {
            get {
                return ResourceManager.GetString("Column_Principal", resourceCulture);
            }
        }
        
        public static string Column_Start_Date {
            get {
                return ResourceManager.GetString("Column_Start_Date", resourceCulture);
            }
        }
        
        public static string Column_Term {
            get {
                return ResourceManager.GetString("Column_Term", resourceCulture);
            }
        }
        
        public static string ConvertFileToEML_FormattedTemplate_docx {
            get {
                return ResourceManager.GetString("ConvertFileToEML_FormattedTemplate_docx", resourceCulture);
            }
        }
        
        public static string CreateMergeTable_ {
            get {
                return ResourceManager.GetString("CreateMergeTable_", resourceCulture);
            }
        }
        
        public static string CreateMergeTable_Adding_columns_for_document_variables {
            get {
                return ResourceManager.GetString("CreateMergeTable_Adding_columns_for_document_variables", resourceCulture);
            }
        }
        
        public static string CreateMergeTable_Adding_columns_from_Act {
            get {
                return ResourceManager.GetString("CreateMergeTable_Adding_columns_from_Act", resourceCulture);
            }
        }
        
        public static string CreateMergeTable_CONTACT {
            get {
                return ResourceManager.GetString("CreateMergeTable_CONTACT", resourceCulture);
            }
        }
        
        public static string CreateMergeTable_CONTACTMAIN {
            get {
                return ResourceManager.GetString("CreateMergeTable_CONTACTMAIN", resourceCulture);
            }
        }
        
        public static string CreateMergeTable_Creating_Merge_Table {
            get {
                return ResourceManager.GetString("CreateMergeTable_Creating_Merge_Table", resourceCulture);
            }
        }
        
        public static string CreateMergeTable_DOCUMENT {
            get {
                return ResourceManager.GetString("CreateMergeTable_DOCUMENT", resourceCulture);
            }
        }
        
        public static string CreateMergeTable_Done___Returning_merge_table {
            get {
                return ResourceManager.GetString("CreateMergeTable_Done___Returning_merge_table", resourceCulture);
            }
        }
        
        public static string CreateMergeTable_Exception__ {
            get {
                return ResourceManager.GetString("CreateMergeTable_Exception__", resourceCulture);
            }
        }
        
        public static string CreateMergeTable_Exception____ {
            get {
                return ResourceManager.GetString("CreateMergeTable_Exception____", resourceCulture);
            }
        }
        
        public static string CreateMergeTable_Looking_for_Custom_Entity_IN_ {
            get {
                return ResourceManager.GetString("CreateMergeTable_Looking_for_Custom_Entity_IN_", resourceCulture);
            }
        }
        
        public static string CreateMergeTable_MERGEFIELD_ {
            get {
                return ResourceManager.GetString("CreateMergeTable_MERGEFIELD_", resourceCulture);
            }
        }
        
        public static string CreateMergeTable_MERGEFIELD_CONTACTMAIN_ {
            get {
                return ResourceManager.GetString("CreateMergeTable_MERGEFIELD_CONTACTMAIN_", resourceCulture);
            }
        }
        
        public static string CreateMergeTable_MERGEFIELD_CONTACT_ {
            get {
                return ResourceManager.GetString("CreateMergeTable_MERGEFIELD_CONTACT_", resourceCulture);
            }
        }
        
        public static string CreateMergeTable_MERGEFIELD_OPPORTUNITY_ {
            get {
                return ResourceManager.GetString("CreateMergeTable_MERGEFIELD_OPPORTUNITY_", resourceCulture);
            }
        }
        
        public static string CreateMergeTable_OPPORTUNITY {
            get {
                return ResourceManager.GetString("CreateMergeTable_OPPORTUNITY", resourceCulture);
            }
        }
        
        public static string CreateMergeTable__MERGEFIELD__ {
            get {
                return ResourceManager.GetString("CreateMergeTable__MERGEFIELD__", resourceCulture);
            }
        }
        
        public static string CustomTables {
            get {
                return ResourceManager.GetString("CustomTables", resourceCulture);
            }
        }
        
        public static string DATE_TIME_MASK {
            get {
                return ResourceManager.GetString("DATE_TIME_MASK", resourceCulture);
            }
        }
        
        public static string DateQueryValue1 {
            get {
                return ResourceManager.GetString("DateQueryValue1", resourceCulture);
            }
        }
        
        public static string DateQueryValue2 {
            get {
                return ResourceManager.GetString("DateQueryValue2", resourceCulture);
            }
        }
        
        public static string DateQueryValue3 {
            get {
                return ResourceManager.GetString("DateQueryValue3", resourceCulture);
            }
        }
        
        public static string DemoDataHelper_General_Home_Loans {
            get {
                return ResourceManager.GetString("DemoDataHelper_General_Home_Loans", resourceCulture);
            }
        }
        
        public static string Dot_DOC {
            get {
                return ResourceManager.GetString("Dot_DOC", resourceCulture);
            }
        }
        
        public static string EMAIL_ADDRESS {
            get {
                return ResourceManager.GetString("EMAIL_ADDRESS", resourceCulture);
            }
        }
        
        public static string EditRecord_Page_Load_alert_Record_not_found__message {
            get {
                return ResourceManager.GetString("EditRecord_Page_Load_alert_Record_not_found__message", resourceCulture);
            }
        }
        
        public static string Err_InvalidSession {
            get {
                return ResourceManager.GetString("Err_InvalidSession", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string Error_While_Customizing_Fields_For_Grid {
            get {
                return ResourceManager.GetString("Error_While_Customizing_Fields_For_Grid", resourceCulture);
            }
        }
        
        public static string Error_While_Initializing_Custom_Entities {
            get {
                return ResourceManager.GetString("Error_While_Initializing_Custom_Entities", resourceCulture);
            }
        }
        
        public static string Export_to_Excel_in_Progress {
            get {
                return ResourceManager.GetString("Export_to_Excel_in_Progress", resourceCulture);
            }
        }
        
        public static string FIELD_OBJECT_WAS_NOT_FOUND {
            get {
                return ResourceManager.GetString("FIELD_OBJECT_WAS_NOT_FOUND", resourceCulture);
            }
        }
        
        public static string FINANCIAL_SERVICE_GROUPS {
            get {
                return ResourceManager.GetString("FINANCIAL_SERVICE_GROUPS", resourceCulture);
            }
        }
        
        public static string GRID_LINK_TYPE {
            get {
                return ResourceManager.GetString("GRID_LINK_TYPE", resourceCulture);
            }
        }
        
        public static string GetChildTableFields_Extraction_of_child_table_merge_fields_failed__ {
            get {
                return ResourceManager.GetString("GetChildTableFields_Extraction_of_child_table_merge_fields_failed__", resourceCulture);
            }
        }
        
        public static string GetChildTableFields_MERGEFIELD_ {
            get {
                return ResourceManager.GetString("GetChildTableFields_MERGEFIELD_", resourceCulture);
            }
        }
        
        public static string GetChildTableFields__MERGEFORMAT {
            get {
                return ResourceManager.GetString("GetChildTableFields__MERGEFORMAT", resourceCulture);
            }
        }
        
        public static string Guid {
            get {
                return ResourceManager.GetString("Guid", resourceCulture);
            }
        }
        
        public static string HasChildTableFields__MERGEFIELD_ {
            get {
                return ResourceManager.GetString("HasChildTableFields__MERGEFIELD_", resourceCulture);
            }
        }
        
        public static string INTERNET_URL_MASK {
            get {
                return ResourceManager.GetString("INTERNET_URL_MASK", resourceCulture);
            }
        }
        
        public static string ImportSchemaForm_Bg_DoWork_Picklist_created_ {
            get {
                return ResourceManager.GetString("ImportSchemaForm_Bg_DoWork_Picklist_created_", resourceCulture);
            }
        }
        
        public static string LINK_TO {
            get {
                return ResourceManager.GetString("LINK_TO", resourceCulture);
            }
        }
        
        public static string ManageCascadingDropdownsForm_LoadDropdowns_Table_not_found__ {
            get {
                return ResourceManager.GetString("ManageCascadingDropdownsForm_LoadDropdowns_Table_not_found__", resourceCulture);
            }
        }
        
        public static string ManageCascadingDropdownsForm_ReloadCascDropdowns_Source_Field_Alias {
            get {
                return ResourceManager.GetString("ManageCascadingDropdownsForm_ReloadCascDropdowns_Source_Field_Alias", resourceCulture);
            }
        }
        
        public static string ManageCascadingDropdownsForm_ReloadCascDropdowns_Target_Field_Alias {
            get {
                return ResourceManager.GetString("ManageCascadingDropdownsForm_ReloadCascDropdowns_Target_Field_Alias", resourceCulture);
            }
        }
        
        public static string ManageCustomTablesForm_LoadLanguageStrings_Table_Management {
            get {
                return ResourceManager.GetString("ManageCustomTablesForm_LoadLanguageStrings_Table_Management", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadDropdownNames_Activity {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadDropdownNames_Activity", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadDropdownNames_Annual_Event {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadDropdownNames_Annual_Event", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadDropdownNames_Calculated {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadDropdownNames_Calculated", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadDropdownNames_Character {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadDropdownNames_Character", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadDropdownNames_Currency {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadDropdownNames_Currency", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadDropdownNames_Date {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadDropdownNames_Date", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadDropdownNames_Date_Time {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadDropdownNames_Date_Time", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadDropdownNames_Decimal {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadDropdownNames_Decimal", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadDropdownNames_Email {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadDropdownNames_Email", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadDropdownNames_Initial_Caps {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadDropdownNames_Initial_Caps", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadDropdownNames_Link {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadDropdownNames_Link", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadDropdownNames_Lowercase {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadDropdownNames_Lowercase", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadDropdownNames_Memo {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadDropdownNames_Memo", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadDropdownNames_Number {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadDropdownNames_Number", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadDropdownNames_Picture {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadDropdownNames_Picture", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadDropdownNames_Progress {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadDropdownNames_Progress", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadDropdownNames_Time {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadDropdownNames_Time", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadDropdownNames_URL_Address {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadDropdownNames_URL_Address", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadDropdownNames_Uppercase {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadDropdownNames_Uppercase", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadDropdownNames_Yes_No {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadDropdownNames_Yes_No", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadStrings_Additional_Settings {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadStrings_Additional_Settings", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadStrings_Allow_blank_values {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadStrings_Allow_blank_values", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadStrings_Basic_Settings {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadStrings_Basic_Settings", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadStrings_Decimal_Settings {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadStrings_Decimal_Settings", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadStrings_Dropdown_Options {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadStrings_Dropdown_Options", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadStrings_Enable_type_ahead {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadStrings_Enable_type_ahead", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadStrings_Field_Type {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadStrings_Field_Type", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadStrings_Generate_history_on_field_change {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadStrings_Generate_history_on_field_change", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadStrings_Limit_to_list {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadStrings_Limit_to_list", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadStrings_Note__In_order_for_the_sequential_field_to_function__it_must_be_present_on_your_custom_table_layout_ {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadStrings_Note__In_order_for_the_sequential_field_to_function__it_must_be_present_on_your_custom_table_layout_", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadStrings_Resize_picture_automatically {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadStrings_Resize_picture_automatically", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadStrings_Resolution_Settings {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadStrings_Resolution_Settings", resourceCulture);
            }
        }
        
        public static string ManageFieldForm_LoadStrings_Sequential {
            get {
                return ResourceManager.GetString("ManageFieldForm_LoadStrings_Sequential", resourceCulture);
            }
        }
        
        public static string ManageField_ASPxCallback1_Callback_The_entered_formula_does_not_appear_to_be_valid__Please_try_again_ {
            get {
                return ResourceManager.GetString("ManageField_ASPxCallback1_Callback_The_entered_formula_does_not_appear_to_be_valid__Please_try_again_", resourceCulture);
            }
        }
        
        public static string ManageField_InitializeVariables_Please_create_and_select_a_valid_table_before_creating_a_field {
            get {
                return ResourceManager.GetString("ManageField_InitializeVariables_Please_create_and_select_a_valid_table_before_creating_a_field", resourceCulture);
            }
        }
        
        public static string ManageField_InitializeVariables_Unable_to_load_page_because_current_user_is_not_an_Administrator_or_Manager_ {
            get {
                return ResourceManager.GetString("ManageField_InitializeVariables_Unable_to_load_page_because_current_user_is_not_an_Administrator_or_Manager_", resourceCulture);
            }
        }
        
        public static string ManageField_LoadDropdownNames_Currency {
            get {
                return ResourceManager.GetString("ManageField_LoadDropdownNames_Currency", resourceCulture);
            }
        }
        
        public static string ManageField_LoadDropdownNames_Days_since__date_to_today_ {
            get {
                return ResourceManager.GetString("ManageField_LoadDropdownNames_Days_since__date_to_today_", resourceCulture);
            }
        }
        
        public static string ManageField_LoadDropdownNames_Days_until__today_to_date_ {
            get {
                return ResourceManager.GetString("ManageField_LoadDropdownNames_Days_until__today_to_date_", resourceCulture);
            }
        }
        
        public static string ManageField_LoadDropdownNames_Decimal {
            get {
                return ResourceManager.GetString("ManageField_LoadDropdownNames_Decimal", resourceCulture);
            }
        }
        
        public static string ManageField_LoadDropdownNames_Difference____ {
            get {
                return ResourceManager.GetString("ManageField_LoadDropdownNames_Difference____", resourceCulture);
            }
        }
        
        public static string ManageField_LoadDropdownNames_Number {
            get {
                return ResourceManager.GetString("ManageField_LoadDropdownNames_Number", resourceCulture);
            }
        }
        
        public static string ManageField_LoadDropdownNames_Product____ {
            get {
                return ResourceManager.GetString("ManageField_LoadDropdownNames_Product____", resourceCulture);
            }
        }
        
        public static string ManageField_LoadDropdownNames_Quotient____ {
            get {
                return ResourceManager.GetString("ManageField_LoadDropdownNames_Quotient____", resourceCulture);
            }
        }
        
        public static string ManageField_LoadDropdownNames_Sum____ {
            get {
                return ResourceManager.GetString("ManageField_LoadDropdownNames_Sum____", resourceCulture);
            }
        }
        
        public static string ManageField_LoadDropdownNames_Years_since__date_to_today_ {
            get {
                return ResourceManager.GetString("ManageField_LoadDropdownNames_Years_since__date_to_today_", resourceCulture);
            }
        }
        
        public static string ManageField_LoadDropdownNames_Years_until__today_to_date_ {
            get {
                return ResourceManager.GetString("ManageField_LoadDropdownNames_Years_until__today_to_date_", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_All_necessary_information_about_the_field_has_been_collected__Please_press_the__Next__button_to_lock_the_database_and_edit_this_field_ {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_All_necessary_information_about_the_field_has_been_collected__Please_press_the__Next__button_to_lock_the_database_and_edit_this_field_", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Allow_Multiselect {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Allow_Multiselect", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Calculated_Field_Settings {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Calculated_Field_Settings", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Calculated_field_type__ {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Calculated_field_type__", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Default_Value {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Default_Value", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Display_calculated_field_as__ {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Display_calculated_field_as__", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Field_Length {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Field_Length", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Field_Name {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Field_Name", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Field_Name_is_required {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Field_Name_is_required", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Field_Settings {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Field_Settings", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Field_Type {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Field_Type", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Field__ {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Field__", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Fields_ {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Fields_", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Formula {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Formula", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Functions_ {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Functions_", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Height {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Height", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Initial_Value {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Initial_Value", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Link_field_settings {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Link_field_settings", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Linked_Table {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Linked_Table", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Minimum_Digits {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Minimum_Digits", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Number_of_decimal_places_to_the_left_of_the_decimal_separator {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Number_of_decimal_places_to_the_left_of_the_decimal_separator", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Number_of_decimal_places_to_the_right_of_the_decimal_separator__ {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Number_of_decimal_places_to_the_right_of_the_decimal_separator__", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Parameters_ {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Parameters_", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Picture_Options {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Picture_Options", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Prefix {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Prefix", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Select_a_field_and_formula__The_calculated_field_will_display_the_different_from_the_Field_date_to__or_from__today_s_date_ {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Select_a_field_and_formula__The_calculated_field_will_display_the_different_from_the_Field_date_to__or_from__today_s_date_", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Sequential_Field {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Sequential_Field", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Show_Descriptions {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Show_Descriptions", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Specify_the_formats_or_rules_for_entering_data_in_the_field_ {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Specify_the_formats_or_rules_for_entering_data_in_the_field_", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Suffix {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Suffix", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_The_field_is_now_being_updated__Please_do_not_interrupt_this_process_otherwise_your_database_may_be_left_in_a_locked_state_ {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_The_field_is_now_being_updated__Please_do_not_interrupt_this_process_otherwise_your_database_may_be_left_in_a_locked_state_", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_The_field_was_updated_successfully__Your_database_now_unlocked_ {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_The_field_was_updated_successfully__Your_database_now_unlocked_", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_To_the_right_ {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_To_the_right_", resourceCulture);
            }
        }
        
        public static string ManageField_LoadStrings_Width {
            get {
                return ResourceManager.GetString("ManageField_LoadStrings_Width", resourceCulture);
            }
        }
        
        public static string ManageField_SetDefaults_Field_name_contains_illegal_characters_ {
            get {
                return ResourceManager.GetString("ManageField_SetDefaults_Field_name_contains_illegal_characters_", resourceCulture);
            }
        }
        
        public static string ManageField_SubmitFieldBtn_A_field_with_this_name_already_exists_ {
            get {
                return ResourceManager.GetString("ManageField_SubmitFieldBtn_A_field_with_this_name_already_exists_", resourceCulture);
            }
        }
        
        public static string ManageField_SubmitFieldBtn_identical_name_within_the_same_database_ {
            get {
                return ResourceManager.GetString("ManageField_SubmitFieldBtn_identical_name_within_the_same_database_", resourceCulture);
            }
        }
        
        public static string ManageField_Validate_Table {
            get {
                return ResourceManager.GetString("ManageField_Validate_Table", resourceCulture);
            }
        }
        
        public static string NotForDebug_SC {
            get {
                return ResourceManager.GetString("NotForDebug_SC", resourceCulture);
            }
        }
        
        public static string OPPORTUNITIES {
            get {
                return ResourceManager.GetString("OPPORTUNITIES", resourceCulture);
            }
        }
        
        public static string PLUGIN {
            get {
                return ResourceManager.GetString("PLUGIN", resourceCulture);
            }
        }
        
        public static string Page_Load_Critical_Error__The_framework_has_not_been_initialized_ {
            get {
                return ResourceManager.GetString("Page_Load_Critical_Error__The_framework_has_not_been_initialized_", resourceCulture);
            }
        }
        
        public static string PerformMailMerge_MailMerge_ {
            get {
                return ResourceManager.GetString("PerformMailMerge_MailMerge_", resourceCulture);
            }
        }
        
        public static string PerformMailMerge_MailMerge_docx {
            get {
                return ResourceManager.GetString("PerformMailMerge_MailMerge_docx", resourceCulture);
            }
        }
        
        public static string PerformMailMerge_Tables4Tender___Version_FOR_TESTING_ONLY {
            get {
                return ResourceManager.GetString("PerformMailMerge_Tables4Tender___Version_FOR_TESTING_ONLY", resourceCulture);
            }
        }
        
        public static string PerformMailMerge_You_must_have_a_valid_ValroTix_license_to_use_the_mail_merge_functionality {
            get {
                return ResourceManager.GetString("PerformMailMerge_You_must_have_a_valid_ValroTix_license_to_use_the_mail_merge_functionality", resourceCulture);
            }
        }
        
        public static string PopulationTemplates_tsbtnSavegrid_Click_Configuration_files__cfgx___cfgx {
            get {
                return ResourceManager.GetString("PopulationTemplates_tsbtnSavegrid_Click_Configuration_files__cfgx___cfgx", resourceCulture);
            }
        }
        
        public static string RecordNotFound_Message {
            get {
                return ResourceManager.GetString("RecordNotFound_Message", resourceCulture);
            }
        }
        
        public static string SKIN {
            get {
                return ResourceManager.GetString("SKIN", resourceCulture);
            }
        }
        
        public static string SOCIAL_MEDIA_MASK {
            get {
                return ResourceManager.GetString("SOCIAL_MEDIA_MASK", resourceCulture);
            }
        }
        
        public static string Session_CustomTableManager {
            get {
                return ResourceManager.GetString("Session_CustomTableManager", resourceCulture);
            }
        }
        
        public static string TABLEMANAGERKEY {
            get {
                return ResourceManager.GetString("TABLEMANAGERKEY", resourceCulture);
            }
        }
        
        public static string TABLE_Contact {
            get {
                return ResourceManager.GetString("TABLE_Contact", resourceCulture);
            }
        }
        
        public static string TABLE_Opportunity {
            get {
                return ResourceManager.GetString("TABLE_Opportunity", resourceCulture);
            }
        }
        
        public static string TWELVE_HR_TIME_FORMAT {
            get {
                return ResourceManager.GetString("TWELVE_HR_TIME_FORMAT", resourceCulture);
            }
        }
        
        public static string TemplateEditor_aspx_cs_Constructor {
            get {
                return ResourceManager.GetString("TemplateEditor_aspx_cs_Constructor", resourceCulture);
            }
        }
        
        public static string Template_File_Folder {
            get {
                return ResourceManager.GetString("Template_File_Folder", resourceCulture);
            }
        }
        
        public static string ThereIsNoOpenProject {
            get {
                return ResourceManager.GetString("ThereIsNoOpenProject", resourceCulture);
            }
        }
        
        public static string ToBeBFalse {
            get {
                return ResourceManager.GetString("ToBeBFalse", resourceCulture);
            }
        }
        
        public static string ToBeBTrue {
            get {
                return ResourceManager.GetString("ToBeBTrue", resourceCulture);
            }
        }
        
        public static string UNIQUE {
            get {
                return ResourceManager.GetString("UNIQUE", resourceCulture);
            }
        }
        
        public static string Update_InvalidFieldType {
            get {
                return ResourceManager.GetString("Update_InvalidFieldType", resourceCulture);
            }
        }
        
        public static string Update_Progress {
            get {
                return ResourceManager.GetString("Update_Progress", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_ADD_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_ADD_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_ADD_DESCRIPTION_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_ADD_DESCRIPTION_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_CANCEL_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_CANCEL_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_COLLAPSE_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_COLLAPSE_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_CONFIRM_DELETE_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_CONFIRM_DELETE_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_CONTEXT_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_CONTEXT_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_COPY_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_COPY_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_CUSTOM_ACTION_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_CUSTOM_ACTION_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_CUSTOM_ADDIN_NAME {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_CUSTOM_ADDIN_NAME", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_DELETE_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_DELETE_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_DELETE_RECORD_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_DELETE_RECORD_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_DETAILS_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_DETAILS_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_DETAILS_DESCRIPTION_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_DETAILS_DESCRIPTION_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_DOCUMENT_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_DOCUMENT_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_DUPLICATE_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_DUPLICATE_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_EDIT_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_EDIT_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_EDIT_DESCRIPTION_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_EDIT_DESCRIPTION_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_EXPORTCSV_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_EXPORTCSV_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_EXPORTCSV_DESCRIPTION_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_EXPORTCSV_DESCRIPTION_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_EXPORTXLSX_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_EXPORTXLSX_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_EXPORTXLSX_DESCRIPTION_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_EXPORTXLSX_DESCRIPTION_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_FILTER_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_FILTER_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_FILTER_DESCRIPTION_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_FILTER_DESCRIPTION_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_GROUP_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_GROUP_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_GROUP_DESCRIPTION_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_GROUP_DESCRIPTION_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_HISTORY_ACTION_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_HISTORY_ACTION_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_LINK_TO_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_LINK_TO_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_NO_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_NO_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_QUERIED_RECORDS_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_QUERIED_RECORDS_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_REFRESH_GRID_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_REFRESH_GRID_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_RELOAD_DATA_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_RELOAD_DATA_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_SAVE_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_SAVE_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_STATUS_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_STATUS_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_STATUS_DESCRIPTION_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_STATUS_DESCRIPTION_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_SUMMARY_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_SUMMARY_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_SWITCH_TO_RECENT_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_SWITCH_TO_RECENT_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_UNLINK_FROM_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_UNLINK_FROM_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_YES_ {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_YES_", resourceCulture);
            }
        }
        
        public static string ValroTixCustomTableGridView_loading_time {
            get {
                return ResourceManager.GetString("ValroTixCustomTableGridView_loading_time", resourceCulture);
            }
        }
        
        public static string WCONTACTFIELDGRIDCONTENT {
            get {
                return ResourceManager.GetString("WCONTACTFIELDGRIDCONTENT", resourceCulture);
            }
        }
        
        public static string WCONTACTFIELDSELECTIONGRIDCONTENT {
            get {
                return ResourceManager.GetString("WCONTACTFIELDSELECTIONGRIDCONTENT", resourceCulture);
            }
        }
        
        public static string WGRID_COLUMN_LOAD {
            get {
                return ResourceManager.GetString("WGRID_COLUMN_LOAD", resourceCulture);
            }
        }
        
        public static string Warn {
            get {
                return ResourceManager.GetString("Warn", resourceCulture);
            }
        }
        
        public static string WebHelper_ShowNotLoggedInPagePleaseLogin {
            get {
                return ResourceManager.GetString("WebHelper_ShowNotLoggedInPagePleaseLogin", resourceCulture);
            }
        }
        
        public static string YouAreNotAllowedToViewThisPage {
            get {
                return ResourceManager.GetString("YouAreNotAllowedToViewThisPage", resourceCulture);
            }
        }
        
        public static string strTableName {
            get {
                return ResourceManager.GetString("strTableName", resourceCulture);
            }
        }
    }
}
