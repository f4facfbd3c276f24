/*
 * Event handlers for a DevExpress grid user control that shows custom-table rows linked to
 * contact, company, group or opportunity records. The assign handler reads the record ID from the
 * focused row and opens a ParentLinkForm. If that form returns OK with a selected item, the
 * handler adds the focused record to the item's existing links, saves it and reloads the grid. The
 * popup handler shows or hides a context sub-item depending on whether a detail view has focus.
 * The chart and retention-report handlers open forms fed from the main grid view and the
 * DataSource columns.
 */
using Act.Framework.Entities;
using Act.Shared.Collections;
using Act.Shared.ComponentModel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ValroTix.Controls.Extensions;
using ValroTix.Controls.Forms;
using ValroTix.Core;
using ValroTix.Utilities;
using ValroTix.Utilities.Extensions;

namespace ValroTix.Controls
{
    public partial class ValroTixCustomTableGridView : XtraUserControl
    {
        #region Events

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<En attente>")]
        private void btnAssign_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // holder stays null when ActRecordType matches none of the four cases, so the
                // method logs at debug level and returns before any form opens.
                Entity holder = null;

                switch (ActRecordType)
                {
                    case GridRecordType.Contact:
                        // The display cell holds a DataResult sequence, and the Guid is the Data
                        // of its first element. A cell of another type makes the `as` cast null,
                        // so Select throws. An empty sequence makes First throw. The catch below
                        // logs both cases.
                        holder = TableManager.GetContactByID((Guid)(mainGridView.GetFocusedRowCellValue(mainGridView.Columns["FullName"]) as IEnumerable<DataResult>).Select(e => e.Data).First());
                        break;
                    case GridRecordType.Company:
                        holder = TableManager.GetCompanyByID((Guid)(mainGridView.GetFocusedRowCellValue(mainGridView.Columns["CompanyName"]) as IEnumerable<DataResult>).Select(e => e.Data).First());
                        break;
                    case GridRecordType.Group:
                        holder = TableManager.GetGroupByID((Guid)(mainGridView.GetFocusedRowCellValue(mainGridView.Columns["GroupName"]) as IEnumerable<DataResult>).Select(e => e.Data).First());
                        break;
                    case GridRecordType.Opportunity:
                        holder = TableManager.GetOpportunityByID((Guid)(mainGridView.GetFocusedRowCellValue(mainGridView.Columns["Title"]) as IEnumerable<DataResult>).Select(e => e.Data).First());
                        break;
                }
                if (holder == null)
                {
                    logger.Write(ResourceLookup.hpn(6442), LogLevel.Debug);
                    return;
                }
                logger.Write(ResourceLookup.hpn(6528) + holder.ToString());
                // The using declaration disposes the link form when the method exits, after its
                // SelectedItem has been read.
                using var linkform = new ParentLinkForm(TableName);
                // The flag is set before ShowDialog so it is already in place when the modal form
                // opens.
                SetAssignFormFlag(linkform, true);
                linkform.ShowDialog();
                if (linkform.DialogResult == DialogResult.OK)
                {
                    var createdOrUpdated = linkform.SelectedItem;
                    if (createdOrUpdated != null)
                    {
                        // A HashSet removes duplicates. For example, if the item already links A
                        // and B and the focused record is B, ids ends as {A, B} with two entries.
                        var ids = new HashSet<Guid>();

                        EntityList allSelectedItems = null;

                        switch (ActRecordType)
                        {
                            case GridRecordType.Contact:
                                allSelectedItems = createdOrUpdated.GetSelectedContacts();
                                break;
                            case GridRecordType.Company:
                                allSelectedItems = createdOrUpdated.GetSelectedCompanies();
                                break;
                            case GridRecordType.Group:
                                allSelectedItems = createdOrUpdated.GetSelectedGroups();
                                break;
                            case GridRecordType.Opportunity:
                                allSelectedItems = createdOrUpdated.GetSelectedOpportunities();
                                break;
                        }

                        if (allSelectedItems != null)
                        {
                            foreach (var item in allSelectedItems)
                            {
                                ids.Add(item.GetReferenceID());
                            }
                        }
                        // The focused record is added to the links already read, so earlier links
                        // are kept rather than replaced.
                        ids.Add(holder.GetReferenceID());
                        switch (ActRecordType)
                        {
                            case GridRecordType.Contact:
                                // The selection is replaced by a list built from the grid's IDs
                                // and the merged ids, using an empty sort-criteria array.
                                createdOrUpdated.SetSelectedContacts(TableManager.GetNewContactList(GetIDsFromGrid(), Array.Empty<SortCriteria>(), ids.ToArray()));
                                break;
                            case GridRecordType.Company:
                                createdOrUpdated.SetSelectedCompanies(TableManager.GetNewCompanyList(GetIDsFromGrid(), Array.Empty<SortCriteria>(), ids.ToArray()));
                                break;
                            case GridRecordType.Group:
                                createdOrUpdated.SetSelectedGroups(TableManager.GetNewGroupList(GetIDsFromGrid(), Array.Empty<SortCriteria>(), ids.ToArray()));
                                break;
                            case GridRecordType.Opportunity:
                                createdOrUpdated.SetSelectedOpportunities(TableManager.GetNewOpportunityList(GetIDsFromGrid(), Array.Empty<SortCriteria>(), ids.ToArray()));
                                break;
                        }

                        // Save runs only after the selection is set. If it throws, the success
                        // message and the reload are skipped and the catch logs the error.
                        createdOrUpdated.Save();
                        XtraMessageBox.Show(string.Format(GetAssignedSuccessMessage(), holder.ToString()), GetCustomTablesMenuText(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        ReloadGridView();
                    }
                }

            }
            catch (Exception ex)
            {
                // Failures are written to the log only and are not shown to the user.
                logger.Write(ex.ToString(), LogLevel.Error);
                logger.WriteTrace(ex.TrueMessage());
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<En attente>")]
        private void popupMenu1_Popup(object sender, EventArgs e)
        {
            // The focused view is cast to GridView before the check. When a detail view has focus,
            // the sub-item is hidden. Otherwise it is shown.
            if (IsDetailViewActive(GetFocusedView(gridControl) as GridView))
            {
                contextSubItem.Visibility = BarItemVisibility.Never;
            }
            else
            {
                contextSubItem.Visibility = BarItemVisibility.Always;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<En attente>")]
        private void barButtonItem13_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // This local list of DataSource column names hides the field of the same name, so
                // the form receives the field through this.columnNames and the local list
                // separately.
                var columnNames = DataSource.Columns.OfType<DataColumn>().Select(e => e.ColumnName).ToList();
                var chartForm = new ChartTypeForm(TableName, mainGridView, this.columnNames, columnNames);
                // Show opens the chart form without blocking, so the user can keep working in the
                // grid, and this method does not dispose the form.
                chartForm.Show();
            }
            catch (Exception ex)
            {
                // Errors here are shown to the user in a message box with an empty caption, unlike
                // the assign handler, which only logs them.
                XtraMessageBox.Show(ex.TrueMessage(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The handler is empty, so row heights stay as the grid calculates them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<En attente>")]
        private void gridView1_CalcRowHeight(object sender, RowHeightEventArgs e)
        {
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<En attente>")]
        private void btnRetentionReport_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The report form is modal and is disposed when the method exits.
            using var panel = new RetentionReportForm(tableManager);
            panel.TableName = TableName;
            // Rows are taken through the grid's data controller after filtering and sorting, so
            // the report covers only what the view currently shows, in its order.
            SetRetentionDataSource(panel, GetFilteredSortedRows(GetDataController(mainGridView)));
            panel.ShowDialog();
        }

        #endregion
    }
}
