/*
 * Runs a multi-step wizard page that creates a new field on a custom table or edits an existing
 * one, and only administrators or managers may use it. On every request, Page_Load resolves the
 * framework, the table manager stored in session and the target table, rebuilds the localized
 * field-type list, and shows only the wizard tabs that suit the chosen type. The first full load
 * also fills labels, lists and defaults, and it reads the existing field when the request marks an
 * edit. ASPxCallback2 returns snippets to insert into a numeric formula. ASPxCallback1 saves: it
 * locks the database, builds or updates a FieldDescriptor from the controls, saves it, then
 * records type-specific settings in the table's schema settings. A hidden cancel marker, set when
 * the table, the field or its type rules it out, stops the remaining setup steps.
 */
using System;
using System.Web.UI;
using System.Linq;
using System.Collections.Generic;
using DevExpress.Web;
using ValroTix.Web.Shared;
using Act.Framework;
using Act.Framework.PickLists;
using Act.Framework.Database;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using ValroTix.Core;
using ValroTix.Shared;
using ValroTix.Lang;
using ValroTix.Utilities;

namespace ValroTix.Web.Controls
{
    using Logger = ValroTix.Utilities.Logger;
  public partial class ManageField : Act.Web.Framework.Page
  {
    /// <summary>
    /// Framework session object taken from the ACT session manager in InitializeVariables; every
    /// field, pick-list and database-lock call goes through it.
    /// </summary>
    ActFramework Framework = null;
    /// <summary>
    /// Table manager read from session state on each request; it supplies the custom tables, the
    /// schema settings and SaveSchema/RebuildOleDb.
    /// </summary>
    TableManager Schema = null;
    /// <summary>
    /// Table being edited, matched case-insensitively by the table name in the request; stays null
    /// when the request names no table.
    /// </summary>
    CustomTable CurrentCustomTable = null;
    /// <summary>
    /// True when the request parameter (resource 54) equals the resource 1280 marker, which
    /// switches the page from creating a field to editing the one named by sInitialName.
    /// </summary>
    bool fieldInUse = false;

    /// <summary>
    /// This list is rebuilt by LoadFieldType on every request, in the user's language;
    /// UpdateTabVisibility and the save callback rely on it.
    /// </summary>
    private List<UIFieldType> UIFieldTypes = null;

    /// <summary>
    /// Name of the field to edit, taken from the request (resource 1574); the save callback uses it
    /// to find the descriptor to rename.
    /// </summary>
    private string sInitialName = "";

    /// <summary>
    /// Every session key, request key, control name, list entry and marker value on this page comes
    /// from this lookup: it fetches the resource entry for the numeric id and casts it to string.
    /// </summary>
    internal static string GetLocalizedString(int id) {
      return (string)ResourceLookup.ResourceStrings.idw(id);
    }

    protected void Page_PreInit(object sender, EventArgs e) {
      // Applies the DevExpress global theme from the ACT session value under resource key 0; if
      // that session entry is missing, the null-conditional makes the theme null. This must run in
      // PreInit, before controls are created.
      DevExpress.Web.ASPxWebControl.GlobalTheme = ((Act.Web.Framework.Core.SessionManager)((Act.Web.Framework.Page)this).ACTSessionManager).ACTSession[GetLocalizedString(0)]?.ToString();
    }

    protected void Page_Load(object sender, System.EventArgs e) {
      // Runs first because every later step needs Framework, Schema and CurrentCustomTable; it may
      // also set the cancel marker that the checks below read.
      InitializeVariables();

      // The type list is rebuilt on every request, including callbacks, because
      // UpdateTabVisibility and both callbacks resolve the selected type through UIFieldTypes.
      if (hdnCancelEdit.Value != GetLocalizedString(1280))
        LoadFieldType();

      // One-time setup runs only on the initial GET. On postbacks and callbacks the controls keep
      // their posted state, and the lists are not refilled.
      if (!IsPostBack && !IsCallback && hdnCancelEdit.Value != GetLocalizedString(1280)) {
        LoadStrings();
        LoadDropdownNames();
        // SetDefaults must come before LoadCurrentField so that an existing field's values
        // overwrite the Character default and the default linked table.
        SetDefaults();
        LoadLinkedTables();
        if (fieldInUse)
          LoadCurrentField();
      }

      // Skipped when setup cancelled editing. On an ordinary request it runs after LoadFieldType,
      // whose list it needs to turn the combo text into a field type.
      if (hdnCancelEdit.Value != GetLocalizedString(1280))
        UpdateTabVisibility();
    }

