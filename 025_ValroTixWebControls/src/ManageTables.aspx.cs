/*
 * Serves an admin page for custom tables in an Act framework database: a combo box lists the
 * tables, a grid shows the chosen table's fields and types, and DevExpress callbacks delete a
 * table or a field. Page_Load checks logon and admin rights; on a first request it reloads the
 * session-held TableManager and picks a table, and on every request LoadTables rebuilds the grid
 * from the combo text. The TableManager lives in the ASP.NET session, so the delete callbacks
 * change the same schema and table lists that later requests read. The delete callbacks lock the
 * database before changing it, return errors as the callback result, and in finally blocks unlock
 * and call RebuildOleDb.
 */
using Act.Framework;
using Act.Framework.ComponentModel;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.MutableEntities;
using Act.Shared.Licensing;
using Act.Web.Framework;
using Act.Web.Framework.Core;
using DevExpress.Web;
using DevExpress.Web.Data;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.Utilities;
using ValroTix.Web.Shared;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ValroTix.Web.Controls
{
  /// <summary>
  /// The grid handler and both callbacks use tableManager and actFramework as Page_Load set them on
  /// the same request; nothing else assigns those fields.
  /// </summary>
  public class ManageTables : Act.Web.Framework.Page
  {
    /// <summary>
    /// Taken from Session on each Page_Load, not created here; a missing session entry casts to
    /// null, and the first member access then throws inside a try, so it shows up as error text or
    /// a callback result.
    /// </summary>
    private TableManager tableManager;
    /// <summary>
    /// Cast from ACTSessionManager.Framework in Page_Load; the callbacks use it for the admin
    /// check, the database lock and the field or entity deletion.
    /// </summary>
    private ActFramework actFramework;
    /// <summary>
    /// Belongs to this page instance only; LoadTables creates and fills it on every request, so
    /// each administrator binds their own field list.
    /// </summary>
    private DataTable fieldTable;
    protected HtmlForm form1;
    protected ScriptManager ScriptManager1;
    protected UpdatePanel UpdatePanel1;
    protected ASPxCallback DeleteTableCallback;
    protected ASPxCallback DeleteFieldCallback;
    /// <summary>
    /// Holds the internal Table.Name of the table LoadTables matched, or empty when the combo text
    /// matches no table.
    /// </summary>
    protected HiddenField hdnSelectedTable;
    /// <summary>
    /// Receives grid column "0" of the focused row, which is field.ToString(), the grid's key
    /// column.
    /// </summary>
    protected HiddenField hdnSelectedField;
    protected HiddenField hdnDeleteConfirmMessage;
    protected HiddenField hdnDeleteFieldConfirmMessage;
    protected ASPxRoundPanel pnlLoading;
    protected HtmlGenericControl spnLoading;
    protected ASPxRoundPanel pnlForm;
    protected HtmlGenericControl lblError;
    protected ASPxRoundPanel pnlTableManagement;
    protected HtmlAnchor lnkCreateTable;
    protected HtmlAnchor lnkEditTable;
    protected HtmlAnchor lnkDeleteTable;
    protected HtmlAnchor lnkManageParentTable;
    protected HtmlAnchor lnkImportSchema;
    protected HtmlTableRow rowViewTemplateLibrary;
    protected HtmlAnchor lnkIndustryTemplates;
    protected ASPxRoundPanel pnlFieldManagement;
    protected HtmlAnchor lnkCreateField;
    protected HtmlAnchor lnkEditField;
    protected HtmlAnchor lnkDeleteField;
    protected HtmlAnchor lnkCascadingDropdowns;
    protected ASPxRoundPanel pnlAdditionalCustomization;
    protected HtmlAnchor lnkDesignLayouts;
    protected HtmlAnchor lnkDefaultColumns;
    protected HtmlAnchor lnkReorderTables;
    protected ASPxRoundPanel pnlTableDetails;
    protected HtmlGenericControl spnbLoadTable;
    /// <summary>
    /// Its Text is the lookup key: LoadTables and DeleteFieldCallback_Callback both match it
    /// case-insensitively against Table.DisplayName.
    /// </summary>
    protected ASPxComboBox cbTableName;
    protected ASPxGridView gridFields;

    protected void Page_PreInit(object sender, EventArgs e)
    {
      // The null-conditional gives null when the session variable is absent; this runs in PreInit,
      // ahead of control initialization later in the lifecycle.
      ASPxWebControl.GlobalTheme = this.ACTSessionManager.ACTSession[StringResourceManager.G_ACTCustomTable_ThemeName_SessionVariable]?.ToString();
    }

    protected override void OnInit(EventArgs e)
    {
      base.OnInit(e);
      // Sets the thread culture early so resource strings read in later stages follow the user's
      // language; LoadLanguageStrings sets it again.
      LanguageSelector.GetInstance().SetCurrentCulture();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
      // This check sits outside the try, so a missing or logged-off framework throws out of
      // Page_Load instead of being written to lblError like later failures.
      this.actFramework = (ActFramework) this.ACTSessionManager.Framework;
      if (this.actFramework == null || !this.actFramework.IsLoggedOn)
        throw new Exception(Strings.Page_Load_Critical_Error__The_framework_has_not_been_initialized_);
      try
      {
        this.gridFields.SettingsPager.Mode = GridViewPagerMode.ShowPager;
        this.tableManager = (TableManager) this.Session[StringResourceManager.G_ACTCustomTables_SessionVariable];
        // A non-admin gets an exception that the catch writes into lblError, so LoadTables is
        // skipped and no field grid is built.
        if (!ValroTix.Web.Shared.WebHelper.IsAdmin(this.actFramework, this.actFramework.LicenseManager))
          throw new Exception(StringResourceManager.G_NotAdmin);
        // Cleared first so only errors raised during this request are shown.
        this.lblError.InnerText = "";
        // Schema and tables are reloaded only on first load; postbacks and callbacks reuse the
        // session TableManager.
        if (!this.Page.IsPostBack && !this.Page.IsCallback)
        {
          // tableIndex follows the loop position; selectedIndex stays -1 unless a table's display
          // name equals the session value.
          int tableIndex = -1;
          int selectedIndex = -1;
          this.LoadLanguageStrings();
          // Refreshes the session TableManager before the combo is filled; postbacks and callbacks
          // skip this and reuse what was loaded here.
          this.tableManager.LoadSchema();
          this.tableManager.ReloadTables();
          this.tableManager.ReloadBaseEntityFields();
          this.fieldTable = new DataTable();
          DataColumnCollection columns = this.fieldTable.Columns;
          columns.Add("0");
          columns.Add("1");
          this.rowViewTemplateLibrary.Visible = true;
          this.cbTableName.Items.Clear();
          // Sorted in place by internal Name with ordinal comparison, so the shared session list
          // keeps this order and the combo shows display names in Name order: Name "A1" shown as
          // "Zoo" comes before Name "B1" shown as "Apple".
          this.tableManager.CustomTables.Sort((Comparison<CustomTable>) ((a, b) => string.Compare(a.Table.Name, b.Table.Name, StringComparison.Ordinal)));
          foreach (CustomTable customTable in this.tableManager.CustomTables)
          {
            ++tableIndex;
            this.cbTableName.Items.Add(customTable.Table.DisplayName);
            // Compares lower-cased display names with the session string stored under the key
            // returned by GetLocalizedString(7182); if two tables match, the later one in sorted
            // order wins because selectedIndex is overwritten.
            if (ValroTix.Web.Shared.WebHelper.GetSessionVariableString(this.ACTSessionManager.ACTSession, ManageTables.GetLocalizedString(7182)).ToLower() == customTable.Table.DisplayName.ToLower())
              selectedIndex = tableIndex;
          }
          // With no custom tables the combo text is not set here, and LoadTables later finds no
          // match and returns without binding.
          if (this.tableManager.CustomTables.Count > 0)
          {
            // selectedIndex indexes the same sorted list the loop walked; without a match the
            // first table by Name is chosen.
            if (selectedIndex != -1)
              this.cbTableName.Text = this.tableManager.CustomTables[selectedIndex].Table.DisplayName;
            else
              this.cbTableName.Text = this.tableManager.CustomTables[0].Table.DisplayName;
          }
        }
        // Runs on every request, postbacks and callbacks included, so the grid is rebuilt from the
        // current combo text each time.
        this.LoadTables();
      }
      catch (Exception ex)
      {
        // Writes the full exception text with stack trace, whereas LoadTables writes only the
        // message.
        this.lblError.InnerText = ex.ToString();
      }
    }

    /// <summary>
    /// Returns the lookup result cast to string; Page_Load uses it as a session variable key.
    /// </summary>
    private static string GetLocalizedString(int id)
    {
      return (string) ResourceLookup.ResourceStrings.idw(id);
    }

    private string GetVersion()
    {
      // Version of the executing assembly, appended to the page title.
      return Assembly.GetExecutingAssembly().GetName().Version.ToString();
    }

    /// <summary>
    /// Called only from the first-load branch of Page_Load.
    /// </summary>
    private void LoadLanguageStrings()
    {
      LanguageSelector.GetInstance().SetCurrentCulture();
      this.Page.Title = Strings.ActPlugin_OnActLogon_Manage_Custom_Tables + " " + Strings.ActCustomFields_ClientCustomFields_Version + " " + this.GetVersion();
      this.pnlForm.HeaderText = Strings.ActPlugin_OnActLogon_Manage_Custom_Tables;
      this.spnbLoadTable.InnerText = Strings.ManageCustomTablesForm_LoadLanguageStrings_Load_Table_;
      this.spnLoading.InnerText = Strings.ParentTablesList_LoadStrings_Your_request_is_being_processed__Please_wait___;
      this.pnlTableManagement.HeaderText = Strings.ManageCustomTablesForm_LoadLanguageStrings_Table_Management;
      this.lnkCreateTable.InnerText = Strings.ManageTables_LoadStrings_Create_Table;
      this.lnkEditTable.InnerText = Strings.ManageTables_LoadStrings_Edit_Table;
      this.lnkDeleteTable.InnerText = Strings.ManageTables_LoadStrings_Delete_Table;
      this.lnkManageParentTable.InnerText = Strings.ManageTables_LoadStrings_Manage_Parent_Tables;
      this.lnkImportSchema.InnerText = Strings.ManageTables_LoadStrings_Import_Schema;
      this.lnkIndustryTemplates.InnerText = Strings.ManageTables_LoadStrings_Industry_Template_Library;
      this.pnlFieldManagement.HeaderText = Strings.ManageCustomTablesForm_LoadLanguageStrings_Field_Management;
      this.lnkCreateField.InnerText = Strings.ManageTables_LoadStrings_Create_Field;
      this.lnkEditField.InnerText = Strings.ManageTables_LoadStrings_Edit_Field;
      this.lnkDeleteField.InnerText = Strings.ManageTables_LoadStrings_Delete_Field;
      this.pnlAdditionalCustomization.HeaderText = Strings.ManageCustomTablesForm_LoadLanguageStrings_Additional_Customization;
      this.lnkDesignLayouts.InnerText = Strings.ManageTables_LoadStrings_Design_Layouts;
      this.pnlTableDetails.HeaderText = Strings.ManageCustomTablesForm_LoadLanguageStrings_Table_Details;
      // The two confirmation texts go into hidden fields so the rendered page carries them for the
      // delete prompts; both warn of a database lock, matching the LockDatabase call in each
      // callback.
      this.hdnDeleteConfirmMessage.Value = Strings.ManageCustomTablesForm_lnkDeleteTable_Click_Deleting_a_table_will_remove_all_fields_and_data_related_to_that_table_from_your_database__Before_proceeding__please_ensure_you_have_a_recent_backup__Do_you_really_wish_to_lock_the_database_and_delete_the_table__;
      this.hdnDeleteFieldConfirmMessage.Value = Strings.ManageCustomTablesForm_lnkDeleteField_Click_Do_you_wish_to_lock_the_database_and_delete_the_field__;
      this.lnkDefaultColumns.InnerText = Strings.ManageCustomTablesForm_LoadLanguageStrings_Edit_Default_Columns;
      this.lnkCascadingDropdowns.InnerText = Strings.CascadeEditorForm_LoadStrings_Cascading_dropdowns;
      this.lnkReorderTables.InnerText = Strings.ManageCustomTablesForm_LoadLanguageStrings_Reorder_Custom_Tables;
    }

    /// <summary>
    /// Rebuilds the field grid for the table named by cbTableName.Text: finds the table by
    /// case-insensitive display name, makes sure schema settings exist for it, fills fieldTable
    /// with one row per custom field and binds gridFields. An exception writes its message to
    /// lblError and ends the rebuild at that step.
    /// </summary>
    private void LoadTables()
    {
      try
      {
        string sTableName = this.cbTableName.Text;
        // Reset first so an unmatched name leaves it empty instead of holding the previous table's
        // name.
        this.hdnSelectedTable.Value = "";
        CustomTable customTable = this.tableManager.CustomTables.FirstOrDefault<CustomTable>((Func<CustomTable, bool>) (x => x.Table.DisplayName.ToLower() == sTableName.ToLower()));
        if (customTable != null)
          this.hdnSelectedTable.Value = customTable.Table.Name;
        CustomTable source = customTable;
        // No match returns early, so the grid is neither cleared nor rebound.
        if (source == null)
          return;
        // Refreshes the table's field list before it is sorted and read below.
        source.ReloadFields();
        TableSchemaSettings tableSchemaSettings = this.tableManager.Schema.GetSchemaSettingsByTableName(customTable.Table.Name);
        // A table without schema settings gets a new entry added to the in-memory schema, then the
        // lookup repeats so tableSchemaSettings refers to that entry; nothing is saved here.
        if (tableSchemaSettings == null)
        {
          this.tableManager.Schema.TableSchemaSettings.Add(new TableSchemaSettings()
          {
            TableDisplayName = customTable.Table.DisplayName,
            TableName = customTable.Table.Name
          });
          tableSchemaSettings = this.tableManager.Schema.GetSchemaSettingsByTableName(customTable.Table.Name);
        }
        // These three override dictionaries are created when null so their Keys checks below do
        // not throw.
        if (tableSchemaSettings.PictureFields == null)
          tableSchemaSettings.PictureFields = new Dictionary<string, PictureFieldProperties>();
        if (tableSchemaSettings.ActivityFields == null)
          tableSchemaSettings.ActivityFields = new Dictionary<string, ActivityFieldProperties>();
        if (tableSchemaSettings.EmailFields == null)
          tableSchemaSettings.EmailFields = new Dictionary<string, EmailFieldProperties>();
        // Sorts the table's field list in place by display name with ordinal comparison.
        customTable.CustomFields.Sort((Comparison<MutableEntityFieldDescriptor>) ((a, b) => string.Compare(a.DisplayName, b.DisplayName, StringComparison.Ordinal)));
        this.fieldTable = new DataTable();
        this.fieldTable.Columns.Add("0");
        this.fieldTable.Columns.Add("1");
        using (List<MutableEntityFieldDescriptor>.Enumerator enumerator = customTable.CustomFields.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            MutableEntityFieldDescriptor field = enumerator.Current;
            // The row is added before its cells are set; DataRow values can still be assigned
            // after Add.
            DataRow row = this.fieldTable.NewRow();
            this.fieldTable.Rows.Add(row);
            // Column "0" holds field.ToString(), which is also the grid key and the value copied
            // into hdnSelectedField.
            row["0"] = (object) field.ToString();
            // Provisional value; every branch of the if chain below overwrites column "1" with a
            // localized type caption.
            row["1"] = (object) field.ACTFieldType.ToString();
            // Maps each CustomFieldType to its localized caption; the list is rebuilt for every
            // field.
            List<UIFieldType> uiFieldTypeList = new List<UIFieldType>();
            uiFieldTypeList.Add(new UIFieldType()
            {
              FieldType = CustomFieldType.Activity,
              LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Activity
            });
            uiFieldTypeList.Add(new UIFieldType()
            {
              FieldType = CustomFieldType.AnnualEvent,
              LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Annual_Event
            });
            uiFieldTypeList.Add(new UIFieldType()
            {
              FieldType = CustomFieldType.Calculated,
              LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Calculated
            });
            uiFieldTypeList.Add(new UIFieldType()
            {
              FieldType = CustomFieldType.Character,
              LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Character
            });
            uiFieldTypeList.Add(new UIFieldType()
            {
              FieldType = CustomFieldType.Currency,
              LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Currency
            });
            uiFieldTypeList.Add(new UIFieldType()
            {
              FieldType = CustomFieldType.Date,
              LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Date
            });
            uiFieldTypeList.Add(new UIFieldType()
            {
              FieldType = CustomFieldType.DateTime,
              LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Date_Time
            });
            uiFieldTypeList.Add(new UIFieldType()
            {
              FieldType = CustomFieldType.Decimal,
              LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Decimal
            });
            uiFieldTypeList.Add(new UIFieldType()
            {
              FieldType = CustomFieldType.Email,
              LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Email
            });
            uiFieldTypeList.Add(new UIFieldType()
            {
              FieldType = CustomFieldType.InitialCaps,
              LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Initial_Caps
            });
            uiFieldTypeList.Add(new UIFieldType()
            {
              FieldType = CustomFieldType.Link,
              LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Link
            });
            uiFieldTypeList.Add(new UIFieldType()
            {
              FieldType = CustomFieldType.Lowercase,
              LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Lowercase
            });
            uiFieldTypeList.Add(new UIFieldType()
            {
              FieldType = CustomFieldType.Memo,
              LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Memo
            });
            uiFieldTypeList.Add(new UIFieldType()
            {
              FieldType = CustomFieldType.Number,
              LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Number
            });
            uiFieldTypeList.Add(new UIFieldType()
            {
              FieldType = CustomFieldType.Picture,
              LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Picture
            });
            uiFieldTypeList.Add(new UIFieldType()
            {
              FieldType = CustomFieldType.Progress,
              LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Progress
            });
            uiFieldTypeList.Add(new UIFieldType()
            {
              FieldType = CustomFieldType.Time,
              LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Time
            });
            uiFieldTypeList.Add(new UIFieldType()
            {
              FieldType = CustomFieldType.Uppercase,
              LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Uppercase
            });
            uiFieldTypeList.Add(new UIFieldType()
            {
              FieldType = CustomFieldType.URL,
              LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_URL_Address
            });
            uiFieldTypeList.Add(new UIFieldType()
            {
              FieldType = CustomFieldType.YesNo,
              LocalizedFieldType = Strings.ManageFieldForm_LoadDropdownNames_Yes_No
            });
            // Caption order: Picture, Link, Progress, Email, Activity, each chosen when the
            // field's DisplayName is a key of that schema dictionary, otherwise the entry whose
            // enum name equals field.ACTFieldType's name. Example: a Character field whose display
            // name is a key of EmailFields shows the Email caption. If no CustomFieldType name
            // matches, FirstOrDefault returns null, the property access throws, and the catch
            // writes the message to lblError.
            if (tableSchemaSettings == null)
              row["1"] = (object) uiFieldTypeList.FirstOrDefault<UIFieldType>((Func<UIFieldType, bool>) (x => x.FieldType.ToString() == field.ACTFieldType.ToString())).LocalizedFieldType;
            else if (tableSchemaSettings.PictureFields.Keys.Contains<string>(field.DisplayName))
              row["1"] = (object) uiFieldTypeList.FirstOrDefault<UIFieldType>((Func<UIFieldType, bool>) (x => x.FieldType == CustomFieldType.Picture)).LocalizedFieldType;
            else if (tableSchemaSettings.LinkFields.Keys.Contains<string>(field.DisplayName))
              row["1"] = (object) uiFieldTypeList.FirstOrDefault<UIFieldType>((Func<UIFieldType, bool>) (x => x.FieldType == CustomFieldType.Link)).LocalizedFieldType;
            else if (tableSchemaSettings.ProgressFields.Keys.Contains<string>(field.DisplayName))
              row["1"] = (object) uiFieldTypeList.FirstOrDefault<UIFieldType>((Func<UIFieldType, bool>) (x => x.FieldType == CustomFieldType.Progress)).LocalizedFieldType;
            else if (tableSchemaSettings.EmailFields.Keys.Contains<string>(field.DisplayName))
              row["1"] = (object) uiFieldTypeList.FirstOrDefault<UIFieldType>((Func<UIFieldType, bool>) (x => x.FieldType == CustomFieldType.Email)).LocalizedFieldType;
            else if (tableSchemaSettings.ActivityFields.Keys.Contains<string>(field.DisplayName))
              row["1"] = (object) uiFieldTypeList.FirstOrDefault<UIFieldType>((Func<UIFieldType, bool>) (x => x.FieldType == CustomFieldType.Activity)).LocalizedFieldType;
            else
              row["1"] = (object) uiFieldTypeList.FirstOrDefault<UIFieldType>((Func<UIFieldType, bool>) (x => x.FieldType.ToString() == field.ACTFieldType.ToString())).LocalizedFieldType;
          }
        }
        // Columns are recreated on every call because AutoGenerateColumns is turned off; column
        // "0" shows the field name and "1" the type caption.
        this.gridFields.Columns.Clear();
        GridViewDataColumn dataColumn1 = new GridViewDataColumn();
        dataColumn1.Name = "";
        dataColumn1.FieldName = "0";
        dataColumn1.Caption = Strings.ReplaceFieldForm_LoadStrings_Field_Name;
        dataColumn1.Visible = true;
        this.gridFields.Columns.Add((GridViewColumn) dataColumn1);
        GridViewDataColumn dataColumn2 = new GridViewDataColumn();
        dataColumn2.Name = "";
        dataColumn2.FieldName = "1";
        dataColumn2.Caption = Strings.ManageFieldForm_LoadStrings_Field_Type;
        dataColumn2.Visible = true;
        this.gridFields.Columns.Add((GridViewColumn) dataColumn2);
        this.gridFields.AutoGenerateColumns = false;
        this.gridFields.DataSource = (object) this.fieldTable;
        this.gridFields.KeyFieldName = "0";
        this.gridFields.DataBind();
        // Captions are set again after binding, replacing the ones given when the columns were
        // created.
        this.gridFields.Columns[0].Caption = Strings.ManageField_LoadStrings_Field_Name;
        this.gridFields.Columns[1].Caption = Strings.ManageField_LoadStrings_Field_Type;
        // Sorting is enabled only long enough to apply an ascending sort on the name column, then
        // disabled so headers cannot re-sort while the applied sort remains.
        this.gridFields.SettingsBehavior.AllowSort = true;
        (this.gridFields.Columns[0] as GridViewDataColumn).SortAscending();
        this.gridFields.SettingsBehavior.AllowSort = false;
      }
      catch (Exception ex)
      {
        // Only the message, not the stack trace, reaches the page here.
        this.lblError.InnerText = ex.Message;
      }
    }

    protected void ASPxGridView_SelectedIndexChanged(object sender, EventArgs e)
    {
      // -1 means no focused row, which returns and leaves hdnSelectedField unchanged.
      int focusedRowIndex = this.gridFields.FocusedRowIndex;
      if (focusedRowIndex == -1)
        return;
      try
      {
        this.hdnSelectedField.Value = ((DataRow) this.gridFields.GetRow(focusedRowIndex))[0].ToString();
      }
      catch (Exception ex)
      {
        this.lblError.InnerText = ex.Message;
      }
    }

    /// <summary>
    /// Deletes the field named by e.Parameter from the table named in cbTableName. e.Result is
    /// empty on success or for the skipped reserved name and holds the exception message on
    /// failure; the finally block runs on every path, the early return included.
    /// </summary>
    protected void DeleteFieldCallback_Callback(object sender, CallbackEventArgs e)
    {
      // Preset to empty so the early return below also reports success.
      e.Result = "";
      try
      {
        string sTableName = this.cbTableName.Text;
        string sFieldName = (string) e.Parameter;
        if (!ValroTix.Web.Shared.WebHelper.IsAdmin(this.actFramework, this.actFramework.LicenseManager))
          throw new Exception(StringResourceManager.G_NotAdmin);
        // This reserved name returns before the lock is taken, yet the finally block still calls
        // UnlockDatabase and RebuildOleDb.
        if (sFieldName == "ACTDBDataSetEntity")
          return;
        // The lock reason is passed as a cast enum value; the steps from here on run between this
        // lock and the unlocks further down.
        this.actFramework.Database.LockDatabase((DatabaseLockReason) 4);
        // A table or field name that matches nothing yields null, the next member access throws,
        // and its message becomes the result.
        CustomTable customTable = this.tableManager.CustomTables.FirstOrDefault<CustomTable>((Func<CustomTable, bool>) (x => x.Table.DisplayName.ToLower() == sTableName.ToLower()));
        TableSchemaSettings tableSchemaSettings = this.tableManager.Schema.GetSchemaSettingsByTableName(customTable.Table.Name);
        MutableEntityFieldDescriptor entityFieldDescriptor = customTable.CustomFields.FirstOrDefault<MutableEntityFieldDescriptor>((Func<MutableEntityFieldDescriptor, bool>) (x => x.DisplayName.ToLower() == sFieldName.ToLower()));
        FieldDescriptorCollection fields = (FieldDescriptorCollection) this.actFramework.Fields.GetFields(customTable.Table);
        // A null Alias marks a protected field and stops the delete before any schema change.
        if (entityFieldDescriptor.Alias == null)
          throw new Exception(string.Format(Strings.ManageTables_DeleteFieldCallback_Callback__0__is_a_protected_field_and_cannot_be_deleted_, sFieldName));
        // The field's schema settings are removed before the framework field is looked up, so a
        // failed lookup below throws after this call and before SaveSchema.
        tableSchemaSettings.DeleteSchemaSettingsByFieldName(sFieldName);
        FieldDescriptor fieldDescriptor = (FieldDescriptor) null;
        // The framework collection is matched by Name, while the custom field above was matched by
        // DisplayName; both comparisons are lower-cased.
        foreach (FieldDescriptor fieldDescriptor1 in (ReadOnlyCollectionBase) fields)
        {
          if (fieldDescriptor1.Name.ToLower() == sFieldName.ToLower())
          {
            fieldDescriptor = fieldDescriptor1;
            break;
          }
        }
        if (fieldDescriptor == null)
          throw new Exception(string.Format(Strings.ManageTables_DeleteFieldCallback_Callback__0__is_a_protected_field_and_cannot_be_deleted_, sFieldName));
        // Deletes the field through the framework, then saves the schema and reloads the session
        // table list.
        this.actFramework.Fields.Delete(fieldDescriptor);
        this.tableManager.SaveSchema();
        this.tableManager.ReloadTables();
        this.tableManager.Schema.GetSchemaSettingsByTableName(customTable.Table.Name);
        // Unlocks on success; the finally block unlocks again, and its empty catch keeps any
        // exception from that call from leaving the callback.
        this.actFramework.Database.UnlockDatabase();
        e.Result = "";
      }
      catch (Exception ex)
      {
        e.Result = ex.Message;
      }
      finally
      {
        try
        {
          this.actFramework.Database.UnlockDatabase();
        }
        catch
        {
        }
        try
        {
          // Runs after every callback, success or not; a failure here is only logged and does not
          // change e.Result.
          this.tableManager.RebuildOleDb();
        }
        catch (Exception ex)
        {
          ValroTix.Utilities.Logger.GetInstance.Log(StringResourceManager.G_ManageTables_DeleteFieldCallback_Callback_Error11 + " " + ex.Message);
        }
      }
    }

    /// <summary>
    /// Deletes the table whose display name matches e.Parameter case-insensitively. The schema
    /// entry is removed and saved before DeleteCustomEntity runs, so if that call throws, the saved
    /// schema already lacks the table's settings. Errors return ex.ToString(), stack trace
    /// included.
    /// </summary>
    protected void DeleteTableCallback_Callback(object sender, CallbackEventArgs e)
    {
      e.Result = "";
      try
      {
        if (!ValroTix.Web.Shared.WebHelper.IsAdmin(this.actFramework, this.actFramework.LicenseManager))
          throw new Exception(StringResourceManager.G_NotAdmin);
        // Reserved name: returns with an empty result, but the finally block still unlocks and
        // calls RebuildOleDb.
        if (e.Parameter == "ACTDBDataSetEntity")
          return;
        this.actFramework.Database.LockDatabase((DatabaseLockReason) 4);
        // An unmatched name gives null, the next line throws, and the exception text becomes the
        // result.
        CustomTable customTable = this.tableManager.CustomTables.FirstOrDefault<CustomTable>((Func<CustomTable, bool>) (x => x.Table.DisplayName.ToLower() == e.Parameter.ToLower()));
        this.tableManager.Schema.DeleteSchemaSettingsByTableName(customTable.Table.Name);
        this.tableManager.SaveSchema();
        this.actFramework.CustomEntities.DeleteCustomEntity(customTable.Table);
        this.tableManager.ReloadTables();
        e.Result = "";
      }
      catch (Exception ex)
      {
        e.Result = ex.ToString();
      }
      finally
      {
        try
        {
          // The try block has no unlock of its own, so this is the only unlock; any exception from
          // it is ignored.
          this.actFramework.Database.UnlockDatabase();
        }
        catch
        {
        }
        try
        {
          // A failure here is logged and does not alter e.Result.
          this.tableManager.RebuildOleDb();
        }
        catch (Exception ex)
        {
          ValroTix.Utilities.Logger.GetInstance.Log(StringResourceManager.G_ManageTables_DeleteFieldCallback_Callback_Error11 + " " + ex.Message);
        }
      }
    }
  }
}
