/*
 * Handles the toolbar commands and grid events of a custom-table grid control. Four "go to"
 * handlers follow the same path. Each collects the Guid in column 0 of every selected row in the
 * focused view, asks lookupEngine for the IDs of linked records of one record type under
 * TableName, and loads those records through the Act framework. It then closes the wait form and
 * either warns that nothing came back or hands the records to the matching application UI: a list
 * view for several records, a detail view for one. The master-detail handlers build each row's
 * child rows from relationDataSet by matching currentKeyName against the row's first column, and
 * show details only while confirmDeleteItem is checked. The remaining handlers format cell text,
 * save the layout through SaveUserPreferences and silence grid validation errors.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.CustomEntities;
using Act.Shared.Collections;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ValroTix.Core;
using ValroTix.Lang;
using Act.Framework;
using ValroTix.Shared;
using ValroTix.Scripting.Base;
using ValroTix.Scripting;

namespace ValroTix.Controls
{
    public partial class ValroTixCustomTableGridView : DevExpress.XtraEditors.XtraUserControl
    {
        #region Methods

        /// <summary>
        /// Opens the contacts linked to the selected rows of whichever view has focus, which can be
        /// the main grid or a detail grid. Each row is cast to DataRow and its column 0 is read as
        /// a Guid record ID.
        /// </summary>
        private void btnGoToContact_ItemClick(object sender, ItemClickEventArgs e)
        {
           
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView gridView = this.gridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (gridView.SelectedRowsCount > 0)
                {
                    // The wait form is shown before the lookup starts, and DoEvents pumps pending
                    // messages so it can paint before the lookup and load hold the UI thread.
                    ShowWaitForm();
                    Application.DoEvents();

                    // A set keeps each ID once, so two selected rows carrying the same ID give a
                    // single lookup entry. For example, three rows with IDs A, B and A yield the
                    // set {A, B}.
                    HashSet<Guid> mainEntityIDs = new HashSet<Guid>();

                    foreach (int rowHandle in gridView.GetSelectedRows())
                    {
                         System.Data.DataRow row = (System.Data.DataRow)gridView.GetRow(rowHandle);
                        mainEntityIDs.Add((Guid)row[0]);
                    }

                    // Go through all 'mainEntityIDs' and get their matching main entities by TableName/SourceType

                    List<Guid> linkedContactIDs = lookupEngine.LookupMainEntities(RecordType.Contact, mainEntityIDs, TableName);

                    // An empty SortCriteria array is passed, so no sort order is requested for the
                    // loaded contacts.
                    ContactList contacts = (ContactList)GetActApplication().ActFramework.Contacts.GetContactsByID(new SortCriteria[0], linkedContactIDs.ToArray());

                    try
                    {
                        // The wait form is closed here, before any message box or view switch. The
                        // finally block closes it again, and each close sits in its own empty
                        // catch so the second close cannot end the method.
                        splashManager.CloseWaitForm();
                    }
                    catch
                    {

                    }
                    // A null or empty result shows the warning text from ResourceLookup and
                    // returns. The finally block still runs on this return.
                    if(contacts == null || contacts.Count == 0)
                    {
                        XtraMessageBox.Show(this.FindForm(), ResourceLookup.hpn(628), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // In ListView mode the main view is shown first, before control passes to the
                    // application's contact screens.
                    if(GridType == GridLinkType.ListView)
                    {
                        ShowMainView();
                    }

                    // Contacts are installed through UILookupManager.LookupContactList, whereas
                    // the other three handlers assign an ApplicationState list directly. One
                    // contact opens the detail view and two or more open the list view.
                    GetActApplication().UILookupManager.LookupContactList(contacts);
                    if (contacts.Count > 1)
                    {
                        GetActApplication().UIContactManager.ShowContactListView();
                    }
                    else
                    {
                        GetActApplication().UIContactManager.ShowContactDetailView();
                    }

                    linkedContactIDs = null;
                    contacts = null;
                }
            }
            catch (Exception exc)
            {
                // Any failure in the lookup, load or view switch is written to the log, and the
                // wait form is then closed in finally.
                logger.LogError(exc.ToString());
            }
            finally
            {
                try
                {
                    splashManager.CloseWaitForm();
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Same path as the contact handler, but for companies linked to the selected rows.
        /// Exceptions are swallowed here without logging.
        /// </summary>
        private void btnGoToCompanies_ItemClick(object sender, ItemClickEventArgs e)
        {

            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView gridView = this.gridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (gridView.SelectedRowsCount > 0)
                {
                    ShowWaitForm();
                    Application.DoEvents();

                    HashSet<Guid> mainEntityIDs = new HashSet<Guid>();

                    foreach (int rowHandle in gridView.GetSelectedRows())
                    {
                        System.Data.DataRow row = (System.Data.DataRow)gridView.GetRow(rowHandle);
                        mainEntityIDs.Add((Guid)row[0]);
                    }

                    // Go through all 'mainEntityIDs' and get their matching main entities by TableName/SourceType

                    List<Guid> linkedCompanyIDs = lookupEngine.LookupMainEntities(RecordType.Company, mainEntityIDs, TableName);

                    CompanyList companies = (CompanyList)GetActApplication().ActFramework.Companies.GetCompaniesByID(new SortCriteria[0], linkedCompanyIDs.ToArray());

                    try
                    {
                        splashManager.CloseWaitForm();
                    }
                    catch
                    {

                    }
                    if(companies== null || companies.Count == 0)
                    {
                        XtraMessageBox.Show(this.FindForm(), ResourceLookup.hpn(628), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (GridType == GridLinkType.ListView)
                    {
                        ShowMainView();
                    }
                    // The company list is assigned before choosing a view, so whichever view opens
                    // works on exactly these companies.
                    GetActApplication().ApplicationState.CurrentCompanyList = companies;
                    if (companies.Count > 1)
                    {
                        GetActApplication().UICompanyManager.ShowCompanyListView();
                    }
                    else
                    {
                        // With exactly one company, it is made the current company before the
                        // detail view is shown, so the detail view opens on that record.
                        GetActApplication().UICompanyManager.CurrentCompany = companies[0];
                        GetActApplication().UICompanyManager.ShowCompanyDetailView();
                    }

                    linkedCompanyIDs = null;
                    companies = null;
                }
            }
            catch
            {
            }
            finally
            {
                try
                {
                    splashManager.CloseWaitForm();
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Same path as the company handler, but for groups linked to the selected rows. Exceptions
        /// are swallowed without logging.
        /// </summary>
        private void btnGoToGroups_ItemClick(object sender, ItemClickEventArgs e)
        {

            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView gridView = this.gridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (gridView.SelectedRowsCount > 0)
                {
                    ShowWaitForm();
                    Application.DoEvents();


                    HashSet<Guid> mainEntityIDs = new HashSet<Guid>();

                    foreach (int rowHandle in gridView.GetSelectedRows())
                    {
                        System.Data.DataRow row = (System.Data.DataRow)gridView.GetRow(rowHandle);
                        mainEntityIDs.Add((Guid)row[0]);
                    }

                    // Go through all 'mainEntityIDs' and get their matching main entities by TableName/SourceType

                    List<Guid> linkedGroupIDs = lookupEngine.LookupMainEntities(RecordType.Group, mainEntityIDs, TableName);

                    GroupList groups = (GroupList)GetActApplication().ActFramework.Groups.GetGroupsByID(new SortCriteria[0], linkedGroupIDs.ToArray());

                    try
                    {
                        splashManager.CloseWaitForm();
                    }
                    catch
                    {

                    }
                    if(groups== null || groups.Count == 0)
                    {
                        XtraMessageBox.Show(this.FindForm(), ResourceLookup.hpn(628), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (GridType == GridLinkType.ListView)
                    {
                        ShowMainView();
                    }
                    // The group list is set before the view is chosen. A single group also becomes
                    // UIGroupManager.CurrentGroup so the detail view shows it.
                    GetActApplication().ApplicationState.CurrentGroupList = groups;
                    if (groups.Count > 1)
                    {
                        GetActApplication().UIGroupManager.ShowGroupListView();
                    }
                    else
                    {
                        GetActApplication().UIGroupManager.CurrentGroup = groups[0];
                        GetActApplication().UIGroupManager.ShowGroupDetailView();
                    }

                    linkedGroupIDs = null;
                    groups = null;
                }
            }
            catch
            {
            }
            finally
            {
                try
                {
                    splashManager.CloseWaitForm();
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Same path for opportunities linked to the selected rows. Like the contact handler, it
        /// logs any exception before the finally block closes the wait form.
        /// </summary>
        private void btnGoToOpps_ItemClick(object sender, ItemClickEventArgs e)
        {

            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView gridView = this.gridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (gridView.SelectedRowsCount > 0)
                {
                    ShowWaitForm();
                    Application.DoEvents();


                    HashSet<Guid> mainEntityIDs = new HashSet<Guid>();

                    foreach (int rowHandle in gridView.GetSelectedRows())
                    {
                        System.Data.DataRow row = (System.Data.DataRow)gridView.GetRow(rowHandle);
                        mainEntityIDs.Add((Guid)row[0]);
                    }

                    // Go through all 'mainEntityIDs' and get their matching main entities by TableName/SourceType

                    List<Guid> linkedOpportunityIDs = lookupEngine.LookupMainEntities(RecordType.Opportunity, mainEntityIDs, TableName);

                    OpportunityList opps = (OpportunityList)GetActApplication().ActFramework.Opportunities.GetOpportunitiesByID(new SortCriteria[0], linkedOpportunityIDs.ToArray());

                    try
                    {
                        splashManager.CloseWaitForm();
                    }
                    catch
                    {

                    }

                    if(opps == null || opps.Count == 0)
                    {
                        XtraMessageBox.Show(this.FindForm(), ResourceLookup.hpn(628), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (GridType == GridLinkType.ListView)
                    {
                        ShowMainView();
                    }
                    // The opportunity list is assigned before the view switch and assigned again
                    // after it. A single opportunity is made current before the detail view opens.
                    GetActApplication().ApplicationState.CurrentOpportunityList = opps;
                    if (opps.Count > 1)
                    {
                        GetActApplication().UIOpportunityManager.ShowOpportunityListView();
                    }
                    else
                    {
                        GetActApplication().UIOpportunityManager.CurrentOpportunity = opps[0];
                        GetActApplication().UIOpportunityManager.ShowOpportunityDetailView();
                    }
                    GetActApplication().ApplicationState.CurrentOpportunityList = opps;
                    linkedOpportunityIDs = null;
                    opps = null;
                }
            }
            catch (Exception exc)
            {
                logger.LogError(exc.ToString());
            }
            finally
            {
                try
                {
                    splashManager.CloseWaitForm();
                }
                catch
                {

                }
            }
        }

        private void gridView1_FilterEditorCreated(object sender, FilterControlEventArgs e)
        {

        }

        private void gridView1_ShowFilterPopupDate(object sender, FilterPopupDateEventArgs e)
        {

        }

        private void gridView1_CustomFilterDialog(object sender, CustomFilterDialogEventArgs e)
        {

        }

        /// <summary>
        /// Supplies cell text for the grid, checked in order. Auto-filter and invalid rows are left
        /// alone, and blank values show as empty text. Columns named in fieldDescriptors get their
        /// text from the loaded record. Columns whose visible index is listed in columnIndexes are
        /// shown as local short times. Any exception leaves the grid's default text.
        /// </summary>
        private void gridView1_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView grdv = sender as DevExpress.XtraGrid.Views.Grid.GridView;
                int listSourceRowIndex = e.ListSourceRowIndex;
                if (grdv == null)
                    return;
                // The auto-filter row and invalid handles have no data row to read an ID from, so
                // they keep their default text.
                if (listSourceRowIndex == GridControl.AutoFilterRowHandle || listSourceRowIndex == GridControl.InvalidRowHandle)
                    return;

                if (IsNullValue(e.Value))
                {
                    e.DisplayText = "";
                    return;
                }

                object value = grdv.GetListSourceRowCellValue(listSourceRowIndex, e.Column);
                // The record ID comes from column 0 of the row found by turning the list-source
                // index into a row handle. The cell value is read through the list source.
                Guid id = (Guid)((DataRow)grdv.GetRow(grdv.GetRowHandle(listSourceRowIndex)))[0];

                // For a column whose name has a field descriptor, the custom sub-entity is loaded
                // by ID each time this text is requested. The descriptor's value for that record
                // replaces the raw cell text.
                if (fieldDescriptors.ContainsKey(e.Column.Name))
                {
                    CustomSubEntityManager<CustomSubEntity> customEntityManager1 = ((CustomEntityManager)GetActApplication().ActFramework.CustomEntities).GetSubEntityManager<CustomSubEntity>(customTable.Descriptor);

                    object value2 = fieldDescriptors[e.Column.Name].GetValue(customEntityManager1.GetCustomEntitiesByID((SortCriteria[])null, new Guid[1] { id })[0]);

                    // A null descriptor value sets DisplayText to null rather than to an empty
                    // string.
                    e.DisplayText = value2 != null ? value2.ToString() : null;
                }
                else if (columnIndexes.Contains(e.Column.VisibleIndex))
                {
                    // The cell value is cast to DateTime and converted to local time. For example,
                    // a 14:30 value with Kind Utc, viewed in a UTC+2 zone, becomes 16:30 and shows
                    // in the culture's short time form, such as 4:30 PM under en-US. A
                    // non-DateTime value throws and is swallowed.
                    var dateTimeValue = (System.DateTime)value;
                    e.DisplayText = dateTimeValue.ToLocalTime().ToShortTimeString();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Treats null, empty and whitespace-only text as blank. DBNull.Value converts to an empty
        /// string, so database nulls count as blank too, and a value of "   " also returns true.
        /// </summary>
        private static bool IsNullValue(object value)
        {
            return value == null || string.IsNullOrEmpty(value.ToString()) || string.IsNullOrWhiteSpace(value.ToString());
        }

        /// <summary>
        /// Opens CopyToLinkedRecordsForm modally for the records selected in the focused view. The
        /// entity manager and table name are chosen by comparing the view's Name with the main and
        /// secondary grid views. No wait form is used here.
        /// </summary>
        private void btnCopyToLinkedRecords_ItemClick(object sender, ItemClickEventArgs e)
        {
            Act.Framework.CustomEntities.CustomSubEntityManager<Act.Framework.CustomEntities.CustomSubEntity> entityManager = null;
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView gridView = this.gridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (gridView.SelectedRowsCount > 0)
                {
                    Application.DoEvents();
                    HashSet<Guid> mainEntityIDs = new HashSet<Guid>();

                    foreach (int rowHandle in gridView.GetSelectedRows())
                    {
                        DataRow row = (DataRow)gridView.GetRow(rowHandle);
                        mainEntityIDs.Add((Guid)row[0]);
                    }

                    entityManager = null;
                    string tableName = "";

                    // The main grid uses the main entity manager with TableName, and the secondary
                    // grid uses the child manager with childTableName. If neither name matches,
                    // entityManager stays null, the call below throws into the empty catch, and no
                    // form opens.
                    if (gridView.Name == mainGridView.Name)
                    {
                        entityManager = GetMainEntityManager();
                        tableName = TableName;
                    }
                    else if (gridView.Name == secondaryGridView.Name)
                    {
                        entityManager = GetChildEntityManager();
                        tableName = childTableName;
                    }

                    // The selected IDs are loaded in one call with an empty sort array, and the
                    // dialog blocks until it is closed.
                    new CopyToLinkedRecordsForm(entityManager.GetCustomEntitiesByID(new SortCriteria[0], mainEntityIDs.ToArray()), tableName).ShowDialog();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Column widths are saved as soon as one changes, so the layout persists without an
        /// explicit save.
        /// </summary>
        private void gridView1_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            SaveUserPreferences();
        }

        /// <summary>
        /// Preferences are also saved when the focused row is loaded.
        /// </summary>
        private void gridView1_FocusedRowLoaded(object sender, RowEventArgs e)
        {
            SaveUserPreferences();
        }

        /// <summary>
        /// NoAction makes the grid skip its default error handling for a row that fails validation,
        /// so no error dialog appears.
        /// </summary>
        private void gridView1_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            e.ExceptionMode = ExceptionMode.NoAction;
        }

        /// <summary>
        /// Likewise, a cell value that fails validation raises no error dialog.
        /// </summary>
        private void gridView1_InvalidValueException(object sender, InvalidValueExceptionEventArgs e)
        {
            e.ExceptionMode = ExceptionMode.NoAction;
        }

        private void toggleChildTable_ItemClick(object sender, ItemClickEventArgs e)
        {

        }

        /// <summary>
        /// The checked state of confirmDeleteItem decides whether printing includes detail rows.
        /// The grid is reloaded only when schemaSettings names a child table, because without one
        /// there is no detail level to change.
        /// </summary>
        private void toggleChildTable_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            if ((confirmDeleteItem.Checked))
            {
                this.mainGridView.OptionsPrint.PrintDetails = true;
            }
            if (!(confirmDeleteItem.Checked))
            {
                this.mainGridView.OptionsPrint.PrintDetails = false;
            }

            if (schemaSettings.ChildTableToDisplay != "")
            {
                ReloadGridView();
            }
        }

        /// <summary>
        /// Builds the detail rows for an expanded master row. The columns of relationDataSet's
        /// first table are copied by name and type into a new table named TableName. Rows whose
        /// currentKeyName value equals the master row's first column are copied into it, and the
        /// table is returned through a BindingSource.
        /// </summary>
        private void gridView1_MasterRowGetChildList(object sender, MasterRowGetChildListEventArgs e)
        {

            List<DataRow> ParentDataRows;
            DataTable dt;

            var dataRowView = this.mainGridView.GetRow(e.RowHandle) as DataRowView;
            // A row that is not a DataRowView returns without setting ChildList. With no relation
            // data, ChildList is set to null.
            if (dataRowView == null)
            {
                return;
            }

            if (relationDataSet == null)
            {
                e.ChildList = null;
                return;
            }

            // The filter wraps the column name in brackets so names with spaces still parse, and
            // quotes the key as a string literal. For example, a key column named ParentID gives
            // [ParentID] = '<row id>'.
            ParentDataRows = relationDataSet.Tables[0].Select("[" + currentKeyName + "] = " + "'" + dataRowView[0]?.ToString() + "'").ToList();

            DataSet ds = new DataSet();
            dt = new DataTable(TableName);
            ds.Tables.Add(dt);

            foreach (System.Data.DataColumn column1 in relationDataSet.Tables[0].Columns)
            {
                var column = column1;
                DataColumn masterColumn = new DataColumn();
                masterColumn.ColumnName = column.ColumnName;
                masterColumn.DataType = column.DataType;
                dt.Columns.Add(masterColumn);
            }

            foreach (DataRow dataRow in ParentDataRows)
            {
                DataRow child = dt.NewRow();
                // Values are copied by position. This works because the new table's columns were
                // added in the same order as the source columns.
                for (int i = 0; i < relationDataSet.Tables[0].Columns.Count; i++)
                {
                    child[i] = dataRow[i];
                }

                dt.Rows.Add(child);
            }

            // The BindingSource's data member is TableName, which is also the new table's name, so
            // it binds to the filtered rows.
            e.ChildList = new BindingSource(ds, TableName);
        }

        private void gridView1_MasterRowGetRelationName(object sender, MasterRowGetRelationNameEventArgs e)
        {
            // The single detail relation is named after childTableName.
            e.RelationName = childTableName;
        }

        /// <summary>
        /// Decides whether a master row shows an expand button. When confirmDeleteItem is unchecked
        /// every row is empty. An invalid handle is never empty. Otherwise a row has details only
        /// when relationDataSet holds at least one row whose currentKeyName matches the master
        /// row's first column.
        /// </summary>
        private void gridView1_MasterRowEmpty(object sender, MasterRowEmptyEventArgs e)
        {
            if (confirmDeleteItem.Checked == false)
            {
                e.IsEmpty = true;
                return;
            }
            if (e.RowHandle == GridControl.InvalidRowHandle)
            {
                e.IsEmpty = false;
                return;
            }

            // The row is marked empty before the checks, so each early return and each swallowed
            // exception reports no details.
            e.IsEmpty = true;

            if (dataTable == null)
            {
                return;
            }

            try
            {
                DataRow masterRow = (DataRow)mainGridView.GetRow(e.RowHandle);
                if (masterRow == null || relationDataSet == null)
                {
                    return;
                }

                DataRow[] childRow = relationDataSet.Tables[0].Select("[" + currentKeyName + "] = " + "'" + masterRow[0]?.ToString() + "'");

                if (childRow.Count() > 0)
                {
                    // Master row has details
                    e.IsEmpty = false;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Together with MasterRowEmpty and the relation-name handler, this gives one detail level
        /// while confirmDeleteItem is checked and none while it is unchecked.
        /// </summary>
        private void gridView1_MasterRowGetRelationCount(object sender, MasterRowGetRelationCountEventArgs e)
        {
            if (confirmDeleteItem.Checked)
            {
                e.RelationCount = 1;
            }
            else
            {
                e.RelationCount = 0;
            }
        }

        private void gridView1_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
        }

        #endregion Methods 
    }
}