    /// <summary>
    /// Load the text for each UI component.
    /// </summary>
    private void LoadStrings() {
      // Sets the UI culture before any Strings property is read, so every label below comes out in
      // the user's language.
      LanguageSelector language = LanguageSelector.GetInstance();
      language.SetCurrentCulture();

      pnlBasicSettings.HeaderText = Strings.ManageTableForm_LoadStrings_Basic_Settings;
      spnFieldName.InnerText = Strings.ManageField_LoadStrings_Field_Name;
      tbFieldName.ValidationSettings.ErrorText = Strings.ManageField_LoadStrings_Field_Name_is_required;
      spnFieldType.InnerText = Strings.ManageField_LoadStrings_Field_Type;
      pnlAdditionalSettings.HeaderText = Strings.ManageTableForm_LoadStrings_Additional_Settings;
      ckbAllowBlank.Text = Strings.ManageFieldForm_LoadStrings_Allow_blank_values;
      ckbGenerateHistory.Text = Strings.ManageFieldForm_LoadStrings_Generate_history_on_field_change;
      ckbDropdown.Text = Strings.ManageFieldForm_LoadStrings_Use_dropdown_list;
      btnNextPersonal.Text = Strings.ManageParentTables_LoadStrings_Next;

      ASPxRoundPanel2.HeaderText = Strings.ManageFieldForm_LoadStrings_Value_Settings;
      spnDefaultValue.InnerText = Strings.ManageField_LoadStrings_Default_Value;
      spnFieldLength.InnerText = Strings.ManageField_LoadStrings_Field_Length;
      pnlSequentialSettings.HeaderText = Strings.ManageFieldForm_LoadStrings_Sequential;
      spnSeqField.InnerText = Strings.ManageField_LoadStrings_Sequential_Field;
      pnlAdditionalSeqSettings.HeaderText = Strings.LocalSeqSettingsForm_LoadStrings_Sequential_Field_Settings;
      spnPrefix.InnerText = Strings.ManageField_LoadStrings_Prefix;
      spnSuffix.InnerText = Strings.ManageField_LoadStrings_Suffix;
      spnInitial.InnerText = Strings.ManageField_LoadStrings_Initial_Value;
      spnMinDigits.InnerText = Strings.ManageField_LoadStrings_Minimum_Digits;
      btnBackFieldLength.Text = Strings.ManageParentTables_LoadStrings_Back;
      btnNextFieldLength.Text = Strings.ManageParentTables_LoadStrings_Next;

      ASPxRoundPanel5.HeaderText = Strings.ManageFieldForm_LoadStrings_Value_Settings;
      spnDefVal.InnerText = Strings.ManageField_LoadStrings_Default_Value;
      ASPxButton6.Text = Strings.ManageParentTables_LoadStrings_Back;
      btnNextDefaultValueYesNo.Text = Strings.ManageParentTables_LoadStrings_Next;

      ASPxRoundPanel7.HeaderText = Strings.ManageField_LoadStrings_Link_field_settings;
      spnLinkedTable.InnerText = Strings.ManageField_LoadStrings_Linked_Table;
      ASPxButton8.Text = Strings.ManageParentTables_LoadStrings_Back;
      btnNextLink.Text = Strings.ManageParentTables_LoadStrings_Next;

      ASPxRoundPanel3.HeaderText = Strings.ManageFieldForm_LoadStrings_Dropdown_Options;
      ckbLimitToList.Text = Strings.ManageFieldForm_LoadStrings_Limit_to_list;
      ckbAllowMultiSelect.Text = Strings.ManageField_LoadStrings_Allow_Multiselect;
      ckbShowDescriptions.Text = Strings.ManageField_LoadStrings_Show_Descriptions;
      ckbEnableTypeAhead.Text = Strings.ManageFieldForm_LoadStrings_Enable_type_ahead;
      ASPxButton2.Text = Strings.ManageParentTables_LoadStrings_Back;
      ASPxButton3.Text = Strings.ManageParentTables_LoadStrings_Next;

      ASPxRoundPanel6.HeaderText = Strings.ManageField_LoadStrings_Picture_Options;
      ckbResizeAutomatically.Text = Strings.ManageFieldForm_LoadStrings_Resize_picture_automatically;
      pnlResRSettings.HeaderText = Strings.ManageFieldForm_LoadStrings_Resolution_Settings;
      spnWidth.InnerText = Strings.ManageField_LoadStrings_Width;
      spnHeight.InnerText = Strings.ManageField_LoadStrings_Height;
      ASPxButton7.Text = Strings.ManageParentTables_LoadStrings_Back;
      btnNextPicSettings.Text = Strings.ManageParentTables_LoadStrings_Next;

      ASPxRoundPanel4.HeaderText = Strings.ManageFieldForm_LoadStrings_Decimal_Settings;
      spnDigitsLeft.InnerText = Strings.ManageField_LoadStrings_Number_of_decimal_places_to_the_left_of_the_decimal_separator;
      spnDigitsRight.InnerText = Strings.ManageField_LoadStrings_To_the_right_;
      ASPxButton4.Text = Strings.ManageParentTables_LoadStrings_Back;
      ASPxButton5.Text = Strings.ManageParentTables_LoadStrings_Next;

      ASPxRoundPanel8.HeaderText = Strings.ManageField_LoadStrings_Calculated_Field_Settings;
      spnCalcFieldType.InnerText = Strings.ManageField_LoadStrings_Calculated_field_type__;
      pnlCalcDate.HeaderText = Strings.ManageField_LoadStrings_Field_Settings;
      spnSelectFieldFormula.InnerText = Strings.ManageField_LoadStrings_Select_a_field_and_formula__The_calculated_field_will_display_the_different_from_the_Field_date_to__or_from__today_s_date_;
      spnFieldLbl.InnerText = Strings.ManageField_LoadStrings_Field__;
      ASPxRoundPanel9.HeaderText = Strings.ManageField_LoadStrings_Formula;
      pnlCalcNumeric.HeaderText = Strings.ManageField_LoadStrings_Field_Settings;
      ASPxRoundPanel10.HeaderText = Strings.ManageField_LoadStrings_Formula;
      pnlSpecifyRule.InnerText = Strings.ManageField_LoadStrings_Specify_the_formats_or_rules_for_entering_data_in_the_field_;
      pnlNumFields.InnerText = Strings.ManageField_LoadStrings_Fields_;
      pnlNumFunctions.InnerText = Strings.ManageField_LoadStrings_Functions_;
      pnlNumParameters.InnerText = Strings.ManageField_LoadStrings_Parameters_;
      spnDisplayAs.InnerText = Strings.ManageField_LoadStrings_Display_calculated_field_as__;
      spnDecPlaceToRight.InnerText = Strings.ManageField_LoadStrings_Number_of_decimal_places_to_the_right_of_the_decimal_separator__;
      btnBackCalcSettings.Text = Strings.ManageParentTables_LoadStrings_Back;
      btnNextCalcSettings.Text = Strings.ManageParentTables_LoadStrings_Next;

      ASPxRoundPanel1.HeaderText = Strings.CopyToLinkedRecordsForm_LoadStrings_Confirmation;
      spnConfirm.InnerText = Strings.ManageField_LoadStrings_All_necessary_information_about_the_field_has_been_collected__Please_press_the__Next__button_to_lock_the_database_and_edit_this_field_;
      btnBackConfirm.Text = Strings.ManageParentTables_LoadStrings_Back;
      btnNextConfirm.Text = Strings.ManageParentTables_LoadStrings_Next;

      pnlProgress.HeaderText = Strings.ManageTableForm_LoadStrings_Processing_Table_Changes;
      spnProgress.InnerText = Strings.ManageField_LoadStrings_The_field_is_now_being_updated__Please_do_not_interrupt_this_process_otherwise_your_database_may_be_left_in_a_locked_state_;
      btnBackProgress.Text = Strings.ManageParentTables_LoadStrings_Back;
      btnNextProgress.Text = Strings.ManageParentTables_LoadStrings_Next;

      spnComplete.InnerText = Strings.ManageField_LoadStrings_The_field_was_updated_successfully__Your_database_now_unlocked_;
      spnClickFinish.InnerText = Strings.ManageParentTables_LoadStrings_To_close_this_wizard__click_Finish_;
      btnFinish.Text = Strings.ManageParentTables_LoadStrings_Finish;
      spnSeqNote.InnerText = Strings.ManageFieldForm_LoadStrings_Note__In_order_for_the_sequential_field_to_function__it_must_be_present_on_your_custom_table_layout_;
      lblAddFieldToLayout.InnerText = Strings.ManageFieldForm_LoadStrings_To_allow_users_to_enter_data_into_this_field__it_must_be_added_to_your_layout__To_do_this__click__Design_Layouts__from_the__Manage_Custom_Tables__dialog_;
    }

