/*
 * Builds the DevExpress grid columns for the main table and for a child table from the user's
 * saved column preferences, falling back to the table schema's default field list when none are
 * saved. LoadGridColumns appends to ASPxGridView1, and LoadChildGridColumns rebuilds a grid the
 * caller passes in. Both add a hidden key column first, then one column per resolvable field, with
 * the column class picked by the field's data type. LoadGridColumns also stores lookup objects in
 * Session for parent-linked character fields, keyed by ParentTableName.
 */
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using DevExpress.Data;
using DevExpress.Web;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ValroTix.Core;
using ValroTix.Web.Shared;
using ValroTix.Shared;
using FieldDataType = Act.Framework.Database.FieldDataType;
using static ValroTix.Web.Controls.RecordCalls;

namespace ValroTix.Web.Controls.Controls
{
    public partial class BRADEVIOGridView : Act.Web.Framework.WebUserControl
    {
        /// <summary>
        /// Appends a hidden key column and then one column per preferred field to whatever
        /// ASPxGridView1 already holds, since the grid is not cleared here.
        /// </summary>
        public void LoadGridColumns()
        {
            GridLinkType gridType = GridType;

            // The questionnaire grid has no column settings of its own and loads the manager
            // grid's saved preferences instead.
            if (gridType == GridLinkType.QUESTIONNAIREGRIDVIEW)
            {
                gridType = GridLinkType.MANAGERGRIDVIEW;
            }

            GirdColumnPreferences columnPreferences = (GirdColumnPreferences)LoadColumnSettings(new ColumnSettingsManager(sTableName, gridType, (string)GetCurrentDatabase(actFramework), (string)GetUserLogOn(GetCurrentUser(actFramework))));

            // A null result or an empty column list both count as "no preferences", so the
            // schema's DefaultFieldSettings list is used as the column list.
            if ((columnPreferences == null) || (columnPreferences.Columns.Count == 0))
            {
                columnPreferences = new GirdColumnPreferences();
                columnPreferences.Columns = tableSchemaSettings.DefaultFieldSettings;
            }

            // Key column name: the table name with every occurrence of the GetStringById(8116)
            // text removed, upper-cased, then followed by the GetStringById(4074) suffix. For a
            // table named "Orders" that lacks the removed text, this gives "ORDERS" plus the
            // suffix.
            string keyColumnName = sTableName.Replace((string)GetStringById(8116), "").ToUpper() + (string)GetStringById(4074);

            DevExpress.Web.GridViewDataColumn fld = new DevExpress.Web.GridViewDataColumn();
            fld.Caption = keyColumnName;
            SetColumnName(fld, keyColumnName.ToUpper());
            SetColumnFieldName2(fld, keyColumnName.ToUpper());
            // The key column is bound to data but hidden, so its values are on the row without
            // being shown to the user.
            fld.Visible = false;
            fld.UnboundType = DevExpress.Data.UnboundColumnType.Bound;
            ASPxGridView1.Columns.Add(fld);

            foreach (CustomizeColumnsObject cColDefinition in columnPreferences.Columns)
            {
                ColumnContext context = new ColumnContext();
                context.fd = ResolveFieldDescriptor(cColDefinition, sTableName);

                // Preference entries whose field descriptor cannot be resolved are skipped, so no
                // column is added for them.
                if (context.fd == null)
                    continue;

                // stmp becomes the column's FieldName. It stays empty when the field has no alias
                // and its lower-cased column name matches none of the three special names below.
                string stmp = "";

                if (GetFieldAlias(context.fd) != null)
                {
                    // An alias takes priority and has the GetStringById(9050) text stripped out.
                    // The special column-name checks are reached only when the alias is null.
                    stmp = ((string)GetFieldAlias(context.fd)).Replace((string)GetStringById(9050), "");
                }
                else if (((string)GetFieldColumnName(context.fd)).ToLower() == (string)GetStringById(19888))
                {
                    stmp = (string)GetStringById(19920);
                }
                else if (((string)GetFieldColumnName(context.fd)).ToLower() == (string)GetStringById(19952))
                {
                    stmp = (string)GetStringById(19986);
                }
                else if (((string)GetFieldColumnName(context.fd)).ToLower() == (string)GetStringById(20018))
                {
                    stmp = (string)GetStringById(20046);
                }

                DevExpress.Web.GridViewDataColumn cellFieldInsert = null;
                context.parentSettings = (ParentTableLinkSettings)GetParentSettingsByAlias(tableSchemaSettings, GetFieldAlias(context.fd));

                FieldDataType fieldType = GetFieldType(context.fd);

                // Process column definitions
                if (fieldType == FieldDataType.Character)
                {
                    // Character fields whose display name is a key in ActivityFields get the
                    // activity column, and this check wins over any parent link.
                    if (tableSchemaSettings.ActivityFields.Keys.Contains((string)GetMemberDisplayName(context.fd)))
                    {
                        cellFieldInsert = new CustomActivityGridViewDataColumn();
                    }
                    else if (context.parentSettings != null)
                    {
                        // Parent-linked character fields look up the parent custom table and its
                        // matching field, then publish the table's sub-entity manager and that
                        // field in Session.
                        cellFieldInsert = new CustomParentGridViewDataColumn();

                        ValroTix.Core.CustomTable parentTable = tableManager.CustomTables.FirstOrDefault(context.MatchesTable);
                        CustomSubEntityManager<CustomSubEntity> subEntityManager = ((CustomEntityManager)GetCustomEntities(GetActFramework())).GetSubEntityManager<CustomSubEntity>((CustomEntityDescriptor)GetCustomTableData(parentTable));
                        MutableEntityFieldDescriptor parentField = parentTable.CustomFields.FirstOrDefault(context.MatchesField);

                        // The Session keys combine a fixed string with ParentTableName, so
                        // parent-linked columns that share that value write to the same entries
                        // and the last one written remains.
                        Session[(string)GetStringById(19626) + ParentTableName] = subEntityManager;
                        Session[(string)GetStringById(19654) + ParentTableName] = parentField;
                    }
                }
                else if (fieldType == FieldDataType.Number)
                {
                    // A null or empty match means the display name is not a ProgressFields key, so
                    // the number is shown in a plain column rather than a progress bar.
                    if (string.IsNullOrEmpty(tableSchemaSettings.ProgressFields.Keys.FirstOrDefault(context.MatchesDisplayName)))
                    {
                        cellFieldInsert = new DevExpress.Web.GridViewDataColumn();
                    }
                    else
                    {
                        cellFieldInsert = new DevExpress.Web.GridViewDataProgressBarColumn();
                    }
                }
                else if (fieldType == FieldDataType.Time)
                {
                    cellFieldInsert = new DevExpress.Web.GridViewDataTimeEditColumn();
                }
                else if (fieldType == FieldDataType.Currency)
                {
                    // Decimal places default to 2 and are read from the matching extended field
                    // property only for custom-table columns. The display format is the
                    // GetStringById(10566) text followed by that count, for example the text plus
                    // "2".
                    int cs = 2;

                    if (GetColumnRecordType(cColDefinition) == CRecordType.CustomTable)
                    {
                        cs = GetRightDecimals(customTable.ExtendedFieldProperties.Where(context.MatchesColumn).FirstOrDefault());
                    }

                    DevExpress.Web.GridViewDataSpinEditColumn spinFieldInsert = new DevExpress.Web.GridViewDataSpinEditColumn();
                    // Currency columns are created read-only.
                    spinFieldInsert.ReadOnly = true;
                    spinFieldInsert.PropertiesSpinEdit.DisplayFormatString = (string)GetStringById(10566) + cs.ToString();
                    cellFieldInsert = spinFieldInsert;
                }
                else if ((fieldType == FieldDataType.Date) | (fieldType == FieldDataType.AnnualEvent))
                {
                    DevExpress.Web.GridViewDataDateColumn dateFieldInsert = new DevExpress.Web.GridViewDataDateColumn();
                    dateFieldInsert.PropertiesDateEdit.DisplayFormatString = (string)ResolveCurrentUrl();
                    cellFieldInsert = dateFieldInsert;
                }
                else if (fieldType == FieldDataType.YesNo)
                {
                    cellFieldInsert = new DevExpress.Web.GridViewDataCheckColumn();
                }
                else if (fieldType == FieldDataType.DateTime)
                {
                    DevExpress.Web.GridViewDataDateColumn dateFieldInsert = new DevExpress.Web.GridViewDataDateColumn();
                    dateFieldInsert.PropertiesDateEdit.DisplayFormatString = (string)BuildGridStateKey();
                    cellFieldInsert = dateFieldInsert;
                }
                else
                {
                    cellFieldInsert = new DevExpress.Web.GridViewDataColumn();
                }

                // This is reached only for a Character field that is neither an activity field nor
                // parent-linked, because that branch leaves the column unset.
                if (cellFieldInsert == null)
                {
                    cellFieldInsert = new DevExpress.Web.GridViewDataColumn();
                }

                // The caption is the field's display name, while FieldName comes from stmp,
                // upper-cased.
                cellFieldInsert.Caption = (string)GetMemberDisplayName(context.fd);
                SetColumnFieldName2(cellFieldInsert, stmp.ToUpper());
                // The column Name joins record type, table name and column name with the
                // GetStringById(4068) separator and upper-cases the result. For example,
                // CustomTable, "Items" and "Qty" give "CUSTOMTABLE", separator, "ITEMS",
                // separator, "QTY".
                SetColumnName(cellFieldInsert, string.Concat(new string[] { GetColumnRecordType(cColDefinition).ToString(), (string)GetStringById(4068), (string)GetFieldTableName(context.fd), (string)GetStringById(4068), (string)GetFieldColumnName(context.fd) }).ToUpper());
                cellFieldInsert.Visible = true;
                cellFieldInsert.UnboundType = DevExpress.Data.UnboundColumnType.Bound;
                ASPxGridView1.Columns.Add(cellFieldInsert);
            }
        }

