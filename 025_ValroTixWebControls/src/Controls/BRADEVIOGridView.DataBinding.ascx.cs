/*
 * Loads the grid's records, keeps the grid bound to them and keeps session copies of them.
 * BindGridData picks the saved or default column preferences and a lookup that depends on
 * GridType, then assigns the result to DataSource. The DataSource setter stores the data in
 * session and calls RestoreGridState. RestoreGridState rebuilds the columns, binds the data and
 * reapplies any layout saved on disk. RefreshColumnLayout runs a separate lookup for the selected
 * child table and puts the result, or null, into its own session slot.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Shared.Collections;
using Act.Web.Framework;
using ValroTix.Core;
using ValroTix.Shared;
using ValroTix.Utilities;
using ValroTix.Web.Shared;
using TableSchema = ValroTix.Core.TableSchema;
using static ValroTix.Web.Controls.RecordCalls;

namespace ValroTix.Web.Controls.Controls
{
    public partial class BRADEVIOGridView : WebUserControl
    {
        #region Methods

        /// <summary>
        /// Chooses the column set and the lookup for the current GridType, then assigns DataSource,
        /// which also rebinds the grid. If no branch fills oLookupData (an unknown GridType, no
        /// link field, or no matching owner string), DataSource is assigned null.
        /// </summary>
        private void BindGridData()
        {
            DataSet oLookupData;
            GirdColumnPreferences customizeColumns;
            string sId;
            string strFilterField;
            Guid gId;
            CustomEntityFieldDescriptor field;
            string strOwner;
            Contact contact;
            string strCreatedBy;
            Company userCompany;
            string strUserCompanyID;
            Group userGroup;
            string strGroup;
            Opportunity opportunity;
            string strOpp;

            oLookupData = null;
            subEntityList = new CustomSubEntityList();

            // Preferences are looked up by table name, grid type, current database and user logon,
            // so each user keeps a separate layout per table and grid type.
            customizeColumns = (GirdColumnPreferences)LoadColumnSettings(new ColumnSettingsManager(sTableName, GridType, (string)GetCurrentDatabase(actFramework), (string)GetUserLogOn(GetCurrentUser(actFramework))));

            // Both a missing preference object and one with zero columns fall back to the schema
            // defaults, so the lookup never gets an empty column list from here.
            if (customizeColumns == null || GetCustomizeColumnsCount(customizeColumns.Columns) == 0)
            {
                customizeColumns = new GirdColumnPreferences();
                customizeColumns.Columns = tableSchemaSettings.DefaultFieldSettings;
            }

            switch (GridType)
            {
                case GridLinkType.All:
                    oLookupData = lookupEngine.LookupAllRecords(sTableName, customizeColumns.Columns);
                    break;
                case GridLinkType.ParentOnly:
                    // When there is no parent entity, the fixed string from GetStringById is used
                    // as the id to match.
                    sId = "";
                    if (this.ParentRecordEntity != null)
                    {
                        gId = GetEntityId(this.ParentRecordEntity);
                        sId = gId.ToString();
                    }
                    else
                    {
                        sId = (string)GetStringById(18892);
                    }

                    // The filter column is the field that links sTableName to sParentTableName in
                    // the table schema. If no such field exists, no lookup runs and the data stays
                    // null.
                    strFilterField = (string)GetLinkFieldNameByParent(GetTableSchema(tableManager), sTableName, sParentTableName);
                    if (!IsStringEmpty(strFilterField))
                    {
                        field = (CustomEntityFieldDescriptor)GetCustomEntityDescriptor(subEntityManager, strFilterField, Act.Framework.FieldNameType.Private);
                        if (field == null)
                        {
                            // A missing descriptor is only logged, and the lookup below still runs
                            // with the descriptor's display name.
                            LogMessage(logger, ConcatStrings(GetStringById(18910), strFilterField), LogLevel.ERROR);
                        }
                        oLookupData = lookupEngine.LookupLinkedRecords(sTableName, customizeColumns.Columns, (string)GetMemberDisplayName(field), sId);
                    }
                    break;
                case GridLinkType.ChildOnly:
                    // The owner type comes from session. Each of the four checks below compares it
                    // with a different string and loads the matching owner entity by a Guid also
                    // held in session.
                    strOwner = GetSessionValue(GetAppSession(GetSessionManager(this)), GetStringById(9446)).ToString();
                    if (StringsEqual(strOwner, GetStringById(2742)))
                    {
                        strCreatedBy = GetSessionValue(GetAppSession(GetSessionManager(this)), GetStringById(9318)).ToString();
                        // The id list holds one parsed Guid, so element 0 is the only record
                        // expected back.
                        contact = (Contact)GetContactAt(GetContactsById(GetFrameworkContacts(actFramework), new SortCriteria[] { }, new[] { ParseGuid(strCreatedBy) }), 0);
                        oLookupData = lookupEngine.LookupRecordsForEntity(sTableName, customizeColumns.Columns, contact);
                    }

                    // These checks are separate ifs, not else-ifs. When more than one matches, the
                    // later lookup overwrites oLookupData.
                    if (StringsEqual(strOwner, GetStringById(5050)))
                    {
                        strUserCompanyID = GetSessionValue(GetAppSession(GetSessionManager(this)), GetStringById(9486)).ToString();
                        userCompany = (Company)GetCompanyAt(GetCompaniesById(GetFrameworkCompanies(actFramework), new SortCriteria[] { }, new[] { ParseGuid(strUserCompanyID) }), 0);
                        oLookupData = lookupEngine.LookupRecordsForEntity(sTableName, customizeColumns.Columns, userCompany);
                    }

                    if (StringsEqual(strOwner, GetStringById(5036)))
                    {
                        strGroup = GetSessionValue(GetAppSession(GetSessionManager(this)), GetStringById(9610)).ToString();
                        userGroup = (Group)GetGroupAt(GetGroupsById(GetFrameworkGroups(actFramework), new SortCriteria[] { }, new[] { ParseGuid(strGroup) }), 0);
                        oLookupData = lookupEngine.LookupRecordsForEntity(sTableName, customizeColumns.Columns, userGroup);
                    }

                    if (StringsEqual(strOwner, GetStringById(2760)))
                    {
                        strOpp = GetSessionValue(GetAppSession(GetSessionManager(this)), GetStringById(9726)).ToString();
                        opportunity = (Opportunity)GetOpportunityAt(GetOpportunitiesById(GetFrameworkOpportunities(actFramework), new SortCriteria[] { }, new[] { ParseGuid(strOpp) }), 0);
                        oLookupData = lookupEngine.LookupRecordsForEntity(sTableName, customizeColumns.Columns, opportunity);
                    }
                    break;
            }

            DataSource = oLookupData;
        }

        /// <summary>
        /// Runs only when toggleChild is checked and the schema names a child table to display. It
        /// stores the lookup result in session under a key built from sTableName; when the
        /// condition fails, that key is set to null.
        /// </summary>
        private void RefreshColumnLayout()
        {
            DataSet oLookupData;
            ChildTableHolder childTable;
            string filterField;
            CustomTable oCustomTable;
            GirdColumnPreferences customizeColumns;
            bool isFieldFound;
            KeyValuePair<string, string> childTableEntry;
            TableSchemaSettings childSchemaSettings;

            oLookupData = null;

            if (IsCheckBoxChecked(toggleChild) && !IsStringEmpty(GetChildTableToDisplayValue(tableSchemaSettings)))
            {
                childTable = new ChildTableHolder();
                childTable.sChildTableName = (string)GetHiddenFieldValue(ChildTableName);

                // Get the link field of the selected child table
                childTableEntry = ((TableSchema)GetTableSchema(tableManager)).GetChildTablesByParentTableName((string)GetTableName(tableSchemaSettings)).FirstOrDefault(IsChildTableToDisplay);
                // If no child entry matches, FirstOrDefault returns a default KeyValuePair, so
                // filterField is null.
                filterField = childTableEntry.Value;
                // The link field is saved in session per parent table so that later requests can
                // reuse it.
                AddOrSetSessionVariable(GetAppSession(GetSessionManager(this)), ConcatStrings(GetStringById(18996), sTableName), filterField);

                // Get the custom table
                oCustomTable = tableManager.CustomTables.FirstOrDefault(childTable.MatchesChildTable);
                // A child table that is not in the custom table list stops processing with an
                // exception that includes the configured table name.
                if (oCustomTable == null)
                {
                    throw new Exception((string)FormatText(GetChildTableNotFoundMessage(), GetChildTableToDisplayValue(tableSchemaSettings)));
                }

                ((CustomEntityManager)GetCustomEntities(actFramework)).GetSubEntityManager<CustomSubEntity>((CustomEntityDescriptor)GetCustomTableData(oCustomTable));

                customizeColumns = (GirdColumnPreferences)LoadColumnSettings(new ColumnSettingsManager(childTable.sChildTableName, GridType, (string)GetCurrentDatabase(actFramework), (string)GetUserLogOn(GetCurrentUser(actFramework))));

                // If the column preferences are not set
                if (customizeColumns == null)
                {
                    customizeColumns = new GirdColumnPreferences();
                    childSchemaSettings = (TableSchemaSettings)GetSchemaSettingsByTableName2(GetTableSchema(tableManager), GetHiddenFieldValue(ChildTableName));
                    if (childSchemaSettings != null)
                    {
                        customizeColumns.Columns = childSchemaSettings.DefaultFieldSettings;
                    }
                }

                // Field names are compared after lowering both, so "LinkID" and "linkid" count as
                // the same column. Only columns of the Child record type are checked.
                isFieldFound = false;
                foreach (CustomizeColumnsObject column in customizeColumns.Columns)
                {
                    if (GetColumnRecordType(column) == CRecordType.Child && StringsEqual(ToLowerString(GetColumnFieldName(column)), ToLowerString(filterField)))
                    {
                        isFieldFound = true;
                        break;
                    }
                }

                // The link field is appended when absent so that the filter below can apply to it.
                // The change is made to customizeColumns only and is not saved back.
                if (!isFieldFound)
                {
                    CustomizeColumnsObject childColumn = new CustomizeColumnsObject();
                    SetColumnRecordType(childColumn, CRecordType.Child);
                    SetColumnFieldName(childColumn, filterField);
                    customizeColumns.Columns.Add(childColumn);
                }

                LookupEngine oLookupEngine = lookupEngine;
                string sFilterTableName = childTable.sChildTableName;
                List<QueryLineItem> lstCriteria = new List<QueryLineItem>();

                // A single criterion on the link field with the Equal operator.
                QueryLineItem criteria = new QueryLineItem();
                SetQueryLineFieldName(criteria, filterField);
                SetQueryLineOperator(criteria, new QueryOperator(QueryOperatorEnum.Equal));
                lstCriteria.Add(criteria);

                oLookupData = oLookupEngine.LookupRecordsWithFilter(sFilterTableName, lstCriteria, customizeColumns.Columns);
            }

            AddOrSetSessionVariable(GetAppSession(GetSessionManager(this)), ConcatStrings(GetStringById(12746), sTableName), oLookupData);
        }

        #endregion Methods

        public DataSet DataSource
        {
            get { return dataSet; }

            // Every assignment first stores the data in session under a key built from sTableName,
            // then rebuilds the grid through RestoreGridState.
            set
            {
                SetSessionVariable(GetAppSession(GetSessionManager(this)), ConcatStrings(GetStringById(4024), sTableName), value);
                dataSet = value;
                RestoreGridState();
            }
        }

        /// <summary>
        /// Rebuilds the grid inside a begin/end update pair. Errors in the inner block are logged,
        /// anything raised outside it is discarded, and EndGridUpdate runs in finally so the grid
        /// never stays in update mode.
        /// </summary>
        private void RestoreGridState()
        {
            string settingsFile;
            try
            {
                BeginGridUpdate(ASPxGridView1);
                try
                {
                    // The folder path is the concatenation of the application-data folder, a fixed
                    // string, the database name, another fixed string and the current user's text
                    // form.
                    string settingsFolder = (string)ConcatStringArray(new string[]
                    {
                        (string)GetSpecialFolderPath(Environment.SpecialFolder.ApplicationData),
                        (string)GetStringById(456),
                        (string)GetCurrentDatabase(actFramework),
                        (string)GetStringById(518),
                        GetCurrentUser(actFramework)?.ToString()
                    });
                    // The file name combines sTableName, GridType and fixed strings, so each table
                    // and grid type has one layout file within the user's folder.
                    settingsFile = (string)ConcatFourStrings(sTableName, GetStringById(524), GridType.ToString(), GetStringById(18594));

                    if (!DirectoryExists(settingsFolder))
                    {
                        CreateDirectoryAt(settingsFolder);
                    }
                    settingsFile = (string)CombinePaths(settingsFolder, settingsFile);

                    // Automatic columns are turned off and the column collection is cleared before
                    // LoadGridColumns runs, so columns from an earlier bind do not build up.
                    SetAutoGenerateColumns(ASPxGridView1, false);
                    ClearCollection(GetGridColumns(ASPxGridView1));
                    LoadGridColumns();

                    SetDataWebControlSource(ASPxGridView1, dataSet);
                    // The key field is the name of the first column of the first table, so that
                    // column must hold a unique value for each row.
                    SetGridKeyFieldName(ASPxGridView1, GetDataColumnName(GetDataColumnAt(GetDataTableColumns(GetDataTableAt(GetDataSetTables2(dataSet), 0)), 0)));
                    // The saved layout is loaded before BindControlData, so the bind uses the
                    // stored layout. A missing file leaves the default layout in place.
                    if (FileExists(settingsFile))
                    {
                        LoadGridClientLayout(ASPxGridView1, ReadTextFile(settingsFile));
                    }
                    BindControlData(ASPxGridView1);

                    // The three toggles are set from the grid settings after the layout is loaded,
                    // so they show what the saved layout turned on.
                    SetCheckBoxChecked(toggleSummary, GetShowFooter(GetGridSettings(ASPxGridView1)));
                    SetCheckBoxChecked(toggleFilter, GetShowFilterRow(GetGridSettings(ASPxGridView1)));
                    SetCheckBoxChecked(toggleGroup, GetShowGroupPanel(GetGridSettings(ASPxGridView1)));
                }
                catch (Exception gridEx)
                {
                    LogMessage(logger, ConcatStrings(GetStringById(1596), gridEx.ToString()), LogLevel.ERROR);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Kept in its own try so that a failure here cannot escape from finally.
                try
                {
                    EndGridUpdate(ASPxGridView1);
                }
                catch { }
            }
        }
    }
}