    /// <summary>
    /// Loads the framework, the table manager and the current table, and checks
    /// that the current user may manage fields.
    /// </summary>
    private void InitializeVariables() {
      // The session manager's framework is cast to ActFramework; the admin check and all later
      // database work use it.
      Framework = (ActFramework)((Act.Web.Framework.Core.SessionManager)ACTSessionManager).Framework;
      // Reads the table manager from session; it is read again below just before the table lookup.
      Schema = (TableManager)Session[GetLocalizedString(66)];

      string sTableName = Request[GetLocalizedString(32)];
      sInitialName = Request[GetLocalizedString(1574)];

      // Non-admins get an exception here, before any table or field is touched, so the page cannot
      // load for them.
      if (!WebHelper.IsAdmin(Framework, Framework.LicenseManager))
        throw new Exception(Strings.ManageField_InitializeVariables_Unable_to_load_page_because_current_user_is_not_an_Administrator_or_Manager_);

      fieldInUse = Request[GetLocalizedString(54)] == GetLocalizedString(1280);

      // Without a table name, CurrentCustomTable stays null. The message and cancel marker make
      // Page_Load skip the steps that would use it, and the return also skips the list attributes
      // below.
      if (string.IsNullOrEmpty(sTableName)) {
        hdnProtectedFieldMsg.Value = Strings.ManageField_InitializeVariables_Please_create_and_select_a_valid_table_before_creating_a_field;
        hdnCancelEdit.Value = GetLocalizedString(1280);
        return;
      }

      Schema = (TableManager)Session[GetLocalizedString(66)];
      // Case-insensitive match on the table name, for example "Orders" matches "orders".
      // FirstOrDefault yields null when no table matches.
      CurrentCustomTable = Schema.CustomTables.FirstOrDefault(x => x.Table.Name.ToLower() == sTableName.ToLower());

      // Sets the same attribute (resource key 5714) on the three formula helper list boxes, each
      // with its own resource value.
      lbCalcNumericFields.Attributes[GetLocalizedString(5714)] = GetLocalizedString(5738);
      lbCalcNumericFunctions.Attributes[GetLocalizedString(5714)] = GetLocalizedString(5800);
      lbCalcNumericParameters.Attributes[GetLocalizedString(5714)] = GetLocalizedString(5868);
    }

    /// <summary>
    /// Fills the list of field types that can be chosen.
    /// </summary>
    private void LoadFieldType() {
      // Sets the culture first so that the localized names stored in each entry match the labels
      // LoadStrings shows.
      LanguageSelector.GetInstance().SetCurrentCulture();
      // A new list is built on each call, so entries never pile up across requests. Each entry
      // pairs a CustomFieldType with its localized display name.
      UIFieldTypes = new List<UIFieldType>();
      UIFieldTypes.Add(new UIFieldType { FieldType = CustomFieldType.Activity, LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Activity });
      UIFieldTypes.Add(new UIFieldType { FieldType = CustomFieldType.AnnualEvent, LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Annual_Event });
      UIFieldTypes.Add(new UIFieldType { FieldType = CustomFieldType.Calculated, LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Calculated });
      UIFieldTypes.Add(new UIFieldType { FieldType = CustomFieldType.Character, LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Character });
      UIFieldTypes.Add(new UIFieldType { FieldType = CustomFieldType.Currency, LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Currency });
      UIFieldTypes.Add(new UIFieldType { FieldType = CustomFieldType.Date, LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Date });
      UIFieldTypes.Add(new UIFieldType { FieldType = CustomFieldType.DateTime, LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Date_Time });
      UIFieldTypes.Add(new UIFieldType { FieldType = CustomFieldType.Decimal, LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Decimal });
      UIFieldTypes.Add(new UIFieldType { FieldType = CustomFieldType.Email, LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Email });
      UIFieldTypes.Add(new UIFieldType { FieldType = CustomFieldType.InitialCaps, LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Initial_Caps });
      UIFieldTypes.Add(new UIFieldType { FieldType = CustomFieldType.Link, LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Link });
      UIFieldTypes.Add(new UIFieldType { FieldType = CustomFieldType.Lowercase, LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Lowercase });
      UIFieldTypes.Add(new UIFieldType { FieldType = CustomFieldType.Memo, LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Memo });
      UIFieldTypes.Add(new UIFieldType { FieldType = CustomFieldType.Number, LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Number });
      UIFieldTypes.Add(new UIFieldType { FieldType = CustomFieldType.Picture, LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Picture });
      UIFieldTypes.Add(new UIFieldType { FieldType = CustomFieldType.Progress, LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Progress });
      UIFieldTypes.Add(new UIFieldType { FieldType = CustomFieldType.Time, LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Time });
      UIFieldTypes.Add(new UIFieldType { FieldType = CustomFieldType.Uppercase, LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Uppercase });
      UIFieldTypes.Add(new UIFieldType { FieldType = CustomFieldType.URL, LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_URL_Address });
      UIFieldTypes.Add(new UIFieldType { FieldType = CustomFieldType.YesNo, LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Yes_No });

      // Sorts by each entry's ToString text with ordinal, case-sensitive comparison, so the order
      // follows character codes rather than culture rules.
      UIFieldTypes.Sort((a, b) => string.Compare(a.ToString(), b.ToString(), StringComparison.Ordinal));

      // The combo is filled only while it has no items, so repeated requests do not append a
      // second copy of the list.
      if (cbFieldType.Items.Count == 0)
      foreach (UIFieldType uift in UIFieldTypes) {
        cbFieldType.Items.Add(uift.ToString());
      }
    }