        /// <summary>
        /// Rebuilds the supplied grid for the table named in ChildTableName. It uses that table's
        /// schema settings and saved preferences, and it has no activity or parent-link handling
        /// for character fields.
        /// </summary>
        public void LoadChildGridColumns(DevExpress.Web.ASPxGridView gridView)
        {
            // Clearing first means repeated calls rebuild the grid rather than adding duplicate
            // columns. When no child table is set, the grid is left empty.
            gridView.Columns.Clear();

            if (string.IsNullOrEmpty(ChildTableName.Value))
            {
                return;
            }

            TableSchemaSettings oTableSchemaSettings = (TableSchemaSettings)GetSchemaSettingsByTableName2(GetTableSchema(tableManager), ChildTableName.Value);

            // GridType is passed through as-is here, without the questionnaire-to-manager
            // substitution that LoadGridColumns makes.
            GirdColumnPreferences columnPreferences = (GirdColumnPreferences)LoadColumnSettings(new ColumnSettingsManager(ChildTableName.Value, GridType, (string)GetCurrentDatabase(actFramework), (string)GetUserLogOn(GetCurrentUser(actFramework))));

            if ((columnPreferences == null) || (columnPreferences.Columns.Count == 0))
            {
                // For those tables without pre-defined column settings
                columnPreferences = new GirdColumnPreferences();
                columnPreferences.Columns = oTableSchemaSettings.DefaultFieldSettings;
            }

            // The key column name is derived from sTableName, the main table, with the same
            // removal and suffix as in LoadGridColumns.
            string keyColumnName = sTableName.Replace((string)GetStringById(8116), "").ToUpper() + (string)GetStringById(4074);

            DevExpress.Web.GridViewDataColumn keyFieldInsert = new DevExpress.Web.GridViewDataColumn();
            keyFieldInsert.Caption = keyColumnName;
            SetColumnName(keyFieldInsert, keyColumnName.ToUpper());
            SetColumnFieldName2(keyFieldInsert, keyColumnName.ToUpper());
            keyFieldInsert.Visible = false;
            keyFieldInsert.UnboundType = DevExpress.Data.UnboundColumnType.Bound;
            gridView.Columns.Add(keyFieldInsert);

            foreach (CustomizeColumnsObject cColDefinition in columnPreferences.Columns)
            {
                ChildColumnContext context = new ChildColumnContext();
                // Field descriptors are resolved against the child table name, and unresolvable
                // entries are skipped.
                context.fd = ResolveFieldDescriptor(cColDefinition, ChildTableName.Value);

                if (context.fd == null)
                    continue;

                string stmp = "";

                // FieldName derivation matches LoadGridColumns: the stripped alias if present,
                // otherwise one of three fixed names, otherwise empty.
                if (GetFieldAlias(context.fd) != null)
                {
                    stmp = ((string)GetFieldAlias(context.fd)).Replace((string)GetStringById(9050), "");
                }
                else if (((string)GetFieldColumnName(context.fd)).ToLower() == (string)GetStringById(19888))
                {
                    stmp = (string)GetStringById(19920);
                }
                else if (((string)GetFieldColumnName(context.fd)).ToLower() == (string)GetStringById(19952))
                {
                    stmp = (string)GetStringById(19986);
                }
                else if (((string)GetFieldColumnName(context.fd)).ToLower() == (string)GetStringById(20018))
                {
                    stmp = (string)GetStringById(20046);
                }

                DevExpress.Web.GridViewDataColumn cellFieldInsert;

                // Every branch below assigns cellFieldInsert, so no null fallback is needed. Time
                // and Character fields fall through to a plain data column.
                FieldDataType fieldType = GetFieldType(context.fd);

                // Process column definitions
                if (fieldType == FieldDataType.Number)
                {
                    // The progress-bar choice is checked against the child table's ProgressFields,
                    // not the main table's.
                    if (string.IsNullOrEmpty(oTableSchemaSettings.ProgressFields.Keys.FirstOrDefault(context.MatchesDisplayName)))
                    {
                        cellFieldInsert = new DevExpress.Web.GridViewDataColumn();
                    }
                    else
                    {
                        cellFieldInsert = new DevExpress.Web.GridViewDataProgressBarColumn();
                    }
                }
                else if (fieldType == FieldDataType.Currency)
                {
                    // Decimal places come from the extended field property whose column matches,
                    // looked up in customTable's properties.
                    int rightDecimals = GetRightDecimals(customTable.ExtendedFieldProperties.Where(context.MatchesColumn).FirstOrDefault());

                    string displayFormat = (string)GetStringById(20078);
                    // The format starts with the user's currency symbol followed by the
                    // GetStringById(20078) text.
                    displayFormat = (string)GetCurrencySymbol(GetCurrency(actFramework)) + displayFormat;

                    // The GetStringById(12628) text is appended once per decimal place. With
                    // rightDecimals 2 it is appended twice, and with 0 or a negative value nothing
                    // is added.
                    for (int cs = 0; cs < rightDecimals; cs++)
                    {
                        displayFormat = displayFormat + (string)GetStringById(12628);
                    }

                    DevExpress.Web.GridViewDataSpinEditColumn spinFieldInsert = new DevExpress.Web.GridViewDataSpinEditColumn();
                    spinFieldInsert.ReadOnly = true;
                    spinFieldInsert.PropertiesSpinEdit.DisplayFormatString = displayFormat;
                    cellFieldInsert = spinFieldInsert;
                }
                else if ((fieldType == FieldDataType.Date) | (fieldType == FieldDataType.AnnualEvent))
                {
                    DevExpress.Web.GridViewDataDateColumn dateFieldInsert = new DevExpress.Web.GridViewDataDateColumn();
                    dateFieldInsert.PropertiesDateEdit.DisplayFormatString = (string)ResolveCurrentUrl();
                    cellFieldInsert = dateFieldInsert;
                }
                else if (fieldType == FieldDataType.YesNo)
                {
                    cellFieldInsert = new DevExpress.Web.GridViewDataCheckColumn();
                }
                else if (fieldType == FieldDataType.DateTime)
                {
                    DevExpress.Web.GridViewDataDateColumn dateFieldInsert = new DevExpress.Web.GridViewDataDateColumn();
                    dateFieldInsert.PropertiesDateEdit.DisplayFormatString = (string)BuildGridStateKey();
                    cellFieldInsert = dateFieldInsert;
                }
                else
                {
                    cellFieldInsert = new DevExpress.Web.GridViewDataColumn();
                }

                cellFieldInsert.Caption = (string)GetMemberDisplayName(context.fd);
                SetColumnFieldName2(cellFieldInsert, stmp.ToUpper());
                // The Name follows the same record type, table and column scheme as the main grid,
                // so both grids can decode column names the same way.
                SetColumnName(cellFieldInsert, string.Concat(new string[] { GetColumnRecordType(cColDefinition).ToString(), (string)GetStringById(4068), (string)GetFieldTableName(context.fd), (string)GetStringById(4068), (string)GetFieldColumnName(context.fd) }).ToUpper());
                cellFieldInsert.Visible = true;
                cellFieldInsert.UnboundType = DevExpress.Data.UnboundColumnType.Bound;
                gridView.Columns.Add(cellFieldInsert);
            }
        }
    }
}
