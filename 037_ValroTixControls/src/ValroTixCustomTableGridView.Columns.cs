/*
 * Builds and configures the DevExpress grid columns for a custom-table grid from saved or default
 * column preferences. Preferences come from a ColumnSettingsManager; when none are saved, the
 * table's schema default field settings are used instead. LoadGridColumns turns each preference
 * into a GridColumn and picks an editor, display format and filter mode from the field's data type
 * and schema settings. It also rebuilds the per-table key sets, column index list and field
 * descriptor map that other parts of the control read after loading. ShowWaitForm centres the wait
 * indicator over the control while work runs.
 */
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.CompilerServices;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Act.UI;
using Act.Framework.Database;
using ValroTix.Core;
using ValroTix.Shared.Const;
using Act.Framework.MutableEntities;
using Act.Shared.ComponentModel;
using Act.UI.Common;
using ValroTix.Controls.SplashForm;
using Formatting;

namespace ValroTix.Controls
{
    public partial class ValroTixCustomTableGridView : DevExpress.XtraEditors.XtraUserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadGridStyles()
        {
            // The main view is always loaded from slot 0; the secondary view is loaded from slot 1
            // only when contactFieldSets holds more than one entry.
            LoadCurrentColumns(0, this.mainGridView);
            if (this.contactFieldSets.Count > 1)
            {
                LoadCurrentColumns(1, this.secondaryGridView);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private GridColumnPreferences LoadColumnsForGrid(string TableName)
        {
            GridColumnPreferences columnOptions = null;
            // The saved preferences are cast to GridColumnPreferences; a null result, meaning
            // nothing is saved for this table and grid type, falls through to the schema defaults.
            if ((columnOptions = (GridColumnPreferences) new ColumnSettingsManager(TableName, this.GridType, false.GetType().Assembly.GetApss()).LoadSchemaPrefs()) == null)
            {
                // The fallback wraps the schema defaults in a new preferences object, so callers
                // always receive a non-null object.
                columnOptions = new GridColumnPreferences { Columns = LoadDefaultFieldSettings(TableName) };
            }
            return columnOptions;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<CustomizeColumnsObject> LoadDefaultFieldSettings(string TableName)
        {
            // Never returns null: a missing schema entry, missing defaults or any exception during
            // the lookup all produce an empty list.
            logger.Log("Loading Schema Settings for: " + TableName);
            try
            {
                // Any exception thrown by the schema lookup is swallowed by the empty catch below
                // and ends in the empty-list return.
                TableSchemaSettings tss = this.tableManager.Schema.GetSchemaSettingsByTableName(TableName);
                if (tss == null)
                {
                    return new List<CustomizeColumnsObject>();
                }

                // This checks the looked-up table's settings and returns the list from them.
                if (tss.DefaultFieldSettings != null)
                {
                    return tss.DefaultFieldSettings;
                }
            }
            catch
            {
            }
            return new List<CustomizeColumnsObject>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReInitializeDictionary(Dictionary<string,HashSet<string>> dict, string TableName)
        {
            // An empty or null table name leaves the dictionary untouched.
            if (string.IsNullOrEmpty(TableName))
            {
                return;
            }

            // An existing entry is replaced rather than cleared, so any other holder of the old
            // set keeps its contents.
            if (dict.Keys.Contains(TableName))
            {
                dict[TableName] = new HashSet<string>();
            }
            else
            {
                dict.Add(TableName, new HashSet<string>());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadGridColumns(GridColumnPreferences lstColumnPreferences, DevExpress.XtraGrid.Views.Grid.GridView grid,string TableName)
        {
            this.logger.Log(ResourceLookup.hpn(4912) + TableName);
            // The log line is written before this check, so an empty table name is still logged
            // and then leaves all state untouched.
            if (string.IsNullOrEmpty(TableName))
            {
                return;
            }

            // All six per-table key sets are reset to empty before any column is added, so sets
            // for this table reflect only this call; sets for other tables are kept.
            ReInitializeDictionary(this.contactFieldSets, TableName);
            ReInitializeDictionary(this.companyFieldSets, TableName);
            ReInitializeDictionary(this.opportunityFieldSets, TableName);
            ReInitializeDictionary(this.groupFieldSets, TableName);
            ReInitializeDictionary(this.activityGridKeys, TableName);
            ReInitializeDictionary(this.expandedGridKeys, TableName);
            // Unlike the per-table sets, the column index list and the descriptor map are replaced
            // outright, dropping entries from every table. columnNames is not reset here, so each
            // call appends to whatever it already holds.
            this.columnIndexes = new List<int>();
            this.fieldDescriptors = new Dictionary<string, MutableEntityFieldDescriptor>();
            // Null preferences still leave the reset state in place, giving a table with no
            // classified columns.
            if (lstColumnPreferences == null)
            {
                return;
            }

            foreach (CustomizeColumnsObject csc in lstColumnPreferences.Columns)
            {
                // Columns whose setting does not resolve to a field descriptor are skipped and
                // never added to the grid.
                MutableEntityFieldDescriptor Fields = GetFieldFromColumnSetting(csc, TableName);
                if (Fields == null)
                {
                    continue;
                }

                string fieldName = "";
                // The bound field name comes from the alias with one substring removed; without an
                // alias, only three specific column names map to fixed names, and any other column
                // gets an empty field name.
                if (Fields.Alias != null)
                {
                    fieldName = Fields.Alias.Replace(ResourceLookup.hpn(5158), "");
                }
                else if (string.Equals(Fields.ColumnName.ToUpper(), ResourceLookup.hpn(4968)))
                {
                    fieldName = ResourceLookup.hpn(5000);
                }
                else if (string.Equals(Fields.ColumnName.ToUpper(), ResourceLookup.hpn(5032)))
                {
                    fieldName = ResourceLookup.hpn(5066);
                }
                else if (string.Equals(Fields.ColumnName.ToUpper(), ResourceLookup.hpn(5098)))
                {
                    fieldName = ResourceLookup.hpn(5126);
                }

                // The column key joins record type, table name and column name with the same
                // separator, for example R, T and C give R + sep + T + sep + C. It becomes the
                // column's Name and is the value stored in the key sets below.
                string columnKey = csc.RecordType.ToString() + ResourceLookup.hpn(3576) + Fields.TableName + ResourceLookup.hpn(3576) + Fields.ColumnName;

                GridColumn gc = new GridColumn();
                gc.Caption = Fields.DisplayName;
                gc.FieldName = fieldName.ToUpper();
                gc.Visible = true;
                gc.Name = columnKey;
                // The index returned by Add is used for all later configuration of this column.
                int iCurrentIndex = grid.Columns.Add(gc);

                // Memo columns get a read-only memo editor and skip every later step, including
                // the key-set classification.
                if (Fields.FieldType == FieldDataType.Memo)
                {
                    RepositoryItemMemoEdit riME = new RepositoryItemMemoEdit();
                    riME.WordWrap = true;
                    riME.ReadOnly = true;
                    grid.Columns[iCurrentIndex].ColumnEdit = riME;
                    grid.Columns[iCurrentIndex].AppearanceCell.Options.UseTextOptions = true;
                    grid.Columns[iCurrentIndex].AppearanceCell.TextOptions.WordWrap = WordWrap.Wrap;
                    // With automatic row height the text wraps untrimmed; otherwise the editor is
                    // forced to one line and the cell trims with an ellipsis.
                    if (lstColumnPreferences.RowAutoHeight)
                    {
                        grid.Columns[iCurrentIndex].AppearanceCell.TextOptions.Trimming = Trimming.None;
                        riME.AutoHeight = true;
                    }
                    else
                    {
                        grid.Columns[iCurrentIndex].AppearanceCell.TextOptions.Trimming = Trimming.EllipsisCharacter;
                        riME.AutoHeight = false;
                        riME.WordWrap = false;
                        riME.LinesCount = 1;
                    }
                    continue;
                }

                // Yes/No columns get a check editor with custom display texts and are also left
                // out of the key sets.
                if (Fields.FieldType == FieldDataType.YesNo)
                {
                    grid.Columns[iCurrentIndex].ColumnEdit = new RepositoryItemCheckEdit();
                    // The editor is read back through RealColumnEdit and checked with a null test
                    // before its display values are set.
                    RepositoryItemCheckEdit chk = grid.Columns[iCurrentIndex].RealColumnEdit as RepositoryItemCheckEdit;
                    if (chk != null)
                    {
                        chk.DisplayValueChecked = ResourceLookup.hpn(1116);
                        chk.DisplayValueUnchecked = ResourceLookup.hpn(5164);
                    }
                    continue;
                }

                // Annual-event columns are shown as formatted dates but filtered by display text
                // and treated as unbound strings. Because of the continue, they also leave the
                // loop here.
                if (Fields.FieldType == FieldDataType.AnnualEvent)
                {
                    grid.Columns[iCurrentIndex].DisplayFormat.FormatType = FormatType.DateTime;
                    grid.Columns[iCurrentIndex].DisplayFormat.FormatString = ResourceLookup.hpn(0);
                    grid.Columns[iCurrentIndex].DisplayFormat.Format = new CustomFormatter();
                    grid.Columns[iCurrentIndex].FilterMode = ColumnFilterMode.DisplayText;
                    grid.Columns[iCurrentIndex].UnboundType = UnboundColumnType.String;
                    continue;
                }

                // Without schema settings, columns of the remaining types are added to the grid
                // with no extra formatting and are not classified.
                if (this.schemaSettings == null)
                {
                    continue;
                }

                // Only number, decimal and currency fields add their alias to the column name list:
                // the chart wizard's numeric fields, which it sums or averages.
                if (Fields.FieldType == FieldDataType.Number || Fields.FieldType == FieldDataType.Decimal || Fields.FieldType == FieldDataType.Currency)
                {
                    this.columnNames.Add(Fields.Alias);
                }

                if (Fields.Alias != null)
                {
                    // A field that links to a parent table gets a custom format string built from
                    // that table name and its display alias.
                    ParentTableLinkSettings parentLink = this.schemaSettings.FindParentLinkByFieldAlias(Fields.Alias);
                    if (parentLink != null)
                    {
                        grid.Columns[iCurrentIndex].DisplayFormat.FormatType = FormatType.Custom;
                        grid.Columns[iCurrentIndex].DisplayFormat.FormatString = string.Concat(ResourceLookup.hpn(22), parentLink.TableName, ResourceLookup.hpn(5170), parentLink.DisplayAlias);
                        grid.Columns[iCurrentIndex].DisplayFormat.Format = new CustomFormatter();
                        grid.Columns[iCurrentIndex].FilterMode = ColumnFilterMode.DisplayText;
                    }
                    else
                    {
                        // Fields whose display name is excluded get an empty custom format and are
                        // recorded in fieldDescriptors under the column key. Dictionary.Add throws
                        // if the same key is added twice in one call.
                        if (this.excludedFieldNames.Contains(Fields.DisplayName))
                        {
                            gc = grid.Columns[iCurrentIndex];
                            gc.DisplayFormat.FormatType = FormatType.Custom;
                            gc.DisplayFormat.FormatString = "";
                            gc.FilterMode = ColumnFilterMode.DisplayText;
                            gc.UnboundType = UnboundColumnType.String;
                            this.fieldDescriptors.Add(gc.Name, Fields);
                        }

                        // Activity fields are shown as custom-formatted values but use a date
                        // filter popup with an empty-date option and an immediately updating tree
                        // filter, backed by an unbound DateTime.
                        if (this.schemaSettings.ActivityFields.Keys.Contains(Fields.DisplayName))
                        {
                            this.logger.Log(ResourceLookup.hpn(5176) + Fields.DisplayName);
                            grid.Columns[iCurrentIndex].DisplayFormat.FormatString = ResourceLookup.hpn(62);
                            grid.Columns[iCurrentIndex].DisplayFormat.Format = new CustomFormatter();
                            grid.Columns[iCurrentIndex].FilterMode = ColumnFilterMode.DisplayText;
                            grid.Columns[iCurrentIndex].OptionsFilter.FilterPopupMode = FilterPopupMode.DateAlt;
                            grid.Columns[iCurrentIndex].OptionsFilter.ShowEmptyDateFilter = true;
                            grid.Columns[iCurrentIndex].OptionsFilter.PopupExcelFilterDateTimeValuesTabFilterType = ExcelFilterDateTimeValuesTabFilterType.Tree;
                            grid.Columns[iCurrentIndex].OptionsFilter.ImmediateUpdatePopupDateFilterOnCheck = DefaultBoolean.True;
                            grid.Columns[iCurrentIndex].UnboundType = UnboundColumnType.DateTime;
                        }
                        else if (this.schemaSettings.LinkFields.Keys.Contains(Fields.DisplayName))
                        {
                            // The matching link entry supplies the table name appended to the
                            // format string.
                            var kvp = this.schemaSettings.LinkFields.FirstOrDefault(x => x.Key == Fields.DisplayName);
                            grid.Columns[iCurrentIndex].DisplayFormat.FormatType = FormatType.DateTime;
                            grid.Columns[iCurrentIndex].DisplayFormat.FormatString = ResourceLookup.hpn(5244) + kvp.Value.TableName;
                            grid.Columns[iCurrentIndex].DisplayFormat.Format = new CustomFormatter();
                            grid.Columns[iCurrentIndex].FilterMode = ColumnFilterMode.DisplayText;
                            grid.Columns[iCurrentIndex].UnboundType = UnboundColumnType.String;
                        }
                    }
                }

                // The lookup returns the matching key or null, so a non-empty result means the
                // field's Name is one of the progress field keys.
                if (!string.IsNullOrEmpty(this.schemaSettings.ProgressFields.Keys.FirstOrDefault(InProgressField => InProgressField == Fields.Name)))
                {
                    this.groupFieldSets[TableName].Add(columnKey);
                }

                // Each remaining column type goes into at most one per-table key set: DateTime,
                // Decimal, or Currency and Number each have their own set. Any other type is not
                // recorded.
                if (Fields.FieldType == FieldDataType.DateTime)
                {
                    this.logger.Log(Fields.DisplayName + ResourceLookup.hpn(5270));
                    this.contactFieldSets[TableName].Add(columnKey);
                }
                else if (Fields.FieldType == FieldDataType.Decimal)
                {
                    this.companyFieldSets[TableName].Add(columnKey);
                }
                else if (Fields.FieldType == FieldDataType.AnnualEvent)
                {
                    this.columnIndexes.Add(iCurrentIndex);
                    this.opportunityFieldSets[TableName].Add(columnKey);
                }
                else if (Fields.FieldType == FieldDataType.Currency || Fields.FieldType == FieldDataType.Number)
                {
                    this.activityGridKeys[TableName].Add(columnKey);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowWaitForm()
        {
            // Nothing is shown while the control is hidden or when it is serving as a parent-link
            // grid.
            if (!this.Visible)
            {
                return;
            }

            if (this.GridType == GridLinkType.Parent)
            {
                return;
            }

            Point location = this.PointToScreen(Point.Empty);
            this.splashManager.SplashFormStartPosition = SplashFormStartPosition.Manual;
            // The location given is the control's centre in screen coordinates. For example, a
            // control at screen point (100, 200) that is 400 by 300 gives (300, 350).
            this.splashManager.SplashFormLocation = new Point(location.X + this.Width / 2, location.Y + this.Height / 2);
            this.splashManager.ShowWaitForm();
        }
    }
}