    /// <summary>
    /// Fills the pick lists and the calculated field lists.
    /// </summary>
    private void LoadDropdownNames() {
      // Cleared first, so the pick-list names match exactly what Framework.PickLists currently
      // returns.
      cbDropdownName.Items.Clear();
      foreach (PickList pl in Framework.PickLists.GetPickLists()) {
        cbDropdownName.Items.Add(pl.Name);
      }

      // Offers two kinds of calculated field. Index 0 is the date calculation and index 1 is the
      // numeric formula, and both UpdateTabVisibility and the save callback branch on this index.
      cbCalcFieldType.Items.Add(GetLocalizedString(6296));
      cbCalcFieldType.Items.Add(GetLocalizedString(6308));
      cbCalcFieldType.SelectedIndex = 0;

      // Sorts the table's custom fields into the numeric source list (Number, Decimal, Currency)
      // and the date source list (Date, DateTime, AnnualEvent).
      foreach (MutableEntityFieldDescriptor fd in CurrentCustomTable.CustomFields) {
        if (fd.ACTFieldType == FieldDataType.Number || fd.ACTFieldType == FieldDataType.Decimal || fd.ACTFieldType == FieldDataType.Currency) {
          // Looks up the extended properties by matching the descriptor name to the display name,
          // ignoring case. Calculated numeric fields are left out, so a formula cannot reference
          // another calculated field.
          if (!CurrentCustomTable.ExtendedFieldProperties.FirstOrDefault(x => x.FieldDescriptor.Name.ToLower() == fd.DisplayName.ToLower()).IsCalculated)
            lbCalcNumericFields.Items.Add(fd.DisplayName);
        }
        else if (fd.ACTFieldType == FieldDataType.Date || fd.ACTFieldType == FieldDataType.DateTime || fd.ACTFieldType == FieldDataType.AnnualEvent) {
          cbCalcDateField.Items.Add(fd.DisplayName);
        }
      }
      // Preselects the first date field so the date calculation has a source; its text is used
      // later to find the column.
      cbCalcDateField.SelectedIndex = 0;

      // The order matters: the save callback maps selected indexes 0–3 of this list to four
      // different definition formats.
      rbCalcList.Items.Add(Strings.ManageField_LoadDropdownNames_Days_since__date_to_today_);
      rbCalcList.Items.Add(Strings.ManageField_LoadDropdownNames_Days_until__today_to_date_);
      rbCalcList.Items.Add(Strings.ManageField_LoadDropdownNames_Years_since__date_to_today_);
      rbCalcList.Items.Add(Strings.ManageField_LoadDropdownNames_Years_until__today_to_date_);
      rbCalcList.SelectedIndex = 0;

      // Index 0 is Decimal, 1 is Number and 2 is Currency; the save callback uses these indexes to
      // choose the calculated field's data type and precision.
      cbCalcDisplayFieldAs.Items.Add(Strings.ManageField_LoadDropdownNames_Decimal);
      cbCalcDisplayFieldAs.Items.Add(Strings.ManageField_LoadDropdownNames_Number);
      cbCalcDisplayFieldAs.Items.Add(Strings.ManageField_LoadDropdownNames_Currency);
      cbCalcDisplayFieldAs.SelectedIndex = 0;

      // The four function entries line up with indexes 0–3, which ASPxCallback2 turns into
      // insertable formula text.
      lbCalcNumericFunctions.Items.Add(Strings.ManageField_LoadDropdownNames_Sum____);
      lbCalcNumericFunctions.Items.Add(Strings.ManageField_LoadDropdownNames_Difference____);
      lbCalcNumericFunctions.Items.Add(Strings.ManageField_LoadDropdownNames_Product____);
      lbCalcNumericFunctions.Items.Add(Strings.ManageField_LoadDropdownNames_Quotient____);

      // Parameter entries 0 and 1 line up with the two values ASPxCallback2 returns for the
      // parameter list.
      lbCalcNumericParameters.Items.Add(GetLocalizedString(5086));
      lbCalcNumericParameters.Items.Add(GetLocalizedString(5100));
    }

    /// <summary>
    /// Fills the list of tables a link field can point to.
    /// </summary>
    private void LoadLinkedTables() {
      // Four fixed target tables taken from resources. SetDefaults preselects the first, and a
      // saved link field stores whichever text is selected.
      cbLinkedTable.Items.Add(GetLocalizedString(2742));
      cbLinkedTable.Items.Add(GetLocalizedString(5050));
      cbLinkedTable.Items.Add(GetLocalizedString(5036));
      cbLinkedTable.Items.Add(GetLocalizedString(2760));
    }

