namespace ValroTix.Lang {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Strings {
        
        /// <summary>
        ///   Looks up a localized string similar to The field is now being updated..
        /// </summary>
        public static string ManageFieldForm_LoadStrings_The_field_is_now_being_updated {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(76756), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The field was updated successfully.  Your database is now unlocked..
        /// </summary>
        public static string ManageFieldForm_LoadStrings_The_field_was_updated_successfully__Your_database_is_now_unlocked_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(76876), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To allow users to enter data into this field, it must be added to your layout.  To do this, click &apos;Design Layouts&apos; from the &apos;Manage Custom Tables&apos; dialog..
        /// </summary>
        public static string ManageFieldForm_LoadStrings_To_allow_users_to_enter_data_into_this_field__it_must_be_added_to_your_layout__To_do_this__click__Design_Layouts__from_the__Manage_Custom_Tables__dialog_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(77068), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To the right:.
        /// </summary>
        public static string ManageFieldForm_LoadStrings_To_the_right_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(77434), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updating field - .
        /// </summary>
        public static string ManageFieldForm_LoadStrings_Updating_field___ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(77520), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use dropdown list.
        /// </summary>
        public static string ManageFieldForm_LoadStrings_Use_dropdown_list {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(77614), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use this wizard to create or edit a custom table field..
        /// </summary>
        public static string ManageFieldForm_LoadStrings_Use_this_wizard_to_create_or_edit_a_custom_table_field_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(77708), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value Settings.
        /// </summary>
        public static string ManageFieldForm_LoadStrings_Value_Settings {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(77878), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width.
        /// </summary>
        public static string ManageFieldForm_LoadStrings_Width {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(77966), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Field name cannot be blank..
        /// </summary>
        public static string ManageFieldForm_wizardControl1_SelectedPageChanging_Field_name_cannot_be_blank_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(78036), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Field name must be within 1 to 64 characters long..
        /// </summary>
        public static string ManageFieldForm_wizardControl1_SelectedPageChanging_Field_name_must_be_within_1_to_64_characters_long_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(78198), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Field name must not contain illegal characters.  The following characters are illegal and must be removed:  &apos; newline character.
        /// </summary>
        public static string ManageFieldForm_wizardControl1_SelectedPageChanging_Field_name_must_not_contain_illegal_characters_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(78406), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a valid dropdown before continuing..
        /// </summary>
        public static string ManageFieldForm_wizardControl1_SelectedPageChanging_Please_select_a_valid_dropdown_before_continuing_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(78608), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The sum of the digits to the left and right of the decimal separator must not exceed 30.  Please lower one of the values until the combined total is 30 or less..
        /// </summary>
        public static string ManageFieldForm_wizardControl1_SelectedPageChanging_The_sum_of_the_digits_to_the_left_and_right_of_the_decimal_separator_must_not_exceed_30__Please_lower_one_of_the_values_until_the_combined_total_is_30_or_less_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(78814), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to load page because current user is not an Administrator or Manager..
        /// </summary>
        public static string ManageParentTables_InitializeVariables_Unable_to_load_page_because_current_user_is_not_an_Administrator_or_Manager_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(79240), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All necessary information about the parent table has been collected. Please press the &apos;Next&apos; button to edit this link..
        /// </summary>
        public static string ManageParentTables_LoadStrings_All_necessary_information_about_the_parent_table_has_been_collected__Please_press_the__Next__button_to_edit_this_link_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(79474), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Back.
        /// </summary>
        public static string ManageParentTables_LoadStrings_Back {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(79776), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finish.
        /// </summary>
        public static string ManageParentTables_LoadStrings_Finish {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(79850), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next.
        /// </summary>
        public static string ManageParentTables_LoadStrings_Next {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(79928), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parent table is required.
        /// </summary>
        public static string ManageParentTables_LoadStrings_Parent_table_is_required {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(80002), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Link Field.
        /// </summary>
        public static string ManageParentTables_LoadStrings_Select_Link_Field {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(80116), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Parent Table.
        /// </summary>
        public static string ManageParentTables_LoadStrings_Select_Parent_Table {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(80216), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Link field is used to store the unique IDs of records from the parent table and must not be modified manually..
        /// </summary>
        public static string ManageParentTables_LoadStrings_The_Link_field_is_used_to_store_the_unique_IDs_of_records_from_the_parent_table_and_must_not_be_modified_manually_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(80320), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Link field must be a character field with a length of at least 36 characters.
        /// </summary>
        public static string ManageParentTables_LoadStrings_The_Link_field_must_be_a_character_field_with_a_length_of_at_least_36_characters {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(80614), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The parent table link is being created. Please wait....
        /// </summary>
        public static string ManageParentTables_LoadStrings_The_parent_table_link_is_being_created__Please_wait___ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(80840), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To close this wizard, click &apos;Finish&apos;..
        /// </summary>
        public static string ManageParentTables_LoadStrings_To_close_this_wizard__click_Finish_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(81014), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you really wish to delete the selected parent table link?.
        /// </summary>
        public static string ManageParentTablesForm_lnkDeleteParent_Click_Do_you_really_wish_to_delete_the_selected_parent_table_link_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(81150), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Parent Link.
        /// </summary>
        public static string ManageParentTablesForm_LoadLanguageStrings_Add_Parent_Link {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(81364), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure Parent Tables.
        /// </summary>
        public static string ManageParentTablesForm_LoadLanguageStrings_Configure_Parent_Tables {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(81484), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configured Parent Tables.
        /// </summary>
        public static string ManageParentTablesForm_LoadLanguageStrings_Configured_Parent_Tables {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(81620), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Parent Link.
        /// </summary>
        public static string ManageParentTablesForm_LoadLanguageStrings_Delete_Parent_Link {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(81758), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Parent Link.
        /// </summary>
        public static string ManageParentTablesForm_LoadLanguageStrings_Edit_Parent_Link {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(81884), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage Parent Tables.
        /// </summary>
        public static string ManageParentTablesForm_LoadLanguageStrings_Manage_Parent_Tables {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(82006), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Field Name.
        /// </summary>
        public static string ManageParentTablesForm_ReloadParentLinks_Field_Name {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(82136), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parent Table.
        /// </summary>
        public static string ManageParentTablesForm_ReloadParentLinks_Parent_Table {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(82242), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occured while saving ValroTix schema:  .
        /// </summary>
        public static string ManageTableForm_CreateTable_Error_occured_while_saving_ValroTix_Schema__ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(82352), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occured while updating table:  .
        /// </summary>
        public static string ManageTableForm_CreateTable_Error_occured_while_updating_table__ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(82504), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ....
        /// </summary>
        public static string ManageTableForm_LoadStrings_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(82636), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Additional Settings.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Additional_Settings {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(82696), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic Settings.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Basic_Settings {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(82794), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Browse....
        /// </summary>
        public static string ManageTableForm_LoadStrings_Browse {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(82882), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &apos;Child Table&apos; ....
        /// </summary>
        public static string ManageTableForm_LoadStrings_Child_Table_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(82954), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Child Table Settings.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Child_Table_Settings {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(83038), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirm.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Confirm {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(83138), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirm Changes.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Confirm_Changes {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(83212), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display Name.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Display_Name {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(83302), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In order to use this new table, please log off from Act!, and log back in..
        /// </summary>
        public static string ManageTableForm_LoadStrings_In_order_to_use_this_new_table__please_log_off_from_Act__and_log_back_in_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(83386), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link To Companies.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Link_To_Companies {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(83592), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link To Contacts.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Link_To_Contacts {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(83686), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link To Groups.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Link_To_Groups {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(83778), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link To Opportunities.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Link_To_Opportunities {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(83866), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logo.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Logo {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(83968), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage Table.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Manage_Table {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(84036), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Note:  In order to populate the above dropdown, a parent link must be created in the child table by accessing the &apos;Manage Parent Tables&apos; section under &apos;Manage Custom Tables&apos;..
        /// </summary>
        public static string ManageTableForm_LoadStrings_Note__In_order_to_populate_the_above_dropdown__a_parent_link_must_be_created_in_the_child_table_by_accessing_the__Manage_Parent_Tables__section_under__Manage_Custom_Tables_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(84120), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select which child table will be displayed once the user clicks the &apos;Child Table&apos; toggle button:.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Please_select_which_child_table_will_be_displayed_once_the_user_clicks_the__Child_Table__toggle_button_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(84524), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please specify the standard Act! entities that this table will be linked to:.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Please_specify_the_standard_Act_entities_that_this_table_will_be_linked_to_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(84790), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processing Table Changes.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Processing_Table_Changes {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(85000), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Reset {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(85108), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show as a Company tab.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Show_as_a_Company_tab {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(85178), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show as a Contact tab.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Show_as_a_Contact_tab {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(85280), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show as a Group tab.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Show_as_a_Group_tab {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(85382), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show as an Opportunity tab.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Show_as_an_Opportunity_tab {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(85480), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show in Navbar.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Show_in_Navbar {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(85592), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table Links.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Table_Links {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(85680), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table Name.
        /// </summary>
        public static string ManageTableForm_LoadStrings_Table_Name {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(85762), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The table is now being updated..
        /// </summary>
        public static string ManageTableForm_LoadStrings_The_table_is_now_being_updated {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(85842), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The table was updated successfully.  Your database is now unlocked..
        /// </summary>
        public static string ManageTableForm_LoadStrings_The_table_was_updated_successfully__Your_database_is_now_unlocked_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(85962), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linking custom tables to more than two Act! entities may have a negative performance impact and should be done only if absolutely necessary..
        /// </summary>
        public static string ManageTableForm_TableLinkCheckboxes_Click_Linking_custom_tables_to_more_than_two_Act__entities_may_have_a_negative_performance_impact_and_should_be_done_only_if_absolutely_necessary_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(86154), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select at least one entity that this table will be linked with..
        /// </summary>
        public static string ManageTableForm_wizardControl1_SelectedPageChanging_Please_select_at_least_one_entity_that_this_table_will_be_linked_with_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(86522), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table display name cannot be blank..
        /// </summary>
        public static string ManageTableForm_wizardControl1_SelectedPageChanging_Table_display_name_cannot_be_blank_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(86770), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table name cannot be blank..
        /// </summary>
        public static string ManageTableForm_wizardControl1_SelectedPageChanging_Table_name_cannot_be_blank_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(86948), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table name must be within 1 to 32 characters long..
        /// </summary>
        public static string ManageTableForm_wizardControl1_SelectedPageChanging_Table_name_must_be_within_1_to_32_characters_long_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(87110), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table name must not contain illegal characters.  The following characters are illegal and must be removed:  &apos; newline character.
        /// </summary>
        public static string ManageTableForm_wizardControl1_SelectedPageChanging_Table_name_must_not_contain_illegal_characters_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(87318), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Callback &apos;{0}&apos; is a protected field and cannot be deleted..
        /// </summary>
        public static string ManageTables_DeleteFieldCallback_Callback__0__is_a_protected_field_and_cannot_be_deleted_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(87520), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create Field.
        /// </summary>
        public static string ManageTables_LoadStrings_Create_Field {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(87702), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create Table.
        /// </summary>
        public static string ManageTables_LoadStrings_Create_Table {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(87780), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Field.
        /// </summary>
        public static string ManageTables_LoadStrings_Delete_Field {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(87858), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Table.
        /// </summary>
        public static string ManageTables_LoadStrings_Delete_Table {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(87936), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Design Layouts.
        /// </summary>
        public static string ManageTables_LoadStrings_Design_Layouts {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(88014), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Field.
        /// </summary>
        public static string ManageTables_LoadStrings_Edit_Field {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(88096), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Table.
        /// </summary>
        public static string ManageTables_LoadStrings_Edit_Table {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(88170), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Schema.
        /// </summary>
        public static string ManageTables_LoadStrings_Import_Schema {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(88244), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Industry Template Library.
        /// </summary>
        public static string ManageTables_LoadStrings_Industry_Template_Library {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(88324), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage Parent Tables.
        /// </summary>
        public static string ManageTables_LoadStrings_Manage_Parent_Tables {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(88428), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Separate multiple email addresses with comma or semi-colon.
        /// </summary>
        public static string MergeForm_InputBoxForm_Load__Separate_multiple_email_addresses_with_comma_or_semi_colon_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(88522), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BCC Addresses.
        /// </summary>
        public static string MergeForm_InputBoxForm_Load_BCC_Addresses {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(88702), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BCC addresses on the initial email only.
        /// </summary>
        public static string MergeForm_InputBoxForm_Load_BCC_addresses_on_the_initial_email_only {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(88788), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CC Addresses.
        /// </summary>
        public static string MergeForm_InputBoxForm_Load_CC_Addresses {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(88926), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CC addresses on the initial email only.
        /// </summary>
        public static string MergeForm_InputBoxForm_Load_CC_addresses_on_the_initial_email_only {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(89010), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CC/BCC Settings.
        /// </summary>
        public static string MergeForm_InputBoxForm_Load_CC_BCC_Settings {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(89146), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History Type.
        /// </summary>
        public static string MergeForm_InputBoxForm_Load_History_Type {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(89236), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record History.
        /// </summary>
        public static string MergeForm_InputBoxForm_Load_Record_History {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(89320), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject, body, and attachments.
        /// </summary>
        public static string MergeForm_InputBoxForm_Load_Subject__body__and_attachments {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(89408), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject and Body.
        /// </summary>
        public static string MergeForm_InputBoxForm_Load_Subject_and_Body {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(89528), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject Only.
        /// </summary>
        public static string MergeForm_InputBoxForm_Load_Subject_Only {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(89620), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject: .
        /// </summary>
        public static string MergeForm_ProcessContactMerge_Subject__ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(89704), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Act! Field.
        /// </summary>
        public static string MigrateForm_LoadStrings_Act__Field {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(89786), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Contacts.
        /// </summary>
        public static string MigrateForm_LoadStrings_All_Contacts {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(89858), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirmation.
        /// </summary>
        public static string MigrateForm_LoadStrings_Confirmation {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(89934), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current Contact.
        /// </summary>
        public static string MigrateForm_LoadStrings_Current_Contact {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(90010), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current Contact Lookup.
        /// </summary>
        public static string MigrateForm_LoadStrings_Current_Contact_Lookup {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(90092), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom Table Fields.
        /// </summary>
        public static string MigrateForm_LoadStrings_Custom_Table_Fields {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(90188), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom Table Selection.
        /// </summary>
        public static string MigrateForm_LoadStrings_Custom_Table_Selection {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(90278), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data has been migrated successfully.  Please press Finish to close this wizard..
        /// </summary>
        public static string MigrateForm_LoadStrings_Data_has_been_migrated_successfully__Please_press_Finish_to_close_this_wizard_ {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(90374), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Migration Complete.
        /// </summary>
        public static string MigrateForm_LoadStrings_Data_Migration_Complete {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(90582), resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Map Contact Fields.
        /// </summary>
        public static string MigrateForm_LoadStrings_Map_Contact_Fields {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(GetResourceString(GetResourceManager(), GetResourceById(90680), resourceCulture)));
            }
        }
    }
}
