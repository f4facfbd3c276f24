/*
 * Builds and restores the record-editing form's layout from the table's stored schema settings.
 * ReinitializeForm restores the saved window bounds and looks up the custom table and named
 * layout. It then builds the data table and, through ApplyLayoutData, applies the layout XML and
 * per-field appearance, creates a new record when not editing, and compiles any pre-load script.
 * ApplyLayoutData reads the customLayout and LayoutXML that ReinitializeForm sets, so it depends
 * on running after them. The other helpers handle related pieces: checked-combo values tracked in
 * CheckedValuesByControl, loading a sub-entity by ID, choosing a default layout in the selector,
 * and checking whether the saved bounds fit on a screen.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using Shared = ValroTix.Shared;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Act.Framework.CustomEntities;
using ValroTix.Utilities;
using ValroTix.Common;
using ValroTix.Shared;
using ValroTix.Core;
using Act.UI;
using ValroTix.Scripting;
using ValroTix.Scripting.Base;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.Utils;
using Act.Shared.Collections;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraCharts;

namespace ValroTix.Controls
{
  public partial class EditRecordForm : DevExpress.XtraBars.Ribbon.RibbonForm
  {

    #region private methods

    /// <summary>
    /// Sets the editor's EditValue to the raw string and records it under the editor's Name, then
    /// checks matching items. In single-select mode the whole string is one value. In multi-select
    /// mode, "Red; Blue" is split on ';' and trimmed, and items valued "red" and "blue" are
    /// checked, ignoring case.
    /// </summary>
    private void ApplyCheckedItems(ExtendedFieldProperties objExtendedFellProperties, DevExpress.XtraEditors.CheckedComboBoxEdit objEditor, string strValues)
    {
      String[] arrSelectedValues = new String[0];

      objEditor.EditValue = strValues;

      // Add or overwrite, so each editor name keeps only its latest value string.
      if (CheckedValuesByControl.Keys.Contains(objEditor.Name))
        CheckedValuesByControl[objEditor.Name] = strValues;
      else
        CheckedValuesByControl.Add(objEditor.Name, strValues);

      if (!objExtendedFellProperties.IsMultiSelect)
      {
        SetCheckedItemState(objEditor, strValues, false);
        return;
      };

      // Splitting only happens on the multi-select path, because a single-select value may itself
      // contain ';'.
      arrSelectedValues = strValues.Split(';');

      for (int i = 0; i < arrSelectedValues.Length; i++)
      {
        SetCheckedItemState(objEditor, arrSelectedValues[i].Trim(), false);
      };

    }

    /// <summary>
    /// Scans every item and sets CheckState to Checked on each one whose value text equals the
    /// target, ignoring case; items that do not match are left as they are.
    /// </summary>
    private static void SetCheckedItemState(object _objEditor, object _objSetList, bool _blForceUncheck = false)
    {
      int i;
      CheckedComboBoxEdit objEditor;

      objEditor = (CheckedComboBoxEdit)_objEditor;
      for (i = 0; i < objEditor.Properties.Items.Count; i++) {
        // Each item's Value must be a PickListItemValue and the target must be a string, or the
        // casts throw.
        if (((PickListItemValue)objEditor.Properties.Items[i].Value).Value.ToString().ToLower() != ((string)_objSetList).ToLower())
          continue;
        objEditor.Properties.Items[i].CheckState = System.Windows.Forms.CheckState.Checked;
      };
    }

    /// <summary>
    /// Finds the first custom table whose ParentTable equals the given name and fetches the
    /// sub-entity with the given ID. Returns null when the name is empty, no table matches, or no
    /// record comes back.
    /// </summary>
    private CustomSubEntity LoadSubEntity(string _strParentTableName, object _objRecordID)
    {
      CustomTable objTable;
      string strRecordID = "";
      Guid objRecordID = Guid.Empty;
      CustomEntityList<CustomSubEntity> lsRecords;

      if (string.IsNullOrEmpty(_strParentTableName))
        return null;

      objTable = this.tableManager.CustomTables.Where(x => x.ParentTable == _strParentTableName).FirstOrDefault();

      if (objTable == null)
        return null;

      if (_objRecordID != null)
        strRecordID = _objRecordID.ToString();
      else
        strRecordID = "";

      // A null or unparsable ID leaves objRecordID as Guid.Empty, and the lookup below still runs
      // with that value.
      try {
        objRecordID = new Guid(strRecordID);
      } catch { };

      // The query uses no sort criteria and a single ID; the first entry of the result is
      // returned.
      lsRecords = Launcher.ActApplication.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(objTable.Data).GetCustomEntitiesByID(new SortCriteria[0], new Guid[] { objRecordID });

      if (lsRecords == null)
        return null;
      else if (lsRecords.Count <= 0)
        return null;
      else
        return lsRecords[0];

    }

    /// <summary>
    /// Blanks the display text only while the editor has no value, then unsubscribes itself so the
    /// blanking happens once. While a value is present, the handler stays attached.
    /// </summary>
    private void OnCustomDisplayText(object sender, CustomDisplayTextEventArgs e)
    {
      if (((BaseEdit)sender).EditValue != null)
        return;

      e.DisplayText = String.Empty;

      ((BaseEdit)sender).CustomDisplayText -= OnCustomDisplayText;
    }

    private void OnFormLoadComplete(object sender, EventArgs e)
    {
      LoadButtonCaptions();

      // If the saved bounds fit wholly on some screen, the position is kept; otherwise the form is
      // moved to the top-left corner.
      if (IsOnScreen())
        return;

      this.Top = 0;
      this.Left = 0;
    }

    /// <summary>
    /// Refreshes customTable and TableSettings and forces every layout's DefaultDropdown to
    /// DropDownList. It then selects the user's personal default layout if the selector lists it,
    /// or else the first schema layout flagged IsDefault. Any exception is shown in a message box
    /// instead of being thrown.
    /// </summary>
    private void LoadLayoutChoices()
    {
      try {
        customTable = this.tableManager.CustomTables.Where(x => x.Name == this.TableName).FirstOrDefault();
        TableSettings = (TableSchemaSettings)this.tableManager.Schema.GetSchemaSettings(this.TableName);
        PersonalSettingsObject objPersonalSettings = (PersonalSettingsObject)new PersonalSettingsManager(Launcher.ActApplication.ActFramework.CurrentDatabase).GetPropertiesObject();
        
        if (objPersonalSettings == null)
          objPersonalSettings = new PersonalSettingsObject();

        TableSettings.Layouts.ForEach(x => x.DefaultDropdown = System.Windows.Forms.ComboBoxStyle.DropDownList);

        var objDefaultLayout = objPersonalSettings.DefaultLayouts.Where(x => x.TableName == TableName).FirstOrDefault();
        
        foreach (string strTitle in this.LayoutSelector.Properties.Items) {
          // With no personal default for this table, the loop runs through without selecting
          // anything.
          if (objDefaultLayout == null)
            continue;
          else if (objDefaultLayout.LayoutName == strTitle) {
            this.LayoutSelector.SelectedItem = strTitle;
            break;
          };
        };

        // The schema default is used only when nothing is selected yet, so a personal choice takes
        // priority.
        if (TableSettings.Layouts.Count > 0 && string.IsNullOrEmpty(this.LayoutSelector.Text) && TableSettings.Layouts.Any(x => x.IsDefault))
          this.LayoutSelector.SelectedItem = TableSettings.Layouts.FirstOrDefault(x => x.IsDefault).LayoutName;

      } catch (Exception ex) {
        XtraMessageBox.Show(ex.Message, ValroTix.Lang.Strings.CustomTables, MessageBoxButtons.OK, MessageBoxIcon.Error);
      };
    }

    #endregion

    /// <summary>
    /// Returns true only when the saved rectangle lies entirely inside one screen's working area. A
    /// form spanning two monitors, or one with no saved settings, returns false. For example, Left
    /// 1800 and Width 400 on a 1920-wide single screen gives a right edge of 2200, so the result is
    /// false.
    /// </summary>
    public bool IsOnScreen()
    {
      Screen[] screens;
      int i;
      Screen screen;
      FormPropertiesObject objFormSettings;
      Rectangle formRectangle;

      screens = Screen.AllScreens;

      objFormSettings = (FormPropertiesObject)this.formSizeSettings.GetPropertiesObject();
      if (objFormSettings != null)
        formRectangle = new Rectangle(objFormSettings.Left, objFormSettings.Top, objFormSettings.Width, objFormSettings.Height);
      else
        return false;

      for (i = 0; i < screens.Length; i++) {
        screen = screens[i];
        Rectangle workingArea = screen.WorkingArea;

        if (!workingArea.Contains(formRectangle))
          continue;

        return true;
      };
      return false;
    }

    public void ReinitializeForm()
    {
      DataTable objData;
      Stopwatch objWatch;
      FormPropertiesObject objFormSettings;
      CustomSubEntityManager<CustomSubEntity> objEntityManager;
      string strScriptErrors;

      // isInitialized is true while this runs and is reset at the end; the early returns below
      // leave it true.
      this.isInitialized = true;

      objWatch = Stopwatch.StartNew();

      this.formSizeSettings = new FormSizeSettingsManager(this.TableName, this.RecordType, Launcher.ActApplication.ActFramework.CurrentDatabase);

      objFormSettings = (FormPropertiesObject)this.formSizeSettings.GetPropertiesObject();

      // Holding Shift while the form opens skips restoring the saved size and position.
      if (objFormSettings != null && ModifierKeys != Keys.Shift && IsOnScreen()) {
        this.Width = objFormSettings.Width;
        this.Height = objFormSettings.Height;
        this.Location = new Point(objFormSettings.Left, objFormSettings.Top);
      };

      this.customTable = tableManager.CustomTables.Where(x => x.Name == this.TableName).FirstOrDefault();

      TableSettings = (TableSchemaSettings)this.tableManager.Schema.GetSchemaSettings(this.TableName);

      CheckedValuesByControl = new Dictionary<string, string>();

      // Without table settings the form cannot be built, so the error is shown and the form
      // closes.
      if (this.customTable == null) {
        this.logger.LogAndPromptError("...Could not load any table settings for table '" + this.TableName + "'.");
        this.Close();
        return;
      };

      this.customLayout = TableSettings.Layouts.Where(x => x.LayoutName == LayoutName).FirstOrDefault();
      // A missing layout only sets isLayoutMissing and stops before any data or layout is applied.
      if (this.customLayout == null) {
        this.isLayoutMissing = true;
        return;
      };

      this.isLayoutMissing = false;

      LayoutXML = customLayout.LayoutXML;

      this.LayoutName = this.customLayout.LayoutName;

      objWatch.Stop();

      logger.Enqueue("--> Finished in Re-initializing in " + objWatch.ElapsedMilliseconds.ToString(), ValroTix.Utilities.LogLevel.Info);

      objWatch = Stopwatch.StartNew();

      objData = CreateDataTable();

      ApplyLayoutData(objData);

      // When not editing, a fresh entity from the table's sub-entity manager becomes the Record.
      if (!this.IsEditing) {
        this.logger.Enqueue("");

        objEntityManager = Launcher.ActApplication.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(this.customTable.Data);

        this.Record = objEntityManager.CreateCustomEntity();
      };

      // isLayoutChanged is true only when a pre-load script exists. Compile errors are shown to
      // the user but do not stop initialization.
      if (!string.IsNullOrEmpty(TableSettings.PreLoadJavascript))
      {
        this.isLayoutChanged = true;

        strScriptErrors = this.scriptEngine.Compile(TableSettings.PreLoadJavascript, false);

        if (!string.IsNullOrEmpty(strScriptErrors))
          this.logger.LogAndPromptError(strScriptErrors);
      }
      else
        this.isLayoutChanged = false;

      this.isInitialized = false;
    }

    /// <summary>
    /// Binds the data table and generates the field editors. If layout XML exists, it writes the
    /// XML to a fixed temp file, restores the layout from that file and deletes it. It then copies
    /// per-field appearance, matched by editor Name, and calls ConfigureEditors. Any exception is
    /// logged as non-fatal.
    /// </summary>
    private void ApplyLayoutData(DataTable data)
    {
      KeyValuePair<string, LayoutAppearanceSchema> objLayoutAppearanceSettings = new KeyValuePair<string, LayoutAppearanceSchema>();
      try {
        this.dataLayout.DataSource = data;
        this.dataLayout.RetrieveFields();

        // With no layout XML, the generated default layout stays, and cascadingDropdowns, the
        // appearance copying and ConfigureEditors are all skipped.
        if (string.IsNullOrEmpty(LayoutXML))
          return;

        string filePath = Path.Combine(Path.GetTempPath(), "EditRecordLayout.xml");

        // The temp file name is fixed, so any leftover copy is removed before writing.
        if (File.Exists(filePath))
          File.Delete(filePath);

        File.WriteAllText(filePath, LayoutXML);

        this.dataLayout.RestoreLayoutFromXml(filePath);

        File.Delete(filePath);

        this.cascadingDropdowns = TableSettings.CascadingDropdownSettings;

        foreach (BaseLayoutItem item in this.dataLayout.Items)
        {
          BaseEdit edit;
          var objLayoutControlItem = item as DevExpress.XtraLayout.LayoutControlItem;

          if (objLayoutControlItem == null)
            continue;

          edit = objLayoutControlItem.Control as BaseEdit;

          if (edit == null)
            continue;

          // When no entry matches, FirstOrDefault returns a default pair whose Value is null,
          // which the next check skips.
          objLayoutAppearanceSettings = this.customLayout.FieldAppearanceSettings.FirstOrDefault(x => x.Key == edit.Name);

          if (objLayoutAppearanceSettings.Value == null)
            continue;

          edit.Properties.Appearance.Font = objLayoutAppearanceSettings.Value.Font;
          edit.Properties.Appearance.FontStyleDelta = objLayoutAppearanceSettings.Value.FontStyleDelta;
          // Colors are stored as ARGB integers and converted here.
          edit.Properties.Appearance.BackColor = Color.FromArgb(objLayoutAppearanceSettings.Value.BackColor);
          edit.Properties.Appearance.BackColor2 = Color.FromArgb(objLayoutAppearanceSettings.Value.BackColor2);
          edit.Properties.Appearance.BorderColor = Color.FromArgb(objLayoutAppearanceSettings.Value.BorderColor);
          edit.Properties.Appearance.ForeColor = Color.FromArgb(objLayoutAppearanceSettings.Value.ForeColor);

          // The Use* flags are copied too, so each stored property overrides the editor's default
          // only where its flag is set.
          edit.Properties.Appearance.Options.UseBackColor = objLayoutAppearanceSettings.Value.Options.UseBackColor;
          edit.Properties.Appearance.Options.UseBorderColor = objLayoutAppearanceSettings.Value.Options.UseBorderColor;
          edit.Properties.Appearance.Options.UseFont = objLayoutAppearanceSettings.Value.Options.UseFont;
          edit.Properties.Appearance.Options.UseForeColor = objLayoutAppearanceSettings.Value.Options.UseForeColor;
          edit.Properties.Appearance.Options.UseImage = objLayoutAppearanceSettings.Value.Options.UseImage;
          edit.Properties.Appearance.Options.UseTextOptions = objLayoutAppearanceSettings.Value.Options.UseTextOptions;
        };

        ConfigureEditors();
      }
      catch (Exception ex)
      {
        this.logger.LogAndPromptError("Non-fatal exception: " + ex.Message);
      };
    }

  }

}