    /// <summary>
    /// When loading for the first time, load the current
    /// field information from the DB
    /// </summary>
    private void LoadCurrentField() {
      // Stays null unless a field of this table has the requested name; null later cancels
      // editing.
      FieldDescriptor ExistingFieldFD = null;

      // load all field descriptors for the current table
      var fields = Framework.Fields.GetFields(CurrentCustomTable.Table);
      // Shows the requested name at once, so it is already visible even if the checks below cancel
      // editing.
      this.tbFieldName.Text = sInitialName;

      // loop through all of the fields, looking for the one whose name
      // matches the one provided in the URL
      foreach (FieldDescriptor fd in fields) {
        // match?
        if (fd.Name.ToLower() == sInitialName.ToLower()) {
          // save it in a temp variable
          ExistingFieldFD = fd;
          // Stops at the first name match, compared case-insensitively; for example "Status"
          // matches "status".
          break;
        }
      }

      // No matching descriptor: the page shows the protected-field message and sets the cancel
      // marker, so no edit controls are filled.
      if (ExistingFieldFD == null) {
        this.hdnProtectedFieldMsg.Value = string.Format(Strings.ManageTables_DeleteFieldCallback_Callback__0__is_a_protected_field_and_cannot_be_deleted_, sInitialName);
        this.hdnCancelEdit.Value = GetLocalizedString(1280);
        return;
      }

      // Calculated fields are refused with an explanatory message, so the wizard is never filled
      // from a calculated descriptor.
      if (ExistingFieldFD.FieldDataType == FieldDataType.Calculated) {
        this.hdnProtectedFieldMsg.Value = Strings.ManageCustomTablesForm_lnkEditField_Click_Calculated_fields_cannot_be_edited_once_created__If_you_wish_to_change_the_calculation_method_or_field_name__please_delete_the_existing_field_and_it_re_create_it_;
        this.hdnCancelEdit.Value = GetLocalizedString(1280);
        return;
      }

      // Schema settings for this table, found by display name; the dictionaries below are keyed by
      // field name.
      TableSchemaSettings tss = Schema.Schema.GetSchemaSettingsByTableDisplayName(CurrentCustomTable.Table.DisplayName);

      this.tbFieldName.Text = ExistingFieldFD.Name;
      // The type cannot change while editing, so the save callback always sees the type loaded
      // here.
      this.cbFieldType.Enabled = false;

      // Sequential, picture, link, email, progress and activity settings are looked up by the
      // field name.
      if (tss.SequentialFields.Keys.Contains(ExistingFieldFD.Name)) {
        // A sequential field leaves the type combo unchanged, so it keeps the Character type set
        // by SetDefaults; only the sequence settings are copied.
        SequentialFieldProperties sfp = tss.SequentialFields[ExistingFieldFD.Name];
        this.ckbSequentialField.Checked = true;
        this.tbPrefix.Text = sfp.Prefix;
        this.tbSuffix.Text = sfp.Suffix;
        this.nudInitialValue.Value = sfp.InitialValue;
        this.nudMinimumDigits.Value = sfp.MinimumDigits;
      }
      else if (tss.PictureFields.Keys.Contains(ExistingFieldFD.Name)) {
        // Picture, link, email, progress and activity fields are stored with a basic data type, so
        // the wizard type is taken from the settings dictionary rather than from FieldDataType.
        this.cbFieldType.Text = UIFieldTypes.FirstOrDefault(x => x.FieldType == CustomFieldType.Picture).LocalizedFieldType;

        PictureFieldProperties pfp = tss.PictureFields[ExistingFieldFD.Name];
        this.ckbResizeAutomatically.Checked = pfp.AutoResize;
        this.nudPictureWidth.Value = pfp.Width;
        this.nudPictureHeight.Value = pfp.Height;
      }
      else if (tss.LinkFields.Keys.Contains(ExistingFieldFD.Name)) {
        this.cbFieldType.Text = UIFieldTypes.FirstOrDefault(x => x.FieldType == CustomFieldType.Link).LocalizedFieldType;

        LinkFieldProperties lfp = tss.LinkFields[ExistingFieldFD.Name];
        this.cbLinkedTable.Text = lfp.TableName;
        // The target table of an existing link field is locked against change.
        this.cbLinkedTable.Enabled = false;
      }
      else if (tss.EmailFields.Keys.Contains(ExistingFieldFD.Name)) {
        this.cbFieldType.Text = UIFieldTypes.FirstOrDefault(x => x.FieldType == CustomFieldType.Email).LocalizedFieldType;
      }
      else if (tss.ProgressFields.Keys.Contains(ExistingFieldFD.Name)) {
        this.cbFieldType.Text = UIFieldTypes.FirstOrDefault(x => x.FieldType == CustomFieldType.Progress).LocalizedFieldType;
      }
      else if (tss.ActivityFields.Keys.Contains(ExistingFieldFD.Name)) {
        this.cbFieldType.Text = UIFieldTypes.FirstOrDefault(x => x.FieldType == CustomFieldType.Activity).LocalizedFieldType;
      }
      else {
        // Every other field maps its FieldDataType to the CustomFieldType member with the same
        // name. Enum.Parse throws if no such member exists.
        this.cbFieldType.Text = UIFieldTypes.FirstOrDefault(x => x.FieldType == (CustomFieldType)Enum.Parse(typeof(CustomFieldType), ExistingFieldFD.FieldDataType.ToString())).LocalizedFieldType;
      }

      // set the defaults for this existing field
      this.ckbAllowBlank.Checked = ExistingFieldFD.AllowEmpty;
      // History tracking and the allow-blank flag are copied directly from the descriptor for
      // every editable type.
      this.ckbGenerateHistory.Checked = ExistingFieldFD.IsTracked;

      if (ExistingFieldFD.Attributes.Contains(FieldProperty.PickList)) {
        try {
          // The pick-list attribute holds the pick-list ID and the list options. A missing pick
          // list leaves the dropdown unchecked, and any exception in this block is swallowed,
          // leaving the dropdown controls as they were.
          PickListAttribute pld = (PickListAttribute)ExistingFieldFD.Attributes[FieldProperty.PickList];
          PickList pl = Framework.PickLists.GetPickList(pld.PickListID);

          if (pl != null) {
            this.ckbDropdown.Checked = true;
            this.cbDropdownName.Text = pl.Name;
            this.ckbLimitToList.Checked = pld.IsLimitToList;
            this.ckbAllowMultiSelect.Checked = pld.IsMultiSelect;
            this.ckbShowDescriptions.Checked = pld.ShowDescription;
            this.ckbEnableTypeAhead.Checked = pld.IsTypeAhead;
          }
          else {
            this.ckbDropdown.Checked = false;
          }
        }
        catch {
        }
      }

      // Length, decimal precision and default value are loaded only when the descriptor carries
      // that attribute; otherwise the controls keep their markup defaults.
      if (ExistingFieldFD.Attributes.Contains(FieldProperty.Length)) {
        LengthAttribute attribute;
        attribute = (LengthAttribute)ExistingFieldFD.Attributes[FieldProperty.Length];
        this.nudFieldLength.Value = attribute.Length;
      }

      if (ExistingFieldFD.Attributes.Contains(FieldProperty.DecimalPrecision)) {
        DecimalPrecisionAttribute attribute;
        attribute = (DecimalPrecisionAttribute)ExistingFieldFD.Attributes[FieldProperty.DecimalPrecision];
        // Precision is written as text, unlike the Value assignments above; the save callback
        // reads these controls back with int.Parse on Text.
        this.nudLeftDecimals.Text = attribute.LeftPrecision.ToString();
        this.nudRightDecimals.Text = attribute.RightPrecision.ToString();
      }

      if (ExistingFieldFD.Attributes.Contains(FieldProperty.DefaultValue)) {
        DefaultValueAttribute attribute;
        attribute = (DefaultValueAttribute)ExistingFieldFD.Attributes[FieldProperty.DefaultValue];
        // A null default value becomes an empty text box instead of throwing on ToString.
        this.tbDefaultValue.Text = (attribute.DefaultValue == null) ? "" : attribute.DefaultValue.ToString();
      }
    }

    /// <summary>
    /// Sets the default field type, linked table and field name validation.
    /// </summary>
    private void SetDefaults() {
      // The new-field default is Character. It is found by enum value, so it works in any
      // language.
      this.cbFieldType.Text = UIFieldTypes.FirstOrDefault(x => x.FieldType == CustomFieldType.Character).LocalizedFieldType;
      this.cbLinkedTable.Text = GetLocalizedString(2742);
      // The name's validation pattern comes from resource 5930 and is checked by the text box's
      // regular-expression validation.
      this.tbFieldName.ValidationSettings.RegularExpression.ValidationExpression = GetLocalizedString(5930);
      this.tbFieldName.ValidationSettings.RegularExpression.ErrorText = Strings.ManageField_SetDefaults_Field_name_contains_illegal_characters_;
    }

