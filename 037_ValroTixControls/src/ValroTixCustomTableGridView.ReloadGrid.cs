/*
 * Rebuilds a DevExpress grid of records and resolves column settings to field descriptors.
 * ReloadDGV first records the active filter and which column each format rule points at. It then
 * clears and reloads the columns, rebinds the data table, optionally adds a child level, and puts
 * the filter and rules back before calling LoadGridStyles and FixColumnIndexes. Column field names
 * and names are upper-cased before and after the rebuild, so the name comparisons in the restore
 * steps match. The lookup helpers match a display name against a field list without regard to case
 * and return null when nothing matches.
 */
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.MutableEntities;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValroTix.Controls
{

    public partial class ValroTixCustomTableGridView : DevExpress.XtraEditors.XtraUserControl
    {

        /// <summary>
        /// Returns the descriptor whose display name matches the setting's field name, ignoring
        /// case, from the list chosen by the setting's record type. It returns null when the table
        /// manager or its schema settings are missing, or when nothing matches.
        /// </summary>
        private Act.Framework.MutableEntities.MutableEntityFieldDescriptor GetFieldFromColumnSetting(CustomizeColumnsObject f, string TableName)
        {
            List<MutableEntityFieldDescriptor> list = null;
            TableSchemaSettings schemaSettings = null;

            if (tableManager == null) return null;
            if (tableManager.AllTablesSchemaSettings == null) return null;
            schemaSettings = (TableSchemaSettings)tableManager.AllTablesSchemaSettings[TableName];
            // Found by matching LookupTable to the table name; its CustomFields are read only in
            // the custom-table branch.
            var Table = tableManager.CustomTables.FirstOrDefault(i => i.LookupTable == TableName);

            if (f.RecordType == CRecordType.Contacts)
            {
                list = tableManager.ContactFields;
            }

            else if(f.RecordType == CRecordType.CustomTable)
            {
                list = Table.CustomFields;
            }
            else if(f.RecordType == CRecordType.Companies)
            {
                list = tableManager.CompanyFields;
            }
            else if(f.RecordType == CRecordType.Groups)
            {
                list = tableManager.GroupFields;
            }
            else if(f.RecordType == CRecordType.Opportunities)
            {
                list = tableManager.OpportunityFields;
            }
          
                // The first match in list order wins, so with duplicate display names the earlier
                // descriptor is returned.
                foreach (MutableEntityFieldDescriptor fd in list)
                {
                    // In a custom table, fields of data type 5 whose display name is a key in the
                    // table's PictureFields are left out of matching.
                    if(f.RecordType == CRecordType.CustomTable && fd.ACTFieldType == (FieldDataType)5 && schemaSettings.PictureFields.Keys.Contains(fd.DisplayName))
                    {
                        continue;
                    }

                    // Comparing the upper-cased forms makes "Amount" match "AMOUNT".
                    if (fd.DisplayName.ToUpper() == f.FieldName.ToUpper())
                    {
                        return fd;
                    }
                }
            
            return null;
        }
        
        /// <summary>
        /// Copies the manager's custom table fields into a typed array and searches it in order,
        /// ignoring case; returns the first match or null.
        /// </summary>
        private MutableEntityFieldDescriptor GetCustomFD(string field)
        {
            CustomEntityFieldDescriptor[] fArray = (CustomEntityFieldDescriptor[])tableManager.CustomTableFields().ToArray(typeof(CustomEntityFieldDescriptor));
            for (int i = 0; i < fArray.Length; i++)
            {
                CustomEntityFieldDescriptor cfd = fArray[i];
                if (cfd.DisplayName.ToUpper() == field.ToUpper())
                {
                    return cfd;
                }
            }
            // Reached only when no descriptor matched; the requested field name is appended to the
            // debug message.
            logger.writeLogMessage("Custom Field Descriptors Loaded" + field, LogLevel.debug);
            return null;
        }
    

        private void _actApp_BeforeLogoff(object sender, System.EventArgs e)
        {
            
        }

        #region "Event Handlers"
        /// <summary>
        /// Rebuilds the grid's columns and data binding while keeping the user's filter, format
        /// rules and column order. It does nothing while upgrading, or before the table manager and
        /// its schema settings exist.
        /// </summary>
        private void ReloadDGV()
        {
            if (IsUpgrading) 
                return;
            if (tableManager == null) return;
            if (tableManager.AllTablesSchemaSettings == null) return;

            // Every exception inside is caught, so ResumeLayout after the finally block runs on
            // failure too.
            SuspendLayout();
            try
            {
                // The wait form is shown only for grids whose link type is not CustomTable.
                if (GridType != GridLinkType.CustomTable)
                {
                    ShowWaitForm();
                }

                // Save current column layout.
                if ((dataTable != null) && (!columnsCustomized))
                    SaveUserPreferences();

                // Captured before the columns are cleared and reassigned once they are rebuilt.
                string activeFilter = mainGridView.ActiveFilterString;
                int totalRecords = 0;

                // Save user column settings and format rules.
                List<GridOptions> gridOptions = new List<GridOptions>();
                Dictionary<int, string> gridFormatConditions = new Dictionary<int, string>();
                foreach (GridColumn gridColumn in mainGridView.Columns)
                {
                    // Upper-casing here means the names recorded for the format rules below are
                    // upper-case names.
                    gridColumn.FieldName = gridColumn.FieldName.ToUpper();
                    gridColumn.Name = gridColumn.Name.ToUpper();

                    GridOptions options = new GridOptions() { FieldNameSortGroup = gridColumn.FieldNameSortGroup, Name = gridColumn.Name, ColumnEditName = gridColumn.ColumnEditName, FieldName = gridColumn.FieldName, GroupIndex = gridColumn.GroupIndex, Width = gridColumn.Width, SortIndex = gridColumn.SortIndex };

                    if (mainGridView.Columns[options.FieldName].Summary.Count > 0)
                    {
                        GridSummaryOptions so = new GridSummaryOptions();
                        GridColumnSummaryItem sum = (GridColumnSummaryItem)mainGridView.Columns[options.FieldName].Summary[0];
                        so.DisplayFormat = sum.DisplayFormat;
                        so.Name = sum.FieldName;
                        so.SummaryType = sum.SummaryType;
                    }

                    gridOptions.Add(options);
                }
                // Save the format rules by column name
                for (int i = 0; i < mainGridView.FormatRules.Count; i++)
                {
                    // Rules are stored by index with their column's name, because Columns.Clear
                    // discards the column objects and each rule must be pointed at the matching
                    // rebuilt column.
                    var gridFormatRule = mainGridView.FormatRules[i];
                    gridFormatConditions.Add(i, gridFormatRule.Column.Name);
                }

                try
                {
                    // Both views lose their columns before LoadGridColumns rebuilds the main view
                    // from the column list for TableName.
                    mainGridView.Columns.Clear();
                    secondaryGridView.Columns.Clear();
                    LoadGridColumns(LoadColumnsForGrid(this.TableName), mainGridView, this.TableName);

                    // Set the datasource
                    if (dataTable != null)
                    {
                        gridControl.DataSource = dataTable;
                    }
                    else
                    {
                        gridControl.DataSource = null;
                    }

                    gridControl.LevelTree.Nodes.Clear();
                    // The child level, with the secondary view and its columns, is added only when
                    // confirmDeleteItem is checked; otherwise the cleared LevelTree leaves no
                    // detail level.
                    if(confirmDeleteItem.Checked)
                    {
                        gridControl.LevelTree.Nodes.Add(childTableName, secondaryGridView);
                        LoadGridColumns(LoadColumnsForGrid(childTableName), secondaryGridView, childTableName);
                    }

                    if (dataTable != null)
                    {
                        // Stays 0 when the data table is null or an earlier step in this block
                        // threw.
                        totalRecords = int.Parse(dataTable.Rows.Count.ToString());
                    }

                    // The rebuilt columns are upper-cased again so they compare equal to the names
                    // recorded above, for the format rule restore and FixColumnIndexes.
                    foreach (GridColumn col in mainGridView.Columns)
                    {
                            col.FieldName = col.FieldName.ToUpper();
                            col.Name = col.Name.ToUpper();
                    }
                }


                catch (Exception ex)
                {
                    // The error is logged with the resource text, or the fallback text, and the
                    // method carries on with the caption and the restore steps.
                    logger.writeLogMessage((Strings.ResourceManager.GetString("ReloadCustomTableDGV_Ex") ?? "Error Reloading Custom Table, Error returned: ") + ex.Message);
                    logger.writeLogMessage(ex.ToString(), LogLevel.debug);

                }
                
                // With the fallback text and 42 rows this reads "Total:42".
                filterStatusItem.Caption = (Strings.ResourceManager.GetString("V4Total") ?? "Total:") + totalRecords;
                try
                {
                    // Any error while closing is ignored; the finally block closes the wait form
                    // again if it is still visible.
                    splashManager.CloseWaitForm();
                }
                catch
                {

                }

                // Restore the format rules to the reloaded columns
                foreach (KeyValuePair<int, string> item in gridFormatConditions)
                {
                    // First throws when no rebuilt column carries the saved name; the outer catch
                    // then skips restoring the filter, the styles and the column order.
                    var column = mainGridView.Columns.Where(c => c.Name == item.Value).First();
                    mainGridView.FormatRules[item.Key].Column = column;
                }

                mainGridView.ActiveFilterString = activeFilter;
                LoadGridStyles();
                FixColumnIndexes();
            }
            catch (Exception)
            {

            }
            finally
            {
                try
                {
                    // Reset on every path, so the next reload saves preferences again when a data
                    // table exists.
                    columnsCustomized = false;

                    try
                    {
                        if (splashManager.IsSplashFormVisible)
                        {
                            splashManager.CloseWaitForm();
                        }
                    }
                    catch
                    {

                    }
                }
                catch
                {

                }
            }
            ResumeLayout();
        }
        #endregion
        #region Column Data Helpers

        #region Columns

        /// <summary>
        /// Records the field names in the order of the columns collection and lets
        /// LoadUserPreferences apply the saved layout. It then sets each column's VisibleIndex to
        /// its recorded position. For recorded A, B, C, column A gets 0, B gets 1 and C gets 2,
        /// whatever order the preferences produced; recorded names that no longer have a column are
        /// skipped.
        /// </summary>
        private void FixColumnIndexes()
        {
            List<string> settings = new List<string>();
            try
            {
                foreach (GridColumn gc in mainGridView.Columns)
                {
                    settings.Add(gc.FieldName);
                }
            }
            catch (Exception)
            {
            }

            LoadUserPreferences();

            // Fix the Column Order
            try
            {
                for (int j = 0; j < settings.Count; j++)
                {
                    var column = mainGridView.Columns.FirstOrDefault(c => c.FieldName == settings[j]);
                    if (column != null)
                    {
                        column.VisibleIndex = j;
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Applies display settings from five keyed collections. From each non-empty collection it
        /// reads the set of column names at position index in its key order, so index must point at
        /// the same entry in each. Names with no column in the grid are skipped.
        /// </summary>
        private void LoadCurrentColumns(int index, GridView grid)
        {
            if (contactFieldSets.Count > 0)
            {
                foreach (string numericColumn in contactFieldSets[contactFieldSets.Keys.ElementAt(index)])
                {
                    // Properties are matched by exact field name in customTable; when none match,
                    // decimals is null.
                    ExtendedFieldProperties properties = customTable.ExtendedFieldProperties.FirstOrDefault(p => p.FieldName == numericColumn);
                    var column = (GridColumn)grid.Columns[numericColumn];
                    if (column == null)
                        continue;

                    column.DisplayFormat.FormatType = FormatType.Numeric;
                    int? decimals = properties?.RightDecimals;
                    // "n" plus the decimals gives the format string, so RightDecimals
                    // 2 gives "n2". With no extended properties the format string is left empty.
                    column.DisplayFormat.FormatString = decimals.HasValue ? "n" + decimals.ToString() : "";
                }
            }

            if (companyFieldSets.Count > 0)
            {
                foreach (String dateColumn in companyFieldSets[companyFieldSets.Keys.ElementAt(index)])
                {
                    var column = (GridColumn)grid.Columns[dateColumn];
                    if (column == null)
                        continue;

                    column.DisplayFormat.FormatType = FormatType.DateTime;
                    column.DisplayFormat.FormatString = "";
                    // Lets the filter offer empty dates for these date-time columns.
                    column.OptionsFilter.ShowEmptyDateFilter = true;
                }
            }

            // These columns only get the empty-date filter option; their display format is left as
            // it is.
            if (activityGridKeys.Count > 0)
            {
                foreach (String filterColumn in activityGridKeys[activityGridKeys.Keys.ElementAt(index)])
                {
                    var column = (GridColumn)grid.Columns[filterColumn];
                    if (column == null)
                        continue;

                    column.OptionsFilter.ShowEmptyDateFilter = true;
                }
            }

            // Bind the progress bars
            if (groupFieldSets.Count > 0)
            {
                foreach (String progColumn in groupFieldSets[groupFieldSets.Keys.ElementAt(index)])
                {
                    var column = (GridColumn)grid.Columns[progColumn];
                    if (column == null)
                        continue;

                    column.DisplayFormat.FormatType = FormatType.Numeric;
                    column.DisplayFormat.FormatString = "";
                    // Each column gets its own progress bar editor, ranging from 0 to 100 and
                    // showing its value as a title.
                    RepositoryItemProgressBar pb = new RepositoryItemProgressBar();
                    pb.Minimum = 0;
                    pb.Maximum = 100;
                    pb.ShowTitle = true;
                    column.ColumnEdit = pb;
                }
            }

            if (opportunityFieldSets.Count > 0)
            {
                foreach (String listColumn in opportunityFieldSets[opportunityFieldSets.Keys.ElementAt(index)])
                {
                    var column = (GridColumn)grid.Columns[listColumn];
                    if (column == null)
                        continue;

                    column.DisplayFormat.FormatType = FormatType.DateTime;
                    column.DisplayFormat.FormatString = "";
                    // A list filter popup and a plain text editor replace any editor set earlier
                    // on the column.
                    column.OptionsFilter.FilterPopupMode = FilterPopupMode.List;
                    column.ColumnEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
                }
            }

            // Every column, including ones in no set, sorts by its underlying value rather than
            // its display text.
            foreach (GridColumn column in grid.Columns)
            {
                column.SortMode = ColumnSortMode.Value;
            }
        }
        #endregion
        #endregion

    }
}
