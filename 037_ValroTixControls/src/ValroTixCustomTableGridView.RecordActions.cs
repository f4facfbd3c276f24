/*
 * Handles the record actions and toolbar commands of the custom table grid: adding, opening and
 * deleting records through EditRecordForm dialogs, plus column customization, grouping, the find
 * panel and Excel export. One editForm field is shared by adding and opening. It is built and
 * reinitialized only when null, and it is disposed and cleared once IsLayoutReloadRequested
 * reports true for it, so the next action builds a fresh form. Records are found by the Guid in
 * the first column of a grid row, through the entity manager from GetCustomTable or
 * GetChildCustomTable. After an OK dialog or a delete, the grid may reload and NotifyRecordChanged
 * is raised.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

using Act.Shared.ComponentModel;
using Act.UI;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraSplashScreen;
using Act.Shared;
using Act.Framework.CustomEntities;
using ValroTix.Utilities;
using ValroTix.Core;
using Act.Shared.Collections;
using ValroTix.Lang;
using ValroTix.Scripting;
using ValroTix.Logger;
using ValroTix.Shared.Lic;
using DevExpress.XtraPrinting;
using DevExpress.Export;
using ValroTix.Shared;
using Act.Framework;
using ValroTix.Core.TableSchemaMetadataStore;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraWaitForm;

namespace ValroTix.Controls
{
    public partial class ValroTixCustomTableGridView : XtraUserControl
    {
        /// <summary>
        /// Opens the shared edit form empty, for a new record. When the form is reused, the parent
        /// contact and company lists are not fetched again, so it keeps the lists from when it was
        /// built.
        /// </summary>
        private void btnAdd_Click(object sender, ItemClickEventArgs e)
        {
            // The logged time covers only building and reinitializing a new form; a reused form
            // logs nothing.
            var stopWatch = Stopwatch.StartNew();

            if (editForm == null)
            {
                editForm = new EditRecordForm(TableName, ActRecordType, GridType);
                editForm.EditableRecord = false;
                editForm.CurrentRecord = null;

                stopWatch.Start();
                LogMessage(logger, "Opening the form for a new record");

                // Parent links and the contact and company lists apply only when this grid is
                // shown under a parent record.
                if (ParentRecordEntity != null)
                {
                    editForm.ParentRecordEntity = this.ParentRecordEntity;
                    editForm.ParentTable = ParentTableName;
                    SetFormContactList(editForm, FetchSubEntityContacts(ParentRecordEntity, new SortCriteria[] { }));
                    SetFormCompanyList(editForm, FetchSubEntityCompanies(ParentRecordEntity, new SortCriteria[] { }));
                }

                ReinitializeEditForm(editForm);

                stopWatch.Stop();
                LogMessage(logger, ValroTix.Lang.Strings.ValroTixCustomTableGridView_loading_time + stopWatch.ElapsedMilliseconds.ToString());
            }
            else 
            {
                editForm.EditableRecord = false;
                editForm.CurrentRecord = null;

                if (ParentRecordEntity != null)
                {
                    editForm.ParentRecordEntity = this.ParentRecordEntity;
                    editForm.ParentTable = ParentTableName;
                }
            }

            // Field values are reloaded on every open, whether the form is new or reused, so no
            // values from an earlier record remain.
            ReloadEditFormFields(editForm);
            editForm.Text = GetAddRecordText() + " - " + TableName;

            DialogResult result = editForm.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The grid reloads after a save only for child and list views, and for sub-entity
                // grids unless the record type is Contact.
                if (GridType == GridLinkType.ChildView
                    || GridType == GridLinkType.ListView
                    || (GridType == GridLinkType.SubEntity && ActRecordType != GridRecordType.Contact))
                {
                    // Row handles can shift when the data source is rebuilt, so the focused handle
                    // is saved and put back by number.
                    int selRow = mainGridView.FocusedRowHandle;
                    ReloadGridView();
                    mainGridView.FocusedRowHandle = selRow;
                }

                NotifyRecordChanged(this);
            }

            // The form is dropped only after a layout change, so the next call rebuilds it with
            // ReinitializeEditForm.
            if (IsLayoutReloadRequested(editForm))
            {
                editForm.Dispose();
                editForm = null;
            }
        }

        /// <summary>
        /// Opens the record under the pointer in the detail view. It builds a new child form each
        /// time instead of using the shared editForm.
        /// </summary>
        private void gridView2_DoubleClick(object sender, EventArgs e)
        {
            Act.Framework.CustomEntities.CustomEntityList<CustomSubEntity> entities = null;

            GridView gv = sender as GridView;
            GridHitInfo hitInfo = gv.CalcHitInfo(gv.GridControl.PointToClient(Control.MousePosition));

            // Goes on if the click hit either a row or a row cell, which is looser than the main
            // view's check.
            if (!hitInfo.InRow && !hitInfo.InRowCell)
                return;

            CustomSubEntity en = null;

            DataRow row = gv.GetFocusedDataRow();
            if (row == null)
                return;

            // The first column must hold a Guid; the cast throws for any other type.
            entities = ((CustomEntityManager<CustomSubEntity>)GetChildCustomTable()).GetCustomEntitiesByID(new SortCriteria[] { }, new Guid[] { (Guid)row[0] });

            if (entities != null)
            {
                if (entities.Count > 0)
                {
                    en = entities[0];
                }
            }

            // A row whose record was deleted elsewhere gives a warning and a reload, which removes
            // the stale row.
            if (en == null)
            {
                MessageBox.Show(Strings.RecordNotFound_Message + row[0]?.ToString(), Strings.Warn, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ReloadGridView();
                return;
            }

            EditRecordForm childEditForm = new EditRecordForm(childTableName, ActRecordType, GridType);
            childEditForm.EditableRecord = true;
            ReinitializeEditForm(childEditForm);
            childEditForm.EditableRecord = true;

            childEditForm.CurrentRecord = en;

            ReloadEditFormFields(childEditForm);
            childEditForm.Text = GetEditRecordText() + " - " + GetChildTableToDisplay(schemaSettings);

            DialogResult result = childEditForm.ShowDialog();

            if (result != DialogResult.OK)
            {
                return;
            }

            // After a save, the child data is reloaded and the master row is collapsed, so its
            // detail is rebuilt from fresh data when it is expanded again.
            LoadChildTableDataSource();
            mainGridView.CollapseMasterRow(mainGridView.FocusedRowHandle);
        }

        /// <summary>
        /// Opens the record with the given id in the shared edit form, using the same lookup and
        /// not-found handling as the main grid double-click.
        /// </summary>
        public void TriggerOpenRecord(Guid id)
        {
            Act.Framework.CustomEntities.CustomEntityList<CustomSubEntity> entities = null;
            
            entities = ((CustomEntityManager<CustomSubEntity>)GetCustomTable()).GetCustomEntitiesByID(new SortCriteria[] { }, new Guid[] { id });

            CustomSubEntity en = null;

            if (entities != null)
            {
                if (entities.Count > 0)
                {
                    en = entities[0];
                }
            }

            if (en == null)
            {
                MessageBox.Show(Strings.RecordNotFound_Message + id.ToString(), Strings.Warn, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ReloadGridView();
                return;
            }
            
            OpenRecord(en);   
        }

        /// <summary>
        /// Shows an existing record in the shared edit form. It sets ParentRecordEntity on each
        /// call, to null as well when there is no parent, so a reused form does not keep a link to
        /// an earlier parent.
        /// </summary>
        private void OpenRecord(CustomSubEntity en)
        {
            if (editForm == null) {

                editForm = new EditRecordForm(TableName, ActRecordType, GridType);
                editForm.EditableRecord = true;
                ReinitializeEditForm(editForm);
            }

            editForm.ParentRecordEntity = this.ParentRecordEntity;
            editForm.EditableRecord = true;

            editForm.CurrentRecord = en;

            ReloadEditFormFields(editForm);
            editForm.Text = GetEditRecordText() + " - " + TableName;

            // The focused row is read before the modal dialog, because events raised while the
            // dialog is open may move focus.
            int selRow = mainGridView.FocusedRowHandle;

            DialogResult result = editForm.ShowDialog();

            if (result == DialogResult.OK)
            {
                // Unlike adding, a sub-entity grid reloads only for Opportunity records here.
                if (GridType == GridLinkType.ChildView
                    || GridType == GridLinkType.ListView
                    || (GridType == GridLinkType.SubEntity && ActRecordType == GridRecordType.Opportunity))
                {
                    ReloadGridView();
                }

                // Focus is restored after every save, even when no reload took place.
                mainGridView.FocusedRowHandle = selRow;
                NotifyRecordChanged(this);
            }

            if (IsLayoutReloadRequested(editForm))
            {
                editForm.Dispose();
                editForm = null;
            }
        }

        /// <summary>
        /// Opens the main grid record under the pointer. Both InRow and InRowCell must be true, so
        /// clicks on row indicators or group rows are ignored.
        /// </summary>
        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            Act.Framework.CustomEntities.CustomEntityList<CustomSubEntity> entities = null;

            GridHitInfo hitInfo = mainGridView.CalcHitInfo(mainGridView.GridControl.PointToClient(Control.MousePosition));

            if (!hitInfo.InRow || !hitInfo.InRowCell)
                return;

            CustomSubEntity en = null;

            // The id comes from the first column of the focused row, which is taken to be the row
            // that was double-clicked.
            DataRow row = mainGridView.GetFocusedDataRow();

            entities = ((CustomEntityManager<CustomSubEntity>)GetCustomTable()).GetCustomEntitiesByID(new SortCriteria[] { }, new Guid[] { (Guid)row[0] });

            if (entities != null)
            {
                if (entities.Count > 0)
                {
                    en = entities[0];
                }
            }

            if (en == null)
            {
                MessageBox.Show(Strings.RecordNotFound_Message + row[0]?.ToString(), Strings.Warn, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ReloadGridView();
                return;
            }

            OpenRecord(en);            
        }

        /// <summary>
        /// Deletes every selected row after the user confirms. The ids are gathered first, so the
        /// deletes do not depend on row handles that change as records go away.
        /// </summary>
        private void btnDelete_Click(object sender, ItemClickEventArgs e)
        {
            string strMessage;
            List<Guid> selectedIDs;
            Int32[] selRows;
            DataRow iRowDataRow;

            if (mainGridView.SelectedRowsCount <= 0)
                return;

            // The confirm text is a format string; for example, "{0}" becomes 3 when three rows
            // are selected.
            strMessage = String.Format(GetDeleteConfirmText(), mainGridView.SelectedRowsCount);

            // When the delete note option is checked, a note naming the table is added after a
            // blank line.
            if (confirmDeleteItem.Checked)
            {
                strMessage = strMessage + "\r\n\r\n";
                strMessage = strMessage + String.Format(GetDeleteNoteText() + GetTableDisplayName(schemaSettings), new object[0]);
            }

            if (MessageBox.Show(strMessage, GetCustomTablesMenuText(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            ShowWaitForm();

            selRows = mainGridView.GetSelectedRows();
            selectedIDs = new List<Guid>();

            foreach (int row in selRows)
            {
                iRowDataRow = mainGridView.GetDataRow(row);
                // Each id is parsed from the text of the first column.
                selectedIDs.Add(new Guid(iRowDataRow[0].ToString()));
            }

            // DeleteSelectedRecords already closes the wait form and reloads the grid; this second
            // close ignores any exception it throws.
            DeleteSelectedRecords(selectedIDs);

            try
            {
                splashManager.CloseWaitForm();
            }
            catch
            {
            }

            NotifyRecordChanged(this);
        }

        private void ValroTixCustomTableGirdView_Load(object sender, EventArgs e)
        {
            this.ReloadDGV();
        }

        /// <summary>
        /// Fetches and deletes each id in order and skips ids that are no longer found. The first
        /// exception ends the loop, so the later ids stay undeleted; the error is logged and shown
        /// to the user. The finally block closes the wait form and reloads the grid on success and
        /// on failure.
        /// </summary>
        private void DeleteSelectedRecords(List<Guid> IDList)
        {
            try
            {
                foreach (Guid iID in IDList)
                {
                    Act.Framework.CustomEntities.CustomEntityList<CustomSubEntity> entities = ((CustomEntityManager<CustomSubEntity>)GetCustomTable()).GetCustomEntitiesByID(new SortCriteria[] { }, new Guid[] { iID });
                    if (entities != null)
                        if (entities.Count > 0)
                            ((CustomEntityManager<CustomSubEntity>)GetCustomTable()).DeleteCustomEntity(entities[0]);
                }
            }
            catch (Exception ex)
            {
                logger.LogAndPromptError(Strings.ValroTixCustomTableGridView_DeleteSelectedRecords_Error_while_deleting_records__ + ex.Message);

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

                ReloadGridView();
            }
        }

        private void cbFieldNames_EditValueChanged(object sender, EventArgs e)
        {
            // Runs the DataSource setter again with its own value, so whatever that setter
            // rebuilds is redone when the chosen field changes.
            this.DataSource = this.DataSource;
        }

        /// <summary>
        /// Lets the user edit the column preferences. On OK they are saved under the table name,
        /// grid type and control name, then the grid reloads.
        /// </summary>
        private void btnCustomizeColumns_Click(object sender, ItemClickEventArgs e)
        {            
            CustomizeColumnsForm customizeForm;

            customizeForm = new CustomizeColumnsForm();
            customizeForm.TableName = this.TableName;
            customizeForm._customTable = GetCustomTable();

            customizeForm.lstColumns = lstColumnPreferences?.Columns;

            // With no stored preferences, row auto height starts as true.
            customizeForm.RowAutoHeight = lstColumnPreferences?.RowAutoHeight ?? true;

            if (customizeForm.ShowDialog() != DialogResult.OK)
                return;

            // Preferences are created only after OK, so cancelling never creates an empty
            // preference object.
            if (lstColumnPreferences == null)
            {
                lstColumnPreferences = new GridColumnPreferences();
            }

            lstColumnPreferences.Columns = customizeForm.lstColumns;
            lstColumnPreferences.RowAutoHeight = customizeForm.RowAutoHeight;

            SaveColumnPreferences(new ColumnSettingsManager(this.TableName, GridType, (string)this.Name), lstColumnPreferences);

            SaveUserPreferences();
            columnsCustomized = true;
            ReloadGridView();
        }

        private void btnRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            ReloadGridView();
        }

        /// <summary>
        /// Shows or hides the group panel in both views at the same time.
        /// </summary>
        private void ckbGroupToggle_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            if (groupToggleItem.Checked)
            {
                mainGridView.OptionsView.ShowGroupPanel = true;
                secondaryGridView.OptionsView.ShowGroupPanel = true;
            }
            else
            {
                mainGridView.OptionsView.ShowGroupPanel = false;
                secondaryGridView.OptionsView.ShowGroupPanel = false;

                // Hiding the panel also sets every column's GroupIndex to -1, so no grouping stays
                // in place without a panel to undo it.
                foreach (GridColumn en in mainGridView.Columns)
                {
                    en.GroupIndex = -1;
                }

                foreach (GridColumn en in secondaryGridView.Columns)
                {
                    en.GroupIndex = -1;
                }
            }
        }

        private void gridControl1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Exports the grid to an xlsx file the user picks, then opens the file.
        /// </summary>
        private void barButtonItem6_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "Excel Workbook (*.xlsx)|*.xlsx";
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.FileName = TableName + ".xlsx";
               
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Any existing file is deleted first, so the export writes a new workbook.
                    if (File.Exists(saveFileDialog.FileName))
                        File.Delete(saveFileDialog.FileName);

                    LogMessage(logger, ValroTix.Lang.Strings.Export_to_Excel_in_Progress);
                    XlsxExportOptionsEx options = new XlsxExportOptionsEx();
                    // WYSIWYG exports the grid as it is shown, and Text mode writes cells as their
                    // display text rather than typed values.
                    options.ExportType = ExportType.WYSIWYG;
                    options.TextExportMode = TextExportMode.Text;
                    
                    gridControl.ExportToXlsx(saveFileDialog.FileName, options);

                    // Process.Start opens the workbook with the program Windows links to xlsx
                    // files.
                    System.Diagnostics.Process.Start(saveFileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, not shown, so a failed export gives the user no message.
                logger.LogError(GetExcelExportErrorText() + ex.ToString());
            }
        }

        private void ckbFilterToggle_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // The find panel follows the toolbar toggle state.
            if (filterToggleItem.Checked)
                mainGridView.ShowFindPanel();
            else
                mainGridView.HideFindPanel();
        }

        private void ValroTixCustomTableGirdView_KeyDown(object sender, KeyEventArgs e)
        {
        }
    }
}