    /// <summary>
    /// Shows the wizard steps that belong to the selected field type.
    /// </summary>
    private void UpdateTabVisibility() {
      string selectedType = cbFieldType.Text;
      // Maps the combo's text back to a type by exact match on the localized name. FirstOrDefault
      // returns null when nothing matches, and reading FieldType then throws.
      CustomFieldType fieldType = UIFieldTypes.FirstOrDefault(x => x.LocalizedFieldType == selectedType).FieldType;

      // The dropdown name picker is enabled only for Character fields with the dropdown option
      // checked and enabled.
      cbDropdownName.Enabled = ckbDropdown.Checked && ckbDropdown.Enabled && fieldType == CustomFieldType.Character;
      pnlResRSettings.Enabled = ckbResizeAutomatically.Checked;
      pnlAdditionalSeqSettings.Enabled = ckbSequentialField.Checked;

      if (fieldType == CustomFieldType.Character) {
        pnlSequentialSettings.Visible = true;
      }
      else {
        // Any non-Character type clears the dropdown option, so the dropdown tab below stays
        // hidden and the save callback attaches no pick list.
        ckbDropdown.Checked = false;
        pnlSequentialSettings.Visible = false;
      }

      // hide all type specific steps, keeping the first one and the last three
      int tabCount = pageControl.TabPages.Count;
      // Example: with 10 tabs, indexes 1–6 are hidden and 0, 7, 8 and 9 (the basic step and the
      // last three) stay visible; the switch then shows the one step for the chosen type.
      for (int i = 0; i < tabCount; i++) {
        if (i == 0 || i == tabCount - 1 || i == tabCount - 2 || i == tabCount - 3)
          continue;
        pageControl.TabPages[i].ClientVisible = false;
      }

      switch (fieldType) {
        case CustomFieldType.Character:
        case CustomFieldType.Uppercase:
        case CustomFieldType.Lowercase:
        case CustomFieldType.URL:
        case CustomFieldType.InitialCaps:
          // Text-like types show the length/default step, and they show the dropdown options step
          // only when a dropdown is in use.
          pageControl.TabPages.FindByName(GetLocalizedString(6040)).ClientVisible = true;
          pageControl.TabPages.FindByName(GetLocalizedString(6072)).ClientVisible = ckbDropdown.Checked && ckbDropdown.Enabled;
          break;
        case CustomFieldType.Picture:
          pageControl.TabPages.FindByName(GetLocalizedString(6196)).ClientVisible = true;
          break;
        case CustomFieldType.YesNo:
          pageControl.TabPages.FindByName(GetLocalizedString(6152)).ClientVisible = true;
          break;
        case CustomFieldType.Decimal:
        case CustomFieldType.Currency:
          pageControl.TabPages.FindByName(GetLocalizedString(6112)).ClientVisible = true;
          break;
        case CustomFieldType.Link:
          pageControl.TabPages.FindByName(GetLocalizedString(6234)).ClientVisible = true;
          break;
        case CustomFieldType.Calculated:
          pageControl.TabPages.FindByName(GetLocalizedString(6262)).ClientVisible = true;
          // Calculated fields may not be blank. This also keeps the descriptor's AllowEmpty unset,
          // because the save callback skips it for Calculated.
          ckbAllowBlank.Checked = false;
          // Shows the date-calculation panel or the numeric-formula panel to match the
          // calculated-field kind chosen.
          if (cbCalcFieldType.SelectedIndex == 0) {
            pnlCalcDate.ClientVisible = true;
            pnlCalcNumeric.ClientVisible = false;
          }
          else if (cbCalcFieldType.SelectedIndex == 1) {
            pnlCalcDate.ClientVisible = false;
            pnlCalcNumeric.ClientVisible = true;
          }
          break;
      }
    }

    /// <summary>
    /// Returns the text to insert into the formula for an item the user picks in one of the three
    /// helper list boxes.
    /// </summary>
    protected void ASPxCallback2_Callback(object sender, CallbackEventArgs e) {
      e.Result = "";
      try {
        // The resource 2432 parameter returns the empty result at once.
        if (e.Parameter == GetLocalizedString(2432))
          return;

        e.Result = "";

        // The first character picks the list: '0' for fields, '1' for functions, '2' for
        // parameters. The second character is parsed as a one-digit index; for example "13" means
        // function index 3 and returns resource 6344.
        if (e.Parameter[0] == '0') {
          int index = int.Parse(e.Parameter[1].ToString());
          if (index == -1)
            return;

          // Reads the listed display name and finds its custom field case-insensitively. The
          // result wraps the field's alias between resources 5382 and 6326, which the save
          // callback later turns back into a column name.
          object sFieldName = lbCalcNumericFields.Items[index].Value;
          MutableEntityFieldDescriptor field = CurrentCustomTable.CustomFields.FirstOrDefault(x => x.DisplayName.ToLower() == sFieldName.ToString().ToLower());
          e.Result = GetLocalizedString(5382) + field.Alias + GetLocalizedString(6326);
        }
        else if (e.Parameter[0] == '1') {
          int index = int.Parse(e.Parameter[1].ToString());
          if (index == -1)
            return;

          if (index == 0)
            e.Result = GetLocalizedString(6332);
          else if (index == 1)
            e.Result = GetLocalizedString(524);
          else if (index == 2)
            e.Result = GetLocalizedString(6338);
          else if (index == 3)
            e.Result = GetLocalizedString(6344);
        }
        else if (e.Parameter[0] == '2') {
          int index = int.Parse(e.Parameter[1].ToString());
          if (index == -1)
            return;

          if (index == 0)
            e.Result = GetLocalizedString(5086);
          else if (index == 1)
            e.Result = GetLocalizedString(5100);
        }
      }
      catch (Exception ex) {
        // Failures reach the client as exception text in the result rather than as a thrown error.
        e.Result = ex.ToString();
      }
    }

    private bool ValidateFormula() {
      // Only numeric formulas (calculated kind 1) go through the session's LookupEngine for this
      // table; date calculations always pass.
      if (cbCalcFieldType.SelectedIndex == 1) {
        string tableName = CurrentCustomTable.Table.Name;
        return ((LookupEngine)Session[GetLocalizedString(6350)]).ValidateFormula(tbFormula.Text, tableName);
      }
      return true;
    }

