/*
 * Handles the toolbar, popup-menu and mouse events for a control that shows custom-table records
 * in two DevExpress grid views, a main one and a secondary one. Most actions start from the
 * focused view's selected rows. Column 0 of each row holds the record's Guid. The record is loaded
 * through SubEntity or SubEntity2, chosen by comparing the view's name with the two known views.
 * The wait form is opened with ShowWaitForm and closed through splashManager.CloseWaitForm, and
 * each close sits in an empty catch so a close failure never interrupts the action. The mouse
 * handlers share the mouseDownRow and mouseDownColumn fields to extend a row selection while the
 * pointer moves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Act.Shared.Collections;
using Act.Shared.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using ValroTix.Core;
using ValroTix.MailMerge;
using ValroTix.Controls.Forms;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Entities;
using Act.Framework.Groups;
using Act.Framework.Histories;
using Act.Framework.Opportunities;
using Act.Framework.SupplementalFiles;
using ValroTix.Shared;
using ValroTix.Lang;
using ValroTix.Utilities;
using System.IO;
using System.Diagnostics;
using DevExpress.XtraBars;
using Process = System.Diagnostics.Process;

namespace ValroTix.Controls
{
	public partial class ValroTixCustomTableGridView : DevExpress.XtraEditors.XtraUserControl
	{
        /// <summary>
        /// Exports the whole grid control to a CSV file chosen by the user, then opens that file
        /// with the program associated with it. Any exception is only logged, so the user sees no
        /// error message.
        /// </summary>
        private void btnExportToCSV_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                SaveFileDialog sdlg = new SaveFileDialog();
                // The dialog's file-type filter comes from the resource strings, as do all the
                // texts and titles in these handlers.
                sdlg.Filter = Strings.ResourceManager.GetString("FILTER_CSV");

                sdlg.RestoreDirectory = true;
                
                DevExpress.XtraPrinting.CsvExportOptionsEx csvExportOptions = new DevExpress.XtraPrinting.CsvExportOptionsEx();


                // WYSIWYG export writes the grid as it is laid out on screen, and Text mode writes
                // the cells' display text rather than their underlying values.
                csvExportOptions.ExportType = DevExpress.Export.ExportType.WYSIWYG;
                csvExportOptions.TextExportMode = DevExpress.XtraPrinting.TextExportMode.Text;

                // The suggested file name is the table name followed by a suffix taken from the
                // resources.
                sdlg.FileName = this.TableName + Strings.ResourceManager.GetString("HTML_SAVE_CSV");

                if (sdlg.ShowDialog() == DialogResult.OK)
                {
                    // The save dialog has already confirmed the overwrite, so an existing file is
                    // removed before the export writes a new one.
                    if (File.Exists(sdlg.FileName))
                    {
                        File.Delete(sdlg.FileName);
                    }

                    this.logger.LogMessage("Exporting table to CSV.");

                    this.gridControl.ExportToCsv(sdlg.FileName, csvExportOptions);

                    // The path is started as if it were a program, which opens the CSV in the
                    // program associated with that file type.
                    Process.Start(sdlg.FileName);
                }
            }
            catch (Exception ex)
            {
                // The log entry is the class name, a separator and the full exception text.
                this.logger.LogMessage(GetType().Name + Constants.METHOD_SEPARATOR + ex.ToString());
            }
        }

        private void barButtonItem7_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ReloadGridView();
        }

        private void btnPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Only the main view is previewed, even when the secondary view has focus.
            mainGridView.ShowPrintPreview();
        }

        /// <summary>
        /// Shows the custom popup menu only when the right-click lands on a row indicator; clicks
        /// in other areas are left as they are.
        /// </summary>
        private void gridView1_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            GridView view = null;

            view = sender as GridView;

            if (e.HitInfo.HitTest == GridHitTest.RowIndicator)
            {
                // The event gives the click point in grid-control coordinates, so it is converted
                // to screen coordinates for ShowPopup.
                popupMenu.ShowPopup(this.barManager, view.GridControl.PointToScreen(e.Point));
            }
        }

        private void btnReassignRecords_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ReassignRecords(RecordType.Contact);
        }

        /// <summary>
        /// For each selected row, replaces the record's links of the given type with the records
        /// picked in EntityLinkForm. The new list is assigned to the link property, so existing
        /// links of that type are not kept alongside the new ones. Any exception outside the
        /// per-row loop is swallowed without a message.
        /// </summary>
        private void ReassignRecords(RecordType type)
        {
            GridView view;

            view = this.gridControl.FocusedView as GridView;

            // With no selection nothing is shown, not even the confirmation.
            if (view.SelectedRowsCount <= 0)
            {
                return;
            }

            // Lets pending window messages run before the modal confirmation box opens.
            Application.DoEvents();

            try
            {
                // The resource text is a format string, and the selected count fills its
                // placeholder; with 3 rows selected, the {0} becomes 3.
                if (MessageBox.Show(string.Format(GetReassignConfirmText(), view.SelectedRowsCount), Strings.ResourceManager.GetString("TITLE_ACT4"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }

                this.ShowWaitForm();

                // Row handles are read before the link dialog opens, so the rows changed are those
                // selected when the user confirmed.
                int[] rows = view.GetSelectedRows();

                EntityLinkForm form = new EntityLinkForm();
                form.ActFramework = this.ActApplication.ActFramework;
                form.LookupType = type;
                
                
                // The wait form is already open at this point, so cancelling the link dialog has
                // to close it before returning.
                if (form.ShowDialog() != DialogResult.OK)
                {
                    try
                    {
                        splashManager.CloseWaitForm();
                    }
                    catch { }
                    return;
                }

                CustomSubEntityManager<CustomSubEntity> subManager = null;


                // The main view's rows are loaded through SubEntity and the secondary view's rows
                // through SubEntity2.
                if (view.Name == this.mainGridView.Name)
                {
                    subManager = this.SubEntity;
                }
                else if (view.Name == this.secondaryGridView.Name)
                {
                    subManager = this.SubEntity2;
                }

                int ret = 0;

                foreach (int i in rows)
                {
                    try
                    {
                        DataRow row = view.GetDataRow(i);
                        
                        // The Guid in column 0 is looked up by ID, and the first entity in the
                        // returned list is updated.
                        CustomSubEntity ent = subManager.GetCustomEntitiesByID(new SortCriteria[] { }, new Guid[]{(Guid)row[0]})[0];

                        // The list is rebuilt from the same form.SelectedRecords on every pass, so
                        // every selected row receives an identical set of links.
                        EntityList list = ActHelper.GetRecordListFromObjectList(form.SelectedRecords, type);

                        // A type other than these four leaves the links unchanged, but the record
                        // is still updated and counted.
                        if (type == RecordType.Contact)
                        {
                            ent.ContactLinks = (ContactList)list;
                        }
                        else if (type == RecordType.Company)
                        {
                            ent.CompanyLinks = (CompanyList)list;
                        }
                        else if (type == RecordType.Group)
                        {
                            ent.GroupLinks = (GroupList)list;
                        }
                        else if (type == RecordType.Opportunity)
                        {
                            ent.OpportunityLinks = (OpportunityList)list;
                        }

                        ent.Update();
                        // ret counts only the rows whose Update call returned without throwing.
                        ret++;
                    }
                    catch (Exception error)
                    {
                        try
                        {
                            splashManager.CloseWaitForm();
                        }
                        catch { }
                        // The wait form is closed first so the error box is not hidden behind it.
                        // Answering Yes stops the loop. Answering No reopens the wait form and
                        // goes on with the next row.
                        if (MessageBox.Show(Strings.ResourceManager.GetString(ErrorStrings.REASSIGNING_ERROR) + Environment.NewLine + ActHelper.GetErrorMessage(error), Strings.ResourceManager.GetString("TITLE_ACT4"), MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                        {
                            break;
                        }
                        ShowWaitForm();
                    }
                }
                try
                {
                    splashManager.CloseWaitForm();
                }
                catch { }
                // Reports how many rows were updated; with 5 selected and one failure answered No,
                // the notice shows 4.
                MessageBox.Show(string.Format(Strings.ResourceManager.GetString("NOTICE_REASSIGNED"), ret), Strings.ResourceManager.GetString("TITLE_ACT4"), MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch { }
        }

        /// <summary>
        /// Turns the footers and group footers on or off for both views together, following the
        /// toggle's checked state.
        /// </summary>
        private void ckbToggleSummary_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            if (toggleSummaryItem.Checked == true)
            {
                mainGridView.OptionsView.ShowFooter = true;
                mainGridView.OptionsView.GroupFooterShowMode = GroupFooterShowMode.VisibleAlways;
                secondaryGridView.OptionsView.ShowFooter = true;
                secondaryGridView.OptionsView.GroupFooterShowMode = GroupFooterShowMode.VisibleAlways;
            }
            else
            {
                mainGridView.OptionsView.ShowFooter = false;
                mainGridView.OptionsView.GroupFooterShowMode = GroupFooterShowMode.Hidden;
                secondaryGridView.OptionsView.ShowFooter = false;
                secondaryGridView.OptionsView.GroupFooterShowMode = GroupFooterShowMode.Hidden;
            }
        }

        /// <summary>
        /// Opens ReplaceFieldForm on all records selected in the focused view. The table name
        /// passed with them is TableName for the main view or childTableName for the secondary one.
        /// Exceptions are swallowed without a message.
        /// </summary>
        private void btnReplaceField_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                GridView view = this.gridControl.FocusedView as GridView;


                if (view.SelectedRowsCount <= 0)
                {
                    return;
                }

                Application.DoEvents();

                // A HashSet keeps each Guid once, even if two selected rows carry the same ID.
                HashSet<Guid> ids = new HashSet<Guid>();

                CustomSubEntityManager<CustomSubEntity> subManager = null;
                string tableName = "";

                if (view.Name == this.mainGridView.Name)
                {
                    subManager = this.SubEntity;
                    tableName = this.TableName;
                }
                else if (view.Name == this.secondaryGridView.Name)
                {
                    subManager = this.SubEntity2;
                    tableName = childTableName;
                }

                int[] rows = view.GetSelectedRows();

                for (int i = 0; i < rows.Length; i++)
                {
                    int row_index = rows[i];

                    DataRow row = view.GetDataRow(row_index);

                    ids.Add((Guid)row[0]);
                }

                // All the IDs are loaded in one call, and the form is shown modally with that
                // list.
                new ReplaceFieldForm(subManager.GetCustomEntitiesByID(new SortCriteria[] { }, ids.ToArray())  , tableName).ShowDialog();
            }
            catch { }
        }

        private void btnReassignCompanies_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ReassignRecords(RecordType.Company);
        }

        private void btnReassignGroups_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ReassignRecords(RecordType.Group);
        }

        private void btnReassignOpps_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ReassignRecords(RecordType.Opportunity);
        }

        /// <summary>
        /// Lets the user pick an HTML template from the templates folder, then opens MergeForm with
        /// the selected records, the table name and the template path. Nothing happens if no row is
        /// selected or the file dialog is cancelled.
        /// </summary>
        private void btnMergeToEmail_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            GridView view = this.gridControl.FocusedView as GridView;

            if (view.SelectedRowsCount > 0)
            {
                OpenFileDialog browse = new OpenFileDialog();
                browse.Filter = Strings.ResourceManager.GetString("FILTER_HTML");

                browse.InitialDirectory = GetTemplatesFolderPath();

                if (browse.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        CustomSubEntityManager<CustomSubEntity> subManager = null;
                        string table = "";

	                    if (view.Name == this.mainGridView.Name)
                        {
                            subManager = this.SubEntity;
                            table = this.TableName;
                        }
	                    else if (view.Name == this.secondaryGridView.Name)
                        {
                            subManager = this.SubEntity2;
                            table = childTableName;
                        }

                        int[] rows = view.GetSelectedRows();

                        MergeForm form = new MergeForm();

                        CustomEntityList<CustomSubEntity> customSubEntityListQ = null;

                        List<Guid> list = new List<Guid>();

                        foreach(int i in rows)
                        {
                            DataRow row = view.GetDataRow(i);

                            // Each row is looked up by its Guid only to read back the entity's
                            // OID. The collected OIDs are then loaded together in a single call.
                            CustomSubEntity ent = subManager.GetCustomEntitiesByID(new SortCriteria[] { }, new Guid[] { (Guid)row[0] })[0];

                            list.Add(ent.OID);
                        }
                        customSubEntityListQ = subManager.GetCustomEntitiesByID(new SortCriteria[] { }, list.ToArray());

                        form.RecordsList = customSubEntityListQ;

                        form.TableName = table;

                        form.TemplateFile = browse.FileName;

                        form.ShowDialog();
                        // The finally block still runs after this return and tries to close the
                        // wait form, even though this handler never opened one.
                        return;
                    }
                    catch { }
                    finally
                    {
                        try
                        {
                            splashManager.CloseWaitForm();
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Merges the selected records into a Word template and combines the results into one
        /// output document. The template is copied into a temp folder. Each row gets its own copy
        /// of that template, filled with the row's child-table data and then with its fields. Each
        /// merged file is attached to a new mail-merge history and appended to the combined
        /// document. After the loop the combined document is exported to the chosen path and
        /// opened. The temp folder is always deleted at the end.
        /// </summary>
        private void btnMergeToWord_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string tempout = "";
            GridView view = this.gridControl.FocusedView as GridView;

            if (view.SelectedRowsCount > 0)
            {
                MailMergeHelper mergeHelper = null;

                OpenFileDialog browse = new OpenFileDialog();
                browse.Filter = Strings.ResourceManager.GetString("FILTER_DOCX");

                browse.InitialDirectory = GetTemplatesFolderPath();

                if (browse.ShowDialog() == DialogResult.OK)
                {
                    SaveFileDialog output = new SaveFileDialog();
                    output.Filter = Strings.ResourceManager.GetString("FILTER_MERGE");

                    output.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

                    output.Title = Strings.ResourceManager.GetString("FILENAME_DOCUMENT");

                    if (output.ShowDialog() == DialogResult.OK)
                    {
                        this.ShowWaitForm();

                        mergeHelper = new MailMergeHelper();

                        try
                        {
                            string template = (string)browse.FileName;

                            string tempDOCX = "";
                            // The temp folder is the system temp path plus TEMP_XML_FOLDER, then
                            // the cleaned database name and the cleaned logon name as nested
                            // folders. This keeps files from different databases and users apart.
                            tempout = Path.GetTempPath() + Constants.TEMP_XML_FOLDER + ActHelper.MakeValidFileName(this.ActFramework.DatabaseName, '_', true) + "\\" + ActHelper.MakeValidFileName(this.ActFramework.CurrentUser.LogOnName, '_', true) + "\\";

                            if (!Directory.Exists(tempout))
                            {
                                Directory.CreateDirectory(tempout);
                            }

                            tempDOCX = Path.Combine(tempout, Path.GetFileName(template));

                            // The template is copied with overwrite, so a leftover file from an
                            // earlier run is replaced rather than causing an error.
                            File.Copy(browse.FileName, tempDOCX, true);



                            int[] rows = view.GetSelectedRows();

                            // The combined merge is set up once, before any MergeToWord call in
                            // the loop.
                            mergeHelper.InitializeWordMerge();

                            int ctr = 0;
                            bool withChildren = false;
                            // Child tables are keyed by name, and the dictionary value is handed
                            // to the linked-record lookup below. Upper-cased names go into tabs so
                            // they can be matched against the template's field names.
                            Dictionary<string, string> children = this.tableManager.TableSchema.GetChildTablesByParentTableName(this.customTable.EntityDescriptor.Name);
                            List<string> tabs = new List<string>();
                            if (children != null)
                            {
                                foreach (string table in children.Keys)
                                {
                                    tabs.Add(table.ToUpper());
                                }
                            }

                            // The template is checked once, and when it has no child-table fields
                            // the child lookups are skipped for every row.
                            withChildren = mergeHelper.HasChildTableFields(tempDOCX, tabs);


                            foreach (int i in rows)
                            {
                                try
                                {
                                    // Each row works on its own copy, named after the row handle;
                                    // handle 7 with template Letter.docx gives 7_Letter.docx.
                                    string tempXML = Path.Combine(tempout, i.ToString() + "_" + Path.GetFileName(tempDOCX));
                                    File.Copy(tempDOCX, tempXML, true);
                                    DataRow row = view.GetDataRow(i);

                                    // ctr is raised before the work that can fail, so it counts
                                    // rows attempted; the first row passes 1 to MergeToWord.
                                    ctr++;

                                    // Here the manager is chosen inline: the secondary view uses
                                    // SubEntity2, and any other view uses SubEntity.
                                    CustomSubEntity ent = (view.Name == this.secondaryGridView.Name ? this.SubEntity2 : this.SubEntity).GetCustomEntitiesByID(new SortCriteria[] { }, new Guid[] { (Guid)row[0] })[0];

                                    ContactList contacts = (ContactList)ent.GetContactLinks(new SortCriteria[] { });
                                    OpportunityList opps = (OpportunityList)ent.GetOpportunityLinks(new SortCriteria[] { });

                                    Contact contact = null;
                                    Opportunity opportunity = null;

                                    ContactList certList = null;

                                    // Only the first linked contact and the first linked
                                    // opportunity are merged; each stays null when there are no
                                    // links.
                                    if (contacts != null && contacts.Count != 0) contact = contacts[0];
                                    if (opps != null && opps.Count != 0) opportunity = opps[0];


                                    if (withChildren)
                                    {
                                        string tid = ent.OID.ToString();
                                        // Each upper-cased name is matched back to its
                                        // original-case key. For a match, the child fields named
                                        // in the row's copy are looked up among the records linked
                                        // to this entity's OID, and the results are merged into
                                        // that copy.
                                        foreach (string child in tabs)
                                        {
                                            foreach (string childTable in children.Keys)
                                            {
                                                if (childTable.ToUpper() != child) continue;
                                                List<string> cols = mergeHelper.GetChildTableFields(tempXML, childTable);

                                                List<CustomizeColumnsObject> lstCols = new List<CustomizeColumnsObject>();
                                                cols.ForEach(col => lstCols.Add(new CustomizeColumnsObject(CRecordType.CustomTable, col)));

                                                DataSet ds2 = this.lookupEngine.LookupLinkedRecords(childTable, lstCols, children[childTable], tid);

                                                mergeHelper.MergeChildTableToParentXML(tempXML, childTable, ds2);
                                            }
                                        }
                                    }


                                    // A separate helper builds the row's merge table from the
                                    // current user's contact, the linked contact and opportunity,
                                    // and the entity. The shared mergeHelper only holds the
                                    // combined document.
                                    MailMergeHelper rowHelper = new MailMergeHelper();

                                    DataTable dt = rowHelper.CreateMergeTable(this.ActApplication.ActFramework.CurrentUser.Contact, contact, opportunity, ent, null);

                                    string FilePath = rowHelper.GetWordMerge(tempXML, dt);

                                    // The merged file is attached to the history, using the file's
                                    // own name as the display name.
                                    Attachment attach = this.ActApplication.ActFramework.SupplementalFileManager.CreateFileAttachment(AttachmentMate.History, FilePath, Path.GetFileName(FilePath), false);


                                    HistoryType historyType = new HistoryType(SystemHistoryType.MailMerge);

                                    // certList is set only when a contact exists, so without one
                                    // the history is created with a null contact list.
                                    if (contact != null) certList = this.ActApplication.ActFramework.Contacts.GetContactAsContactList(contact);
                                    if (opportunity != null) this.ActApplication.ActFramework.Opportunities.GetOpportunityAsOpportunityList(opportunity);


                                    // The history starts and ends now, its subject is the
                                    // template's name without extension, and the current user is
                                    // set in both user fields.
                                    this.ActApplication.ActFramework.Histories.CreateHistory(certList, null, null, null, Guid.Empty, historyType, false, DateTime.Now, DateTime.Now, Path.GetFileNameWithoutExtension(tempDOCX), "", attach, this.ActApplication.ActFramework.CurrentUser.ID, this.ActApplication.ActFramework.CurrentUser.ID).Update();

                                    mergeHelper.MergeToWord(FilePath, ctr);

                                    // Per-row objects are disposed after their use; when an
                                    // exception occurs earlier in the row, these lines are
                                    // skipped.
                                    if (dt != null) dt.Dispose();
                                    if (ent != null) ent.Dispose();
                                    if (opportunity != null) opportunity.Dispose();
                                    if (contact != null) contact.Dispose();
                                    if (attach != null) attach.Dispose();
                                }
                                catch (Exception write)
                                {
                                    // The wait form stays open while this error box is shown. Yes
                                    // stops merging the remaining rows, and No goes on with the
                                    // next one.
                                    if (MessageBox.Show(Strings.ResourceManager.GetString(ErrorStrings.MAILMERGE_ERROR) + Environment.NewLine + ActHelper.GetErrorMessage(write), Strings.ResourceManager.GetString("TITLE_ACT4"), MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                                    {
                                        break;
                                    }

                                }
                            }


                            // Export runs even after an early stop, so the output holds every row
                            // merged before the stop.
                            mergeHelper.Export(output.FileName);

                            Process.Start(output.FileName);
                        }
                        catch
                        {

                        }
                        finally
                        {
                            // The whole temp tree, including every per-row copy, is removed
                            // recursively whether or not the merge succeeded, and delete errors
                            // are ignored.
                            try
                            {
                                if (!string.IsNullOrEmpty(tempout))
                                {
                                    Directory.Delete(tempout, true);
                                }
                            }
                            catch
                            {

                            }
                            try
                            {
                                splashManager.CloseWaitForm();
                            }
                            catch { }
                            if (mergeHelper != null)
                            {
                                mergeHelper.Dispose();
                            }
                        }
                    }
                }
            }
        }

        private void gridControl1_MouseDown(object sender, MouseEventArgs e)
        {
            
        }
        /// <summary>
        /// Returns the handle of the row under a point given in the view's client coordinates, as
        /// reported by the grid's hit test.
        /// </summary>
        int GetRowAt(GridView view, int x, int y)
        {
            GridHitInfo hi = view.CalcHitInfo(new Point(x, y));
            return hi.RowHandle;
        }
        void gridControl1_MouseMove(object sender, MouseEventArgs e)
        {

        }

        private void gridView1_MouseDown(object sender, MouseEventArgs e)
        {
            // Stores the row under the pointer at mouse-down as the fixed end of a range
            // selection.
            mouseDownRow = this.GetRowAt(sender as GridView, e.X, e.Y);
        }

        private void gridView1_MouseMove(object sender, MouseEventArgs e)
        {
            int hr;
            hr = this.GetRowAt(sender as GridView, e.X, e.Y);
            // mouseDownColumn holds the row handle last passed to SelectRows, so the selection is
            // only redone when the pointer reaches a different row.
            if (mouseDownColumn != hr)
            {
                // Update the variable that stores the last selected row handle. 
                mouseDownColumn = hr;
                // Selects the range between the row pressed at mouse-down and the row now under
                // the pointer.
                this.SelectRows(sender as GridView, mouseDownRow, mouseDownColumn);
            }
        }
    }
}
