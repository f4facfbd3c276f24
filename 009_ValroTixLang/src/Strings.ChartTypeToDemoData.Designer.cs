namespace ValroTix.Lang {
    public partial class Strings {
        
        public static string CascadeEditorForm_wizard_SelectedPageChanging_The_selected_table_was_not_found_in_the_schema__Please_restart_Act_ {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(10100), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadComboBoxes_Average {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(10330), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadComboBoxes_Count {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(10406), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadComboBoxes_Max {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(10478), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadComboBoxes_Min {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(10546), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadComboBoxes_Sum {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(10614), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Bar {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(10682), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Bottom {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(10744), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Chart_Type {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(10812), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Complex {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(10888), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Function {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(10958), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Funnel {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(11030), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Graph {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(11098), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Graph_Settings {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(11164), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Graph_Style {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(11248), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_KPI {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(11326), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_KPI_Settings {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(11388), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Left {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(11468), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Line {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(11532), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Pie {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(11596), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Please_choose_how_the_field_data_will_be_displayed {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(11658), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Please_choose_the_type_of_KPI_you_wish_to_display {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(11814), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Please_select_how_the_data_will_be_displayed {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(11968), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Please_select_if_you_would_like_to_create_a_new_KPI_report_or_load_an_existing_one {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(12112), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Right {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(12332), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Simple {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(12398), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Summary_Field_Name {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(12466), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Summary_Function {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(12558), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Top {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(12646), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Value_Field {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(12708), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_X_Axis {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(12786), resourceCulture);
            }
        }
        
        public static string ChartTypeForm_LoadStrings_Y_Axis {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(12854), resourceCulture);
            }
        }
        
        public static string CompanyPicker_LoadStrings_Contact_List {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(12922), resourceCulture);
            }
        }
        
        public static string CompanyPicker_LoadStrings_Search_ {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(13002), resourceCulture);
            }
        }
        
        public static string CompanyPicker_LoadStrings_Selected_Contacts {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(13072), resourceCulture);
            }
        }
        
        public static string ContactPicker_LoadStrings_Contact_List {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(13162), resourceCulture);
            }
        }
        
        public static string ContactPicker_LoadStrings_Search {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(13242), resourceCulture);
            }
        }
        
        public static string ContactPicker_LoadStrings_Selected_Contacts {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(13310), resourceCulture);
            }
        }
        
        public static string CopyFieldForm_btnApply_Click_Do_you_really_wish_to_update__0__selected_records_ {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(13400), resourceCulture);
            }
        }
        
        public static string CopyFieldForm_btnApply_Click_Do_you_really_with_to_cancel_the_current_operation_ {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(13562), resourceCulture);
            }
        }
        
        public static string CopyFieldForm_btnApply_Click_Error_occured_during_field_update__Do_you_wish_to_cancel_the_current_operation_ {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(13726), resourceCulture);
            }
        }
        
        public static string CopyFieldForm_btnApply_Click_Please_pick_valid_source_and_destination_fields_ {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(13946), resourceCulture);
            }
        }
        
        public static string CopyFieldForm_btnApply_Click_Records_updated_successfully_ {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(14104), resourceCulture);
            }
        }
        
        public static string CopyFieldForm_LoadStrings_Copy_Field {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(14224), resourceCulture);
            }
        }
        
        public static string CopyFieldForm_LoadStrings_Copy_From {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(14300), resourceCulture);
            }
        }
        
        public static string CopyFieldForm_LoadStrings_Copy_To {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(14374), resourceCulture);
            }
        }
        
        public static string CopyToLinkedRecordsForm_LoadStrings_Act__Field {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(14444), resourceCulture);
            }
        }
        
        public static string CopyToLinkedRecordsForm_LoadStrings_Confirmation {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(14540), resourceCulture);
            }
        }
        
        public static string CopyToLinkedRecordsForm_LoadStrings_Copy_to_Linked_Records {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(14640), resourceCulture);
            }
        }
        
        public static string CopyToLinkedRecordsForm_LoadStrings_Custom_Table_Fields {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(14760), resourceCulture);
            }
        }
        
        public static string CopyToLinkedRecordsForm_LoadStrings_Custom_Table_Selection {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(14874), resourceCulture);
            }
        }
        
        public static string CopyToLinkedRecordsForm_LoadStrings_Data_has_been_migrated_successfully__Please_press_Finish_to_close_this_wizard_ {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(14994), resourceCulture);
            }
        }
        
        public static string CopyToLinkedRecordsForm_LoadStrings_Data_Migration_Complete {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(15226), resourceCulture);
            }
        }
        
        public static string CopyToLinkedRecordsForm_LoadStrings_Field_Mapping {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(15348), resourceCulture);
            }
        }
        
        public static string CopyToLinkedRecordsForm_LoadStrings_Map_Contact_Fields {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(15450), resourceCulture);
            }
        }
        
        public static string CopyToLinkedRecordsForm_LoadStrings_Migrating {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(15562), resourceCulture);
            }
        }
        
        public static string CopyToLinkedRecordsForm_LoadStrings_Migrating_data__Please_wait_ {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(15656), resourceCulture);
            }
        }
        
        public static string CopyToLinkedRecordsForm_LoadStrings_Select_the_table_where_the_data_will_be_copied_to_ {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(15788), resourceCulture);
            }
        }
        
        public static string CopyToLinkedRecordsForm_LoadStrings_The_necessary_info {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(15964), resourceCulture);
            }
        }
        
        public static string CopyToLinkedRecordsForm_wizardControl1_SelectedPageChanging_Please_select_a_valid_table {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(16076), resourceCulture);
            }
        }
        
        public static string CustomizeColumns_LoadStrings_Act__Fields {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(16254), resourceCulture);
            }
        }
        
        public static string CustomizeColumns_LoadStrings_Available_Fields_ {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(16338), resourceCulture);
            }
        }
        
        public static string CustomizeColumns_LoadStrings_Record_Type_ {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(16434), resourceCulture);
            }
        }
        
        public static string CustomizeColumns_LoadStrings_Selected_Fields {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(16520), resourceCulture);
            }
        }
        
        public static string CustomizeColumns_LoadStrings_Selected_Fields_ {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(16612), resourceCulture);
            }
        }
        
        public static string CustomizeColumnsForm_LoadStrings_Add_Contact_Company_columns {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(16706), resourceCulture);
            }
        }
        
        public static string CustomizeColumnsForm_LoadStrings_Automatically_resize_row_height_to_fit_data_of_memo_fields {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(16830), resourceCulture);
            }
        }
        
        public static string CustomizeColumnsForm_LoadStrings_Available_Fields {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(17016), resourceCulture);
            }
        }
        
        public static string CustomizeColumnsForm_LoadStrings_Customize_Columns {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(17118), resourceCulture);
            }
        }
        
        public static string CustomizeColumnsForm_LoadStrings_Do_not_resize_rows_automatically {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(17222), resourceCulture);
            }
        }
        
        public static string CustomizeColumnsForm_LoadStrings_Fields {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(17356), resourceCulture);
            }
        }
        
        public static string CustomizeColumnsForm_LoadStrings_Note__Adding_several_non_custom_table_fields_may_slow_down_the_retrieval_of_records_ {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(17438), resourceCulture);
            }
        }
        
        public static string CustomizeColumnsForm_LoadStrings_Preserve_column_filters_in_List_view {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(17676), resourceCulture);
            }
        }
        
        public static string CustomizeColumnsForm_LoadStrings_Record_Type_ {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(17818), resourceCulture);
            }
        }
        
        public static string CustomizeColumnsForm_LoadStrings_Selected_Fields {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(17912), resourceCulture);
            }
        }
        
        public static string CustomizeColumnsForm_ManageTablesForm_Load_Company {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(18012), resourceCulture);
            }
        }
        
        public static string CustomizeColumnsForm_ManageTablesForm_Load_Contact {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(18116), resourceCulture);
            }
        }
        
        public static string CustomizeColumnsForm_ManageTablesForm_Load_Custom_Table {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(18220), resourceCulture);
            }
        }
        
        public static string CustomizeColumnsForm_ManageTablesForm_Load_Group {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(18334), resourceCulture);
            }
        }
        
        public static string CustomizeColumnsForm_ManageTablesForm_Load_Opportunity {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(18434), resourceCulture);
            }
        }
        
        public static string CustomizeLayoutPropertiesForm_ManageTablesForm_Load_Design_Layout {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(18546), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData__1234_Oak_Street__Cityville {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(18680), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData__1st {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(18792), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData__2nd {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(18858), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData__3456_Pine_Lane__Suburbia {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(18924), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData__3rd {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(19032), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData__4th {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(19098), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData__5678_Maple_Avenue__Townsville {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(19164), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData__7890_Cedar_Road__Countryside {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(19282), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData__9012_Elm_Drive__Villagetown {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(19398), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData_Affordable_Start_Mortgage {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(19512), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData_Affordable_Start_Mortgage__Start_your_homeownership_journey_with_our_Affordable_Start_Mortgage__Experience_low_initial_rates_and_flexible_terms_tailored_to_your_budget_ {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(19620), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData_Annually {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(20014), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData_Bi_weekly {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(20088), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData_Cozy_Cottage_Mortgage_Scheme {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(20164), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData_Cozy_Cottage_Mortgage_Scheme__Embrace_the_charm_of_a_cozy_cottage_with_our_Cozy_Cottage_Mortgage_Scheme__Experience_the_ease_of_owning_your_own_retreat_with_personalized_mortgage_solutions_ {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(20278), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData_David_Davis_Capital_Funding {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(20714), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData_Emily_Brown_Home_Loans {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(20826), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData_Fixed_Rate_Dream_Home_Loan {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(20928), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData_Fixed_Rate_Dream_Home_Loan__Lock_in_your_dreams_with_our_Fixed_Rate_Dream_Home_Loan__Enjoy_the_security_of_predictable_monthly_payments_throughout_the_life_of_your_mortgage_ {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(21038), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData_Flexi_Finance_Home_Loan {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(21442), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData_Flexi_Finance_Home_Loan__Get_the_financial_flexibility_you_need_with_our_Flexi_Finance_Home_Loan__Pay_extra_when_you_can_and_take_advantage_of_adjustable_repayment_options_ {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(21546), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData_Jane_Johnson_Financial_Group {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(21948), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData_John_Smith_Lending_Services {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(22062), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData_Michael_Williams_Mortgage_Solutions {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(22174), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData_Monthly {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(22302), resourceCulture);
            }
        }
        
        public static string DemoDataHelper_AddDemoData_Prime_Property_Equity_Loan {
            get {
                return (string)GetResourceString(GetResourceManager(), GetResourceById(22374), resourceCulture);
            }
        }
    }
}