    /// <summary>
    /// Saves the field. It returns an empty result on success and the exception text on failure,
    /// and the finally block always attempts an unlock and an OLE DB rebuild.
    /// </summary>
    protected void ASPxCallback1_Callback(object sender, CallbackEventArgs e) {
      e.Result = "";
      try {
        if (e.Parameter == GetLocalizedString(2432))
          return;

        // The database stays locked for field-definition changes while the descriptor is built and
        // saved; the finally block unlocks it again on every path.
        Framework.Database.LockDatabase(DatabaseLockReason.FieldDefinition);

        FieldDescriptor fd = null;
        FieldDataType dataType = FieldDataType.Character;
        string selectedType = cbFieldType.Text;
        // The same text-to-type lookup as UpdateTabVisibility. Because the lookup list is rebuilt
        // each request, the posted combo text must match a localized name.
        CustomFieldType fieldType = UIFieldTypes.FirstOrDefault(x => x.LocalizedFieldType == selectedType).FieldType;

        // Wizard types without a storage type of their own are mapped: Activity and Link store
        // Character, Picture stores Picture, Progress stores Number.
        if (fieldType == CustomFieldType.Activity) {
          dataType = FieldDataType.Character;
        }
        else if (fieldType == CustomFieldType.Link) {
          dataType = FieldDataType.Character;
        }
        else if (fieldType == CustomFieldType.Picture) {
          dataType = FieldDataType.Picture;
        }
        else if (fieldType == CustomFieldType.Progress) {
          dataType = FieldDataType.Number;
        }
        else if (fieldType == CustomFieldType.Calculated) {
          // An invalid numeric formula throws before anything is saved. The catch returns the
          // message, and the finally block releases the lock.
          if (!ValidateFormula())
            throw new Exception(Strings.ManageField_ASPxCallback1_Callback_The_entered_formula_does_not_appear_to_be_valid__Please_try_again_);

          // A date calculation stores Number. A numeric formula stores Decimal, Number or Currency
          // according to the display choice (indexes 0, 1, 2).
          if (cbCalcFieldType.SelectedIndex == 0) {
            dataType = FieldDataType.Number;
          }
          else if (cbCalcFieldType.SelectedIndex == 1) {
            if (cbCalcDisplayFieldAs.SelectedIndex == 0)
              dataType = FieldDataType.Decimal;
            else if (cbCalcDisplayFieldAs.SelectedIndex == 1)
              dataType = FieldDataType.Number;
            else if (cbCalcDisplayFieldAs.SelectedIndex == 2)
              dataType = FieldDataType.Currency;
          }
        }
        else {
          // Every other type parses its CustomFieldType name as a FieldDataType; a name with no
          // matching member throws and is reported through the catch.
          dataType = (FieldDataType)Enum.Parse(typeof(FieldDataType), fieldType.ToString());
        }

        // Email fields are stored as Character; they are told apart through the schema settings'
        // EmailFields entry.
        if (dataType == FieldDataType.Email)
          dataType = FieldDataType.Character;

        if (fieldInUse) {
          // When editing, the existing descriptor is found by the initial name, skipping fields
          // without an alias, and only its name is changed. Its data type and other attributes are
          // then updated below.
          var fields = Framework.Fields.GetFields(CurrentCustomTable.Table);
          string newName = tbFieldName.Text;

          foreach (FieldDescriptor field in fields) {
            if (field.Alias == null)
              continue;
            if (field.Name.ToLower() == sInitialName.ToLower()) {
              fd = field;
              break;
            }
          }

          fd.Name = newName.Trim();
        }
        else {
          string alias = ActHelper.GetAliasFromDisplayName(tbFieldName.Text.Trim());
          // A new descriptor gets the trimmed display name, an alias derived from it by ActHelper,
          // the current table and the mapped data type.
          fd = new FieldDescriptor(tbFieldName.Text.Trim(), alias, CurrentCustomTable.Table, dataType);
        }

        fd.IsTracked = ckbGenerateHistory.Checked;

        switch (fieldType) {
          case CustomFieldType.Email:
            // Email length is fixed at 254 characters.
            fd.Attributes[FieldProperty.Length] = new LengthAttribute(254);
            break;
          case CustomFieldType.Decimal:
          case CustomFieldType.Number:
          case CustomFieldType.Currency:
            // Only Currency and Decimal get a precision, built from the left and right digit
            // controls; Number takes no attribute here.
            if (fieldType == CustomFieldType.Currency || fieldType == CustomFieldType.Decimal)
              fd.Attributes[FieldProperty.DecimalPrecision] = new DecimalPrecisionAttribute(int.Parse(nudLeftDecimals.Text), int.Parse(nudRightDecimals.Text));
            break;
          case CustomFieldType.Memo:
          case CustomFieldType.Picture:
          case CustomFieldType.YesNo:
          case CustomFieldType.Date:
          case CustomFieldType.DateTime:
          case CustomFieldType.Time:
          case CustomFieldType.Calculated:
          case CustomFieldType.AnnualEvent:
          case CustomFieldType.Progress:
            break;
          default:
            // Activity and Link get a fixed length of 36. Remaining text types use the length
            // control, and a non-numeric value there makes int.Parse throw.
            if (fieldType == CustomFieldType.Activity || fieldType == CustomFieldType.Link)
              fd.Attributes[FieldProperty.Length] = new LengthAttribute(36);
            else
              fd.Attributes[FieldProperty.Length] = new LengthAttribute(int.Parse(nudFieldLength.Text));
            break;
        }

        // AllowEmpty is left as it is for Activity, Picture, YesNo and Calculated fields.
        if (fieldType != CustomFieldType.Activity && fieldType != CustomFieldType.Picture && fieldType != CustomFieldType.YesNo && fieldType != CustomFieldType.Calculated)
          fd.AllowEmpty = ckbAllowBlank.Checked;

        // A checked dropdown attaches the named pick list and its four options. Otherwise
        // non-numeric fields that already carry a pick list have it replaced with
        // PickListAttribute.None, which removes the dropdown from an edited field.
        if (ckbDropdown.Checked) {
          PickList pl = Framework.PickLists.GetPickListByName(cbDropdownName.Text);
          fd.Attributes[FieldProperty.PickList] = new PickListAttribute(pl, ckbLimitToList.Checked, ckbAllowMultiSelect.Checked, ckbEnableTypeAhead.Checked, ckbShowDescriptions.Checked);
        }
        else if (fieldType != CustomFieldType.Currency && fieldType != CustomFieldType.Decimal && fieldType != CustomFieldType.Number && fieldType != CustomFieldType.Progress && fd.Attributes.Contains(FieldProperty.PickList)) {
          fd.Attributes[FieldProperty.PickList] = PickListAttribute.None;
        }

        switch (fieldType) {
          case CustomFieldType.YesNo:
            // YesNo stores the checkbox state as its default value; the types listed next get no
            // default, and all others store the text box value.
            fd.Attributes[FieldProperty.DefaultValue] = new DefaultValueAttribute(ckbDefaultValue.Checked);
            break;
          case CustomFieldType.Activity:
          case CustomFieldType.Memo:
          case CustomFieldType.Picture:
          case CustomFieldType.Date:
          case CustomFieldType.DateTime:
          case CustomFieldType.Time:
          case CustomFieldType.Decimal:
          case CustomFieldType.Number:
          case CustomFieldType.Currency:
          case CustomFieldType.Calculated:
          case CustomFieldType.AnnualEvent:
          case CustomFieldType.Progress:
            break;
          default:
            fd.Attributes[FieldProperty.DefaultValue] = new DefaultValueAttribute(tbDefaultValue.Text);
            break;
        }

        if (fieldType == CustomFieldType.Calculated) {
          // Calculated descriptors carry ColumnCalDisplay (the columns shown) and
          // ColumnCalDefinition (the expression) in place of entered data.
          fd.IsCalculated = true;

          if (cbCalcFieldType.SelectedIndex == 0) {
            // The date source is matched by exact display name. Its column name is inserted as {0}
            // into one of four format strings, chosen by the selected radio index 0–3.
            MutableEntityFieldDescriptor dateField = CurrentCustomTable.CustomFields.FirstOrDefault(x => x.DisplayName == cbCalcDateField.Text);
            fd.ColumnCalDisplay = dateField.ColumnName;

            if (rbCalcList.SelectedIndex == 0)
              fd.ColumnCalDefinition = string.Format(GetLocalizedString(6382), dateField.ColumnName);
            else if (rbCalcList.SelectedIndex == 1)
              fd.ColumnCalDefinition = string.Format(GetLocalizedString(6562), dateField.ColumnName);
            else if (rbCalcList.SelectedIndex == 2)
              fd.ColumnCalDefinition = string.Format(GetLocalizedString(6904), dateField.ColumnName);
            else if (rbCalcList.SelectedIndex == 3)
              fd.ColumnCalDefinition = string.Format(GetLocalizedString(7010), dateField.ColumnName);
          }
          else if (cbCalcFieldType.SelectedIndex == 1) {
            string formula = tbFormula.Text;
            HashSet<string> usedFields = new HashSet<string>();

            // replace every [alias] in the formula with the column name of that field
            for (int i = 0; i < tbFormula.Text.Length; i++) {
              char c = tbFormula.Text[i];
              string sFieldAlias = "";
              if (c == '[') {
                int j = i + 1;
                // Collects characters up to the closing bracket. Without a closing bracket, the
                // alias runs to the end of the text.
                while (j < tbFormula.Text.Length) {
                  char ch = tbFormula.Text[j];
                  if (ch == ']')
                    break;
                  sFieldAlias = sFieldAlias + ch.ToString();
                  j++;
                }
                // The set keeps each alias once, even when it appears several times in the
                // formula.
                usedFields.Add(sFieldAlias);
                MutableEntityFieldDescriptor field = CurrentCustomTable.CustomFields.FirstOrDefault(x => x.Alias != null && x.Alias.ToLower() == sFieldAlias.ToLower());
                // Replace swaps every occurrence of this bracketed alias at once, so a later
                // repeat of the same token finds nothing left to change.
                formula = formula.Replace("[" + sFieldAlias + "]", "[" + field.ColumnName + "]");
              }
            }

            if (cbCalcDisplayFieldAs.SelectedIndex == 0 || cbCalcDisplayFieldAs.SelectedIndex == 2) {
              // Decimal and Currency displays split 30 digits of precision: with 2 decimal places
              // this gives 28 left and 2 right.
              fd.Attributes[FieldProperty.DecimalPrecision] = new DecimalPrecisionAttribute(30 - int.Parse(nudCalcDigits.Value.ToString()), int.Parse(nudCalcDigits.Value.ToString()));
            }

            // Appends every alias used to ColumnCalDisplay, separated by resource 7116 with no
            // separator after the last; for example "Qty" and "Price" become "Qty" + separator +
            // "Price".
            for (int k = 0; k < usedFields.Count; k++) {
              fd.ColumnCalDisplay = fd.ColumnCalDisplay + usedFields.ElementAt(k);
              if (k != usedFields.Count - 1)
                fd.ColumnCalDisplay = fd.ColumnCalDisplay + GetLocalizedString(7116);
            }

            fd.ColumnCalDefinition = formula;
          }
        }

        // The descriptor is saved while the database is locked. The schema is then refreshed after
        // unlocking, so later lookups see the new or renamed field.
        Framework.Fields.Save(fd);
        Framework.Database.UnlockDatabase();
        Framework.Fields.RefreshSchema(false);

        // Finds this table's schema settings, or creates and registers them, so the type-specific
        // dictionaries below always exist.
        TableSchemaSettings settings = Schema.Schema.GetSchemaSettingsByTableName(CurrentCustomTable.Table.DisplayName);
        if (settings == null) {
          settings = new TableSchemaSettings();
          settings.TableName = CurrentCustomTable.Table.DisplayName;
          Schema.Schema.TableSchemaSettings.Add(settings);
        }

        // The dictionaries below are keyed by the trimmed field name, the same key
        // LoadCurrentField looks up when editing.
        string sFieldName = tbFieldName.Text.Trim();

        if (fieldType == CustomFieldType.Character) {
          // Sequential settings apply only to Character fields. Unchecking the option removes any
          // stored entry, and checking it adds the entry or replaces the old one.
          if (ckbSequentialField.Checked) {
            SequentialFieldProperties sfp = new SequentialFieldProperties {
              Prefix = tbPrefix.Text,
              Suffix = tbSuffix.Text,
              InitialValue = int.Parse(nudInitialValue.Text),
              MinimumDigits = int.Parse(nudMinimumDigits.Text)
            };
            if (!settings.SequentialFields.Keys.Contains(sFieldName))
              settings.SequentialFields.Add(sFieldName, sfp);
            else
              settings.SequentialFields[sFieldName] = sfp;
          }
          else if (settings.SequentialFields.Keys.Contains(sFieldName)) {
            settings.SequentialFields.Remove(sFieldName);
          }
        }
        else if (fieldType == CustomFieldType.Picture) {
          PictureFieldProperties pfp = new PictureFieldProperties();
          pfp.AutoResize = ckbResizeAutomatically.Checked;
          // Picture width and height are parsed from the controls' text; a non-numeric value
          // throws and is reported through the catch.
          pfp.Width = int.Parse(nudPictureWidth.Text);
          pfp.Height = int.Parse(nudPictureHeight.Text);
          if (!settings.PictureFields.Keys.Contains(sFieldName))
            settings.PictureFields.Add(sFieldName, pfp);
          else
            settings.PictureFields[sFieldName] = pfp;
        }
        else if (fieldType == CustomFieldType.Email) {
          // Email, activity and progress entries carry no settings of their own; their presence in
          // the dictionary is what marks the field's wizard type.
          EmailFieldProperties efp = new EmailFieldProperties();
          if (!settings.EmailFields.Keys.Contains(sFieldName))
            settings.EmailFields.Add(sFieldName, efp);
          else
            settings.EmailFields[sFieldName] = efp;
        }
        else if (fieldType == CustomFieldType.Activity) {
          ActivityFieldProperties afp = new ActivityFieldProperties();
          if (!settings.ActivityFields.Keys.Contains(sFieldName))
            settings.ActivityFields.Add(sFieldName, afp);
          else
            settings.ActivityFields[sFieldName] = afp;
        }
        else if (fieldType == CustomFieldType.Progress) {
          ProgressFieldProperties prfp = new ProgressFieldProperties();
          if (!settings.ProgressFields.Keys.Contains(sFieldName))
            settings.ProgressFields.Add(sFieldName, prfp);
          else
            settings.ProgressFields[sFieldName] = prfp;
        }
        else if (fieldType == CustomFieldType.Link) {
          // Stores the selected target table, which LoadCurrentField shows again, locked, when the
          // field is edited.
          LinkFieldProperties lfp = new LinkFieldProperties {
            TableName = cbLinkedTable.Text
          };
          if (!settings.LinkFields.Keys.Contains(sFieldName))
            settings.LinkFields.Add(sFieldName, lfp);
          else
            settings.LinkFields[sFieldName] = lfp;
        }

        // Persists the schema settings after the field itself is saved; a failure here leaves the
        // saved field in place and returns the error text.
        Schema.SaveSchema();
        e.Result = "";
        return;
      }
      catch (Exception ex) {
        e.Result = ex.ToString();
        return;
      }
      finally {
        try {
          // A second unlock attempt on every path; any exception from it is ignored, so the lock
          // is released even when a step above threw.
          Framework.Database.UnlockDatabase();
        }
        catch {
        }

        try {
          // Rebuilds the OLE DB layer after every attempt; a failure here is only logged with
          // resource 5660 and its message, so it never changes the callback result.
          Schema.RebuildOleDb();
        }
        catch (Exception ex) {
          Logger.GetInstance.Log(GetLocalizedString(5660) + ex.Message);
        }
      }
    }
  }
}
