/*
 * Runs a multi-step wizard page that uploads a CSV, XLS or XLSX sheet and lets an administrator
 * map its columns onto the writable fields of a chosen custom table. It also maps columns onto
 * Contact, Company, Group and Opportunity fields, which are used to link new records, and then
 * imports the data rows. Nearly all wizard state lives in Session under "ImportData." keys, so it
 * survives postbacks and callbacks: the loaded range, the header lists and the five mapping lists.
 * Each request rebinds the grids through BindMappingGrids, btnUpload_Click loads the file, and the
 * grid row events edit the mapping lists. ASPxCallback1_Callback starts UpdateData asynchronously,
 * which writes its progress into Session for timerCallback_Callback to return as a '#'-separated
 * string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Collections.Specialized;
using System.IO;

using Act.Framework;
using Act.Framework.MutableEntities;
using Act.Framework.Users;
using Act.Framework.CustomEntities;
using Act.Framework.ComponentModel;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.Groups;
using Act.Framework.Opportunities;
using Act.Framework.Lookups;
using Act.Framework.Database;
using Act.Shared.Collections;

using ValroTix.Web.Interop;
using ValroTix.Core;
using ValroTix.Web.Shared;
using ValroTix.Lang;
using ValroTix.Logger;
using DevExpress.Spreadsheet;

using AppStrings = ValroTix.Lang.Strings;
using FieldDataType = Act.Framework.Database.FieldDataType;

namespace ValroTix.Web.Controls
{
    /// <summary>
    /// Page behind the import wizard; most of its state is the Session-backed properties below,
    /// while oTblMgr, moActFwk and oSelectedCustomTable are plain fields refilled by
    /// BindMappingGrids on each request.
    /// </summary>
    public class ImportData : Act.Web.Framework.Page
    {
        /// <summary>
        /// Workbook loaded by LoadExcelFile, kept in Session alongside the range read from it.
        /// </summary>
        private Workbook oWorkbook { get { return (Workbook)Session["ImportData.oWorkbook"]; } set { Session["ImportData.oWorkbook"] = value; } }
        /// <summary>
        /// PreInit runs before the controls are built, so the DevExpress theme taken from the Act
        /// session entry keyed by resource string 0 applies to all of them; the ?. leaves the theme
        /// null when that entry is missing.
        /// </summary>
        protected void Page_PreInit(object sender, EventArgs e)
        {
            DevExpress.Web.ASPxWebControl.GlobalTheme = ACTSessionManager.ACTSession[GetResourceString(0)]?.ToString();
        }
        
        /// <summary>
        /// BindMappingGrids runs on every request, postbacks and callbacks included, so the grids
        /// have data sources before their events fire; only the first plain GET then resets the
        /// wizard state, fills the combo boxes and field lists, and shows the upload page alone.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            BindMappingGrids();

            if (!IsPostBack && !IsCallback)
            {
                LoadLanguageStrings();

                // Clearing the range and row count here drops a sheet left in Session by an
                // earlier run of the wizard in the same session.
                oSpreadSheetRange = null;
                mintColumnCount = 0;

                UpdatePanel1.Visible = false;
                pgUpload.Visible = true;

                // With mblnMapLoaded false, BindMappingGrids may preset the custom table mapping
                // once; mblnHasLooped false is what timerCallback_Callback reports until an import
                // starts.
                mblnMapLoaded = false;
                mblnHasLooped = false;

                // UpdateData turns cbDuplicateAction's selected index into a DuplicateAction by
                // the order of the items this call adds.
                LoadDupeSettingsDataSource();

                // Fresh lists for the four link grids; lstLine5 is built later by LoadExcelFile
                // from the sheet headers instead.
                lstLine1 = new List<LinkMap>();
                lstLine2 = new List<LinkMap>();
                lstLine3 = new List<LinkMap>();
                lstLine4 = new List<LinkMap>();
                lstLine5 = new List<LinkMap>();
                lstConFields = new List<string>();
                lstCompFields = new List<string>();
                lstGrpFields = new List<string>();
                lstOppFields = new List<string>();
                // Must follow the creation of the four field lists just above, because LoadFields
                // appends to them rather than assigning new lists.
                LoadFields();
            }

			//refresh the progressbar on every postback
			ASPxProgressBar1.Maximum = Convert.ToDecimal(mintColumnCount);
		}
        /// <summary>
        /// Sorts the TableManager's own Contact, Company, Group and Opportunity field lists in
        /// place by display name, then copies the names into the Session lists that fill the
        /// ActField combo boxes of the link grids. Because the sort is in place, GetLinkMaps later
        /// searches these same sorted lists. CompareTo is culture-sensitive, so 'city' sorts before
        /// 'Country', where an ordinal sort would put 'Country' first.
        /// </summary>
        private void LoadFields()
        {
            // sort the Act fields of each entity by display name
            oTblMgr.ContactFields.Sort(delegate(MutableEntityFieldDescriptor d1, MutableEntityFieldDescriptor d2) 
            { 
                return d1.DisplayName.CompareTo(d2.DisplayName); 
            });

            oTblMgr.CompanyFields.Sort(delegate(MutableEntityFieldDescriptor d1, MutableEntityFieldDescriptor d2)
            {
                return d1.DisplayName.CompareTo(d2.DisplayName);
            });

            oTblMgr.GroupFields.Sort(delegate(MutableEntityFieldDescriptor d1, MutableEntityFieldDescriptor d2)
            {
                return d1.DisplayName.CompareTo(d2.DisplayName);
            });

            oTblMgr.OpportunityFields.Sort(delegate(MutableEntityFieldDescriptor d1, MutableEntityFieldDescriptor d2)
            {
                return d1.DisplayName.CompareTo(d2.DisplayName);
            });

            // Only display names are kept here; GetLinkMaps matches them back to descriptors
            // case-insensitively when the import starts.
            lstConFields.AddRange(oTblMgr.ContactFields.Select(x => (string)x.DisplayName).ToList());
            lstCompFields.AddRange(oTblMgr.CompanyFields.Select(x => (string)x.DisplayName).ToList());
            lstGrpFields.AddRange(oTblMgr.GroupFields.Select(x => (string)x.DisplayName).ToList());
            lstOppFields.AddRange(oTblMgr.OpportunityFields.Select(x => (string)x.DisplayName).ToList());
        }
        /// <summary>
        /// The current culture is set first so that every AppStrings lookup after it returns text
        /// in the selected language.
        /// </summary>
        private void LoadLanguageStrings()
        {
            LanguageSelector.GetInstance().SetCurrentCulture();
            this.ASPxRoundPanel2.HeaderText = AppStrings.ImportDataForm_LoadLanguageStrings_Select_source_file;
            this.spnSelectFile.InnerText = AppStrings.ImportData_LoadStrings_Please_select_the_spreadsheet_file_which_will_be_imported_in_the_database_;
            this.spnFile.InnerText = AppStrings.ImportData_LoadStrings_Spreadsheet_File_;
            this.btnUpload.Text = AppStrings.ImportSchema_LoadStrings_Upload;
            this.ASPxRoundPanel3.HeaderText = AppStrings.ImportDataForm_LoadLanguageStrings_Destination_Entity;
            this.spnSelectTable.InnerText = AppStrings.ImportData_LoadStrings_Select_the_table_where_the_data_will_be_imported_to_;
            this.ASPxButton2.Text = AppStrings.ManageParentTables_LoadStrings_Next;
            this.ASPxRoundPanel4.HeaderText = AppStrings.ImportDataForm_LoadLanguageStrings_Map_Entity_Fields;
            this.spnSelectLinkFields.InnerText = AppStrings.ImportData_LoadStrings_Please_select_the_fields_which_will_be_used_to_link_the_newly_created_records_to_Contacts__Groups__Companies__or_Opportunities__If_no_matches_are_found__the_records_will_be_linked_to_your_own_Contact_record_;
            // Captions are set by column position, so reordering the grid columns in the markup
            // changes which caption each column receives.
            this.gridContact.Columns[0].Caption = AppStrings.CAPTION_ImportField  ;
            this.gridCompany.Columns[0].Caption = AppStrings.CAPTION_ImportField ;
            this.gridGroup.Columns[0].Caption = AppStrings.CAPTION_ImportField;
            this.gridOpp.Columns[0].Caption = AppStrings.CAPTION_ImportField;
            this.gridCompany.Columns[1].Caption = AppStrings.MigrateForm_LoadStrings_Act__Field ;
            this.gridContact.Columns[1].Caption = AppStrings.MigrateForm_LoadStrings_Act__Field ;
            this.gridGroup.Columns[1].Caption = AppStrings.MigrateForm_LoadStrings_Act__Field ;
            this.gridOpp.Columns[1].Caption = AppStrings.MigrateForm_LoadStrings_Act__Field ;
            this.ASPxButton3.Text = AppStrings.ManageParentTables_LoadStrings_Back;
            this.ASPxButton4.Text = AppStrings.ManageParentTables_LoadStrings_Next;
            this.ASPxRoundPanel5.HeaderText = AppStrings.ImportData_LoadStrings_Map_custom_table_fields;
            this.ASPxButton5.Text = AppStrings.ManageParentTables_LoadStrings_Back;
            this.ASPxButton1.Text = AppStrings.ManageParentTables_LoadStrings_Next;
            this.ASPxRoundPanel6.HeaderText =  AppStrings.ImportData_LoadStrings_Map_custom_table_fields ;
            this.spnDupeCheck.InnerText = AppStrings.ImportData_LoadStrings_When_a_duplicate_is_found__perform_the_following_action_;
            this.ASPxButton6.Text = AppStrings.ManageParentTables_LoadStrings_Back;
            this.ASPxButton7.Text = AppStrings.ManageParentTables_LoadStrings_Next;
            this.ASPxRoundPanel1.HeaderText = AppStrings.ImportDataForm_LoadLanguageStrings_Confirmation;
            this.spnConfirm.InnerText = AppStrings.ImportData_LoadStrings_All_necessary_information_about_the_import_has_been_collected__Please_press_the__Next__button_to_begin_the_import_process_;
            this.btnBack2.Text = AppStrings.ManageParentTables_LoadStrings_Back;
            this.btnNextPersonalConfirm.Text = AppStrings.ManageParentTables_LoadStrings_Next;
            this.pnlProgress.HeaderText =  AppStrings.ManageTableForm_LoadStrings_Processing_Table_Changes;
            this.spnProgress.InnerText = AppStrings.ImportDataForm_LoadLanguageStrings_Importing_data___ ;
            this.btnBackProgress.Text = AppStrings.ManageParentTables_LoadStrings_Back;
            this.btnNextProgress.Text = AppStrings.ManageParentTables_LoadStrings_Next;
            this.pnlFinish.HeaderText = AppStrings.ImportData_LoadStrings_Data_import_completed;
            this.spnFinish1.InnerText = AppStrings.ImportData_LoadStrings_The_data_has_been_successfully_imported_;
            this.spnFinish2.InnerText = AppStrings.ImportData_LoadStrings_To_close_this_wizard__click_Finish_ ;
            this.btnFinish.Text = AppStrings.ManageParentTables_LoadStrings_Finish;
        }
        /// <summary>
        /// Reloads the TableManager and Act framework from Session, and throws with a
        /// resource-string message unless the user is logged on and is an administrator. It then
        /// rebuilds the list of writable fields for the custom table named in cbTableName and
        /// rebinds all five grids to the Session mapping lists. Page_Load calls it before anything
        /// else on every request.
        /// </summary>
        private void BindMappingGrids()
        {
            oTblMgr = (TableManager)Session[GetResourceString(66)];
            moActFwk = oTblMgr.ActFwk;

            if (moActFwk == null || !moActFwk.IsLoggedOn)
                throw new Exception(GetResourceString(96));

            if (!WebHelper.IsAdmin(moActFwk, ACTSessionManager.Framework.LicenseManager))
                throw new Exception(GetResourceString(2072));

            // load the writable fields of the selected custom table
            lstActFields = new List<string>();
            // Names are compared case-insensitively; when none matches, oSelectedCustomTable is
            // null and only the blank entry is offered.
            oSelectedCustomTable = oTblMgr.CustomTables.FirstOrDefault(x => x.Table.Name.ToLower() == cbTableName.Text.ToLower());
            // The leading empty entry gives the ActField combo box of gridTableMap a blank choice.
            lstActFields.Add("");

            if (oSelectedCustomTable != null)
            {
                foreach (MutableEntityFieldDescriptor oField in oSelectedCustomTable.CustomFields)
                {
                    // Read-only fields are left out because UpdateData writes every mapped field
                    // through SetValue.
                    if (!oField.IsReadOnly)
                        lstActFields.Add(oField.DisplayName);
                }
            }

            // preselect the custom table fields whose names match a spreadsheet column
            if (!mblnMapLoaded && lstActFields.Count > 1 && lstLine5 != null && lstLine5.Count > 0)
            {
                // Contains on objects uses string.Equals, an exact case-sensitive match: a column
                // 'Name' is preset only for a field shown as 'Name', not 'name'. mblnMapLoaded
                // then stays true, so later requests keep the user's own choices; until a table
                // with fields is chosen, no preset happens.
                foreach (LinkMap oRow in lstLine5)
                {
                    if (((IEnumerable<object>)lstActFields).Contains(oRow.ImportField))
                        oRow.ActField = oRow.ImportField;
                }
                mblnMapLoaded = true;
            }

            // ImportField is each row's key, so edits and deletes arrive carrying the spreadsheet
            // column name that the row events use to find the LinkMap.
            gridContact.KeyFieldName = "ImportField";
            gridContact.DataSource = lstLine1;
            gridContact.DataBind();

            gridCompany.KeyFieldName = "ImportField";
            gridCompany.DataSource = lstLine2;
            gridCompany.DataBind();

            gridGroup.KeyFieldName = "ImportField";
            gridGroup.DataSource = lstLine3;
            gridGroup.DataBind();

            gridOpp.KeyFieldName = "ImportField";
            gridOpp.DataSource = lstLine4;
            gridOpp.DataBind();

            gridTableMap.KeyFieldName = "ImportField";
            gridTableMap.DataSource = lstLine5;
            gridTableMap.DataBind();
        }
        /// <summary>
        /// Shared update handler for all five grids. It picks the Session list by grid ID and finds
        /// the row by its old ImportField value, then copies the new values into that LinkMap.
        /// NewValues is read by position: 0 is ImportField, 1 is ActField and, for gridTableMap
        /// only, 2 is DupeCheck.
        /// </summary>
        protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
        {
            DevExpress.Web.ASPxGridView gridView = sender as DevExpress.Web.ASPxGridView;
            LinkMap row;

            if ((string)gridView.ID == "gridContact")
            {
                // The lookup uses the old key, because the edit may have changed ImportField
                // itself.
                row = lstLine1.FirstOrDefault(x => x.ImportField == (string)e.OldValues[0]);
            }
            else if ((string)gridView.ID == "gridCompany")
            {
                row = lstLine2.FirstOrDefault(x => x.ImportField == (string)e.OldValues[0]);
            }
            else if ((string)gridView.ID == "gridGroup")
            {
                row = lstLine3.FirstOrDefault(x => x.ImportField == (string)e.OldValues[0]);
            }
            else if ((string)gridView.ID == "gridOpp")
            {
                row = lstLine4.FirstOrDefault(x => x.ImportField == (string)e.OldValues[0]);
            }
            else if ((string)gridView.ID == "gridTableMap")
            {
                row = lstLine5.FirstOrDefault(x => x.ImportField == (string)e.OldValues[0]);
            }
            else
                row = null;

            row.ActField = e.NewValues[1];
            row.ImportField = e.NewValues[0];
            if ((string)gridView.ID == "gridTableMap")
            {
                row.DupeCheck = (bool)e.NewValues[2];
            }
            // CancelEdit closes the edit form and e.Cancel stops the grid from writing to its data
            // source itself, since the changed LinkMap already sits in the Session list.
            gridView.CancelEdit();
            e.Cancel = true;
            // Only gridTableMap is rebound here; the other grids get a fresh binding from
            // BindMappingGrids on the next request.
            gridTableMap.DataBind();
        }

        /// <summary>
        /// Appends a new mapping row to the Session list of the link grid that raised the event,
        /// then cancels the grid's own insert because the row already lives in the list.
        /// gridTableMap has no branch, so an insert there only closes the edit form.
        /// </summary>
        protected void ASPxGridView1_RowInsering(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
        {
            DevExpress.Web.ASPxGridView gridView = sender as DevExpress.Web.ASPxGridView;
            object oImportField = e.NewValues[0];
            object oActField = e.NewValues[1];

            if ((string)gridView.ID == "gridContact")
            {
                // LastOrDefault returns the LinkMap just added, so both values land on the new
                // row.
                lstLine1.Add(new LinkMap());
                lstLine1.LastOrDefault().ImportField = oImportField;
                lstLine1.LastOrDefault().ActField = oActField;
            }

            else if ((string)gridView.ID == "gridCompany")
            {
                lstLine2.Add(new LinkMap());
                lstLine2.LastOrDefault().ImportField = oImportField;
                lstLine2.LastOrDefault().ActField = oActField;
            }
            else if ((string)gridView.ID == "gridGroup")
            {
                lstLine3.Add(new LinkMap());
                lstLine3.LastOrDefault().ImportField = oImportField;
                lstLine3.LastOrDefault().ActField = oActField;
            }
            else if ((string)gridView.ID == "gridOpp")
            {
                lstLine4.Add(new LinkMap());
                lstLine4.LastOrDefault().ImportField = oImportField;
                lstLine4.LastOrDefault().ActField = oActField;
            }
            gridView.CancelEdit();
            e.Cancel = true;
        }
        /// <summary>
        /// Removes from the grid's Session list each LinkMap whose ImportField matches the first
        /// value of the deleted row, then cancels the grid's own delete. gridTableMap has no
        /// branch, so its rows are not removed here.
        /// </summary>
        protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
        {
            DevExpress.Web.ASPxGridView gridView = sender as DevExpress.Web.ASPxGridView;

            if ((string)gridView.ID == "gridContact")
            {
                OrderedDictionary oDict;
                oDict = (OrderedDictionary)e.Values;
                lstLine1.RemoveAll(x => x.ImportField == oDict[0]);
                gridView.CancelEdit();
                e.Cancel = true;
            }
            else if ((string)gridView.ID == "gridCompany")
            {
                OrderedDictionary oDict;
                oDict = (OrderedDictionary)e.Values;
                lstLine2.RemoveAll(x => x.ImportField == oDict[0]);
                gridView.CancelEdit();
                e.Cancel = true;
            }
            else if ((string)gridView.ID == "gridGroup")
            {
                OrderedDictionary oDict;
                oDict = (OrderedDictionary)e.Values;
                lstLine3.RemoveAll(x => x.ImportField == oDict[0]);
                gridView.CancelEdit();
                e.Cancel = true;
            }
            else if ((string)gridView.ID == "gridOpp")
            {
                OrderedDictionary oDict;
                oDict = (OrderedDictionary)e.Values;
                lstLine4.RemoveAll(x => x.ImportField == oDict[0]);
                gridView.CancelEdit();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Fills the combo box editors when a row is edited. ImportField columns get the sorted
        /// spreadsheet headers from lstFields, and ActField columns get the field names of the
        /// entity that grid links to. gridTableMap fills only its ActField editor, with the
        /// writable custom table fields, because LoadExcelFile makes its ImportField column
        /// read-only.
        /// </summary>
        protected void grid_CellEditorInitialize(object sender, DevExpress.Web.ASPxGridViewEditorEventArgs e)
        {
            e.Editor.Enabled = true;
            e.Editor.ReadOnly = false;
            // The owning grid's ID picks the branch; it is read through the editor's
            // ParentSkinOwner cast to Control.
            string strGridID = (e.Editor.ParentSkinOwner as System.Web.UI.Control).ID;

            if (strGridID == "gridContact")
            {
                    if (e.Column.FieldName == "ImportField")
                    {
                        DevExpress.Web.ASPxComboBox comboBox = (e as DevExpress.Web.ASPxGridViewEditorEventArgs).Editor
                            as DevExpress.Web.ASPxComboBox;
                        // ValueType string makes the chosen item reach the row events as a string
                        // value.
                        comboBox.ValueType = typeof(string);
                        comboBox.Items.Clear();
                        // Items are cleared first because the same editor may be initialized again
                        // for another row.
                        comboBox.Items.AddRange(lstFields.ToArray());
                        return;
                    }
                    else if (e.Column.FieldName == "ActField")
                    {
                        DevExpress.Web.ASPxComboBox comboBox = (e as DevExpress.Web.ASPxGridViewEditorEventArgs).Editor
                        as DevExpress.Web.ASPxComboBox;
                        comboBox.ValueType = typeof(string);
                        comboBox.Items.Clear();
                        // Contact fields here come from lstConFields, already sorted by
                        // LoadFields.
                        comboBox.Items.AddRange(lstConFields.ToArray());
                        return;
                    }
         
            }
            else if (strGridID == "gridCompany")
            {
                    if (e.Column.FieldName == "ActField")
                    {
                        DevExpress.Web.ASPxComboBox comboBox = (e as DevExpress.Web.ASPxGridViewEditorEventArgs).Editor
                            as DevExpress.Web.ASPxComboBox;
                        comboBox.ValueType = typeof(string);
                        comboBox.Items.Clear();
                        comboBox.Items.AddRange(lstCompFields.ToArray());
                        return;
                    }
                    else if (e.Column.FieldName == "ImportField")
                    {
                        DevExpress.Web.ASPxComboBox comboBox = (e as DevExpress.Web.ASPxGridViewEditorEventArgs).Editor
                        as DevExpress.Web.ASPxComboBox;
                        comboBox.ValueType = typeof(string);
                        comboBox.Items.Clear();
                        comboBox.Items.AddRange(lstFields.ToArray());
                        return;
                    }

            }
            else if (strGridID == "gridGroup")
            {
                    if (e.Column.FieldName == "ActField")
                    {
                        DevExpress.Web.ASPxComboBox comboBox = (e as DevExpress.Web.ASPxGridViewEditorEventArgs).Editor
                            as DevExpress.Web.ASPxComboBox;
                        comboBox.ValueType = typeof(string);
                        comboBox.Items.Clear();
                        comboBox.Items.AddRange(lstGrpFields.ToArray());
                        return;
                    }
                    else if (e.Column.FieldName == "ImportField")
                    {
                        DevExpress.Web.ASPxComboBox comboBox = (e as DevExpress.Web.ASPxGridViewEditorEventArgs).Editor
                        as DevExpress.Web.ASPxComboBox;
                        comboBox.ValueType = typeof(string);
                        comboBox.Items.Clear();
                        comboBox.Items.AddRange(lstFields.ToArray());
                        return;
                    }

            }
            else if (strGridID == "gridOpp")
            {
                    if (e.Column.FieldName == "ActField")
                    {
                        DevExpress.Web.ASPxComboBox comboBox = (e as DevExpress.Web.ASPxGridViewEditorEventArgs).Editor
                            as DevExpress.Web.ASPxComboBox;
                        comboBox.ValueType = typeof(string);
                        comboBox.Items.Clear();
                        comboBox.Items.AddRange(lstOppFields.ToArray());
                        return;
                    }
                    else if (e.Column.FieldName == "ImportField")
                    {
                        DevExpress.Web.ASPxComboBox comboBox = (e as DevExpress.Web.ASPxGridViewEditorEventArgs).Editor
                        as DevExpress.Web.ASPxComboBox;
                        comboBox.ValueType = typeof(string);
                        comboBox.Items.Clear();
                        comboBox.Items.AddRange(lstFields.ToArray());
                        return;
                    }

            }

            else if (strGridID == "gridTableMap")
            {
                    if (e.Column.FieldName == "ActField")
                    {
                        DevExpress.Web.ASPxComboBox comboBox = (e as DevExpress.Web.ASPxGridViewEditorEventArgs).Editor
                            as DevExpress.Web.ASPxComboBox;
                        comboBox.ValueType = typeof(string);
                        comboBox.Items.Clear();
                        comboBox.Items.AddRange(lstActFields.ToArray());
                        return;
                    }
            }
        }
        /// <summary>
        /// Checks the extension of the posted file, saves it to the temp folder and loads it with
        /// LoadExcelFile. On success it hides the upload page and shows the wizard panel. Any
        /// exception shows its message in lblUploadError and leaves the upload page visible,
        /// including the two validation messages here and the empty-sheet messages from
        /// LoadExcelFile.
        /// </summary>
        protected void btnUpload_Click(object sender, EventArgs e)
        {
         
            try
            {
                // The name is lowercased so 'Data.XLSX' is accepted: it becomes 'data.xlsx' and
                // takes the '.xlsx' branch.
                string filename = FileUpload1.PostedFile.FileName.ToLower();
                string extension = "";
                string filepath = null;

                // An empty name means no file was chosen in the upload control.
                if (filename == "")
                    throw new Exception(AppStrings.ImportData_btnUpload_Click_Please_select_a_valid_spreadsheet_file_);

                if (filename.EndsWith(".csv"))
                    extension = ".csv";
                else if (filename.EndsWith(".xls"))
                    extension = ".xls";
                else if (filename.EndsWith(".xlsx"))
                    extension = ".xlsx";

                // Any other extension, such as '.txt', leaves extension blank and stops here.
                if (extension == "")
                    throw new Exception(AppStrings.ImportData_btnUpload_Click_Only_CSV__XLS__and_XLSX_files_are_allowed_);

                // The temp name joins the database, the user ID and the extension, so each user
                // and database has one file and a new upload replaces the previous one; the old
                // file is deleted before SaveAs.
                filepath = Path.Combine(Path.GetTempPath(), moActFwk.CurrentDatabase + moActFwk.CurrentUser.ID.ToString() + extension);
                if (File.Exists(filepath))
                    File.Delete(filepath);
                FileUpload1.SaveAs(filepath); //save the file in the temp folder
                // LoadExcelFile reads the extension back from this path to choose the document
                // format.
                LoadExcelFile(filepath);

                UpdatePanel1.Visible = true;
                pgUpload.Visible = false;
            }
            catch (Exception msg)
            {
                //display an error message
                lblUploadError.Text = msg.Message;
            }
        }

        /// <summary>
        /// Fills cbTableName with the custom table names in culture-sensitive name order, which
        /// also sorts the TableManager's own list in place. It then adds the three duplicate
        /// actions, selecting the first.
        /// </summary>
        private void LoadDupeSettingsDataSource()
        {
            List<CustomTable> oTableList;

            oTableList = oTblMgr.CustomTables;

            oTableList.Sort(delegate(CustomTable t1, CustomTable t2) { return t1.Table.Name.CompareTo(t2.Table.Name); });

            foreach (CustomTable oRow in oTableList)
            {
                cbTableName.Items.Add(oRow.Table.Name);
            }

            // Item order matters: UpdateData maps index 0 to Overwrite, 1 to OverwriteIfBlank and
            // 2 to Skip.
            cbDuplicateAction.Items.Add(AppStrings.ImportDataForm_ImportDataForm_Load_Overwrite);
            cbDuplicateAction.Items.Add(AppStrings.ImportDataForm_ImportDataForm_Load_Overwrite_if_field_is_blank);
            cbDuplicateAction.Items.Add(AppStrings.ImportDataForm_ImportDataForm_Load_Do_not_overwrite);
            cbDuplicateAction.SelectedIndex = 0;
        }
        /// <summary>
        /// Sheet row index being imported, written by UpdateData and reported by
        /// timerCallback_Callback; 0 when not yet set.
        /// </summary>
        private int iCurrentRecord { get { return (int?)Session["ImportData.iCurrentRecord"] ?? 0; } set { Session["ImportData.iCurrentRecord"] = value; } }
        /// <summary>
        /// Set by BindMappingGrids on each request and read by UpdateData from the page instance
        /// that started it.
        /// </summary>
        private CustomTable oSelectedCustomTable;
        private ValroTix.Export.DatabaseSchemaObject oLinkTableStructure { get { return (ValroTix.Export.DatabaseSchemaObject)Session["ImportData.oLinkTableStructure"]; } set { Session["ImportData.oLinkTableStructure"] = value; } }
        /// <summary>
        /// Starts the import unless the parameter equals resource string 2432. mblnHasLooped is set
        /// true before UpdateData is queued with BeginInvoke, so a progress request made right
        /// after already sees the import as running. The callback returns at once with an empty
        /// result while UpdateData runs on a thread-pool thread.
        /// </summary>
        protected void ASPxCallback1_Callback(object source, DevExpress.Web.CallbackEventArgs e)
        {
            if ((string)e.Parameter != GetResourceString(2432))
            {
                mblnHasLooped = true;

                Action importAction = new Action(UpdateData);
                importAction.BeginInvoke(null, null);

                e.Result = "";
            }
        }

        /// <summary>
        /// Builds, for one record type, a map from spreadsheet column name to the Act field
        /// descriptor chosen in that type's link grid. Rows with a blank import column or Act field
        /// are skipped, and a name with no matching descriptor maps to null. For example, rows
        /// ('Email', 'E-mail') and ('Phone', '') give one entry, 'Email' to the field shown as
        /// 'E-mail' in any case. A column listed twice in one grid makes Add throw.
        /// </summary>
        private Dictionary<string, MutableEntityFieldDescriptor> GetLinkMaps(CustomSubEntityManager<CustomSubEntity> oEntMgr, CRecordType oRectype)
        {
            Dictionary<string, MutableEntityFieldDescriptor> oMap = new Dictionary<string, MutableEntityFieldDescriptor>();
            int iCounter;
            List<MutableEntityFieldDescriptor> lstMutableFields = null;
            List<LinkMap> lstLinkMaps = null;
            
            // lstLine1 to lstLine4 pair with the Contact, Company, Group and Opportunity field
            // lists in this order.
            if(oRectype == CRecordType.Contact)
            {
                lstMutableFields = oTblMgr.ContactFields;
                lstLinkMaps = lstLine1;
            }
            else if (oRectype == CRecordType.Company)
            {
                lstMutableFields = oTblMgr.CompanyFields;
                lstLinkMaps = lstLine2;
            }
            else if (oRectype == CRecordType.Group)
            {
                lstMutableFields = oTblMgr.GroupFields;
                lstLinkMaps = lstLine3;
            }
            else if (oRectype == CRecordType.Opportunity)
            {
                lstMutableFields = oTblMgr.OpportunityFields;
                lstLinkMaps = lstLine4;
            }
            

            for (iCounter = 0; iCounter < lstLinkMaps.Count; iCounter++)
            {
                string sImportField = lstLinkMaps[iCounter].ImportField.ToString();
                string sActField = lstLinkMaps[iCounter].ActField.ToString();
                if (!string.IsNullOrEmpty(sImportField) && !string.IsNullOrEmpty(sActField))
                {
                    // Names are compared case-insensitively, so 'e-mail' in the grid still finds a
                    // field shown as 'E-mail'.
                    oMap.Add(sImportField, lstMutableFields.Where(x => x.DisplayName.ToLower() == sActField.ToLower()).FirstOrDefault());
                }
            }

            return oMap;
        }
        /// <summary>
        /// Imports the sheet rows into the selected custom table. It first turns the mappings into
        /// descriptor dictionaries, then handles each data row in turn. For each row it looks for
        /// duplicates by the DupeCheck columns, creates and links a new record when there is no
        /// match, and writes the mapped fields according to the chosen duplicate action. Progress
        /// and errors go to Session for timerCallback_Callback.
        /// </summary>
        private void UpdateData()
        {
            try
            {
                TableManager oTblMgr;
                oTblMgr = (TableManager)Session[GetResourceString(66)];
                moActFwk = oTblMgr.ActFwk;

                // Overwrite is kept when the combo has no matching index.
                DuplicateAction udtDupAction = DuplicateAction.Overwrite;

                if(cbDuplicateAction.SelectedIndex == 0)
                    udtDupAction = DuplicateAction.Overwrite;
                else if(cbDuplicateAction.SelectedIndex == 1)
                    udtDupAction = DuplicateAction.OverwriteIfBlank;
                else if(cbDuplicateAction.SelectedIndex == 2)
                    udtDupAction = DuplicateAction.Skip;
                //create variable containing entity manager
                CustomSubEntityManager<Act.Framework.CustomEntities.CustomSubEntity> oCstSubEntMgr = moActFwk.CustomEntities.GetSubEntityManager<Act.Framework.CustomEntities.CustomSubEntity>(oSelectedCustomTable.Table);

                // dictionaries which hold the imported fields and the Act fields
                Dictionary<int, MutableEntityFieldDescriptor> oFieldDict = new Dictionary<int, MutableEntityFieldDescriptor>(); // fields that get a duplicate check
                Dictionary<int, MutableEntityFieldDescriptor> oImportLinkMapDict = new Dictionary<int, MutableEntityFieldDescriptor>(); // fields that get imported no matter what

                Dictionary<string, MutableEntityFieldDescriptor> oConMap = new Dictionary<string,MutableEntityFieldDescriptor>();
                Dictionary<string, MutableEntityFieldDescriptor> oCompanyMap = new Dictionary<string,MutableEntityFieldDescriptor>();
                Dictionary<string, MutableEntityFieldDescriptor> oGrpMap = new Dictionary<string, MutableEntityFieldDescriptor>();
                Dictionary<string, MutableEntityFieldDescriptor> oOppMap = new Dictionary<string,MutableEntityFieldDescriptor>();

                // Each map links column names to Act fields of one link grid; FindLinkRecord turns
                // it into lookup criteria per row.
                oConMap = GetLinkMaps(oCstSubEntMgr, CRecordType.Contact);
                oCompanyMap = GetLinkMaps(oCstSubEntMgr, CRecordType.Company);
                oGrpMap = GetLinkMaps(oCstSubEntMgr, CRecordType.Group);
                oOppMap = GetLinkMaps(oCstSubEntMgr, CRecordType.Opportunity);

                // The key iCounter is the row's position in lstLine5, which LoadExcelFile built in
                // sheet column order, so it also indexes the cell values returned by GetRowDataAt.
                for (int iCounter = 0; iCounter < lstLine5.Count; iCounter++)
                {
                    // determine whether a field should be a duplicate field at this point instead of doing it for every row
                    LinkMap oRowToInsert = lstLine5[iCounter];
                    bool blnDupeCheck = oRowToInsert.DupeCheck;

                    //attach importfield to actfield
                    MutableEntityFieldDescriptor oActField = oCstSubEntMgr.GetMutableEntityFieldDescriptors().Where(x => x.DisplayName.ToLower() == oRowToInsert.ActField.ToString().ToLower()).FirstOrDefault();
                    // Every mapped column goes into oImportLinkMapDict and those flagged DupeCheck
                    // also into oFieldDict; a column whose ActField matches no descriptor is
                    // stored as null.
                    oImportLinkMapDict.Add(iCounter, oActField);
                    if (blnDupeCheck)
                    {
                        oFieldDict.Add(iCounter, oActField);
                    }
                }
 
                // Row 0 holds the headers, so data starts at 1 and runs below mintColumnCount, the
                // used range's row count: 11 rows give data rows 1 to 10. iCurrentRecord is
                // written first so the progress string shows the row being worked on.
                for (int iCntr = 1; iCntr < mintColumnCount; iCntr++) {
                    iCurrentRecord = iCntr;
                    // Cells come back in sheet column order, matching the keys of both
                    // dictionaries.
                    List<string> oRowToImport = GetRowDataAt(iCntr);

                    List<IFilterCriteria> lstCriteria = new List<IFilterCriteria>();

                    // Check whether the record is a duplicate, using the non-blank duplicate check fields
                    foreach (KeyValuePair<int, MutableEntityFieldDescriptor> oKeyVal in oFieldDict)
                    {
                        // Blank cells add no criterion, so a row whose DupeCheck columns are all
                        // blank is inserted as a new record.
                        if (!string.IsNullOrEmpty(oRowToImport[oKeyVal.Key]))
                        {
                            IFilterCriteria oCriteria;
                            // Each criterion asks for the Act field to equal the cell text
                            // exactly.
                            oCriteria = new ComparisonFilterCriteria(oKeyVal.Value, ComparisonFilterCriteria.Operation.Equal, oRowToImport[oKeyVal.Key]);
                            lstCriteria.Add(oCriteria);
                        }
                    }
                    CustomEntityList<CustomSubEntity> lookupResults = null;
                    CustomSubEntity oDuplicate = null;
                    bool blnInsert = false;

                    // With no criteria the lookup is skipped and lookupResults stays null, which
                    // the next test treats like no match.
                    if (lstCriteria.Count != 0)
                        lookupResults = oCstSubEntMgr.GetCustomEntities(new SortCriteria[] { }, lstCriteria.ToArray());

                    if (lookupResults == null || lookupResults.Count == 0) //If no records were matched with any of the link fields
                    {
                        // A new record is created and linked to the records FindLinkRecord finds
                        // for each link grid, or to the current user's own contact when no grid
                        // finds anything.
                        oDuplicate = oCstSubEntMgr.CreateCustomEntity();
                        blnInsert = true;

                        ContactList oContactID = null;
                        CompanyList oCompanyID = null;
                        GroupList oGroupID = null;
                        OpportunityList oOppID = null;

                        // FindLinkRecord returns null when the row has no value in any link column
                        // of that grid.
                        oContactID = (ContactList)FindLinkRecord(oConMap, oRowToImport, CRecordType.Contact);
                        oCompanyID = (CompanyList)FindLinkRecord(oCompanyMap, oRowToImport, CRecordType.Company);
                        oGroupID = (GroupList)FindLinkRecord(oGrpMap, oRowToImport, CRecordType.Group);
                        oOppID = (OpportunityList)FindLinkRecord(oOppMap, oRowToImport, CRecordType.Opportunity);

                        if (oContactID != null && oContactID.Count != 0)
                        {
                            oDuplicate.SetContacts(oContactID);
                        }
                        if(oCompanyID != null && oCompanyID.Count != 0)
                        {
                            oDuplicate.SetCompanies(oCompanyID);
                        }

                        if (oGroupID != null && oGroupID.Count != 0)
                        {
                            oDuplicate.SetGroups(oGroupID);
                        }

                        if (oOppID != null && oOppID.Count != 0)
                        {
                            oDuplicate.SetOpportunities(oOppID);
                        }

                        // This fallback makes sure each new record has at least one linked
                        // contact.
                        if ((oContactID == null || oContactID.Count == 0) && (oCompanyID == null || oCompanyID.Count == 0) &&
                            (oGroupID == null || oGroupID.Count == 0) && (oOppID == null || oOppID.Count == 0))
                        {
                            oDuplicate.SetContacts(moActFwk.Contacts.GetContactAsContactList(moActFwk.CurrentUser.Contact));
                        }


                        // insert and save record to DB
                        oDuplicate.Update();
                        // Update saves the new record first; reading it back by ID puts it into
                        // lookupResults so the field loop below fills it like a matched record.
                        lookupResults = oCstSubEntMgr.GetCustomEntitiesByID(new SortCriteria[] { }, new Guid[] { oDuplicate.ID });
                    }

                    // New records are always filled; matched ones are filled unless the action is
                    // Skip. Every matched record is written, so a row matching three existing
                    // records changes all three.
                    if(blnInsert || (udtDupAction != DuplicateAction.Skip))
                    {
                        if (lookupResults != null){
                            foreach (CustomSubEntity oEntity in lookupResults)
                            {//for each matched record, update all the fields as specified by the user in the grid
                                foreach (KeyValuePair<int, MutableEntityFieldDescriptor> oKeyVal in oImportLinkMapDict)
                                {
                                    int iUserIndex = 0;
                                    MutableEntityFieldDescriptor oActField = null;

                                    // grab the fields the user has mapped to act fields
                                    iUserIndex = oKeyVal.Key;
                                    oActField = oKeyVal.Value;
                                    // A null descriptor means the column's ActField matched no
                                    // custom table field, so nothing is written for it.
                                    if (oActField == null)
                                        continue;

                                    // iCntr and udtDupAction go along so SetActEntityField can
                                    // honour OverwriteIfBlank for this record.
                                    SetActEntityField(oEntity, oActField, oRowToImport[iUserIndex], iCntr, udtDupAction);
                                }
                                
                                
                                // A failing save of one record stores its text in mstrFunc and the
                                // loop carries on with the next record and row.
                                try
                                {
                                    oEntity.Update();
                                }
                                catch (Exception ex)
                                {
                                    mstrFunc = ex.ToString();
                                }
                            }
                        
                        }

                    }
                }
            }

            catch (Exception ex)
            {
                // Any other failure ends the import; its text is kept in mstrFunc for the progress
                // string.
                mstrFunc = ex.ToString();
                
            }
            finally
            {
                // Resetting mblnHasLooped in finally is what timerCallback_Callback reports once
                // the import has stopped, whether it ran to the end or failed.
                mblnHasLooped = false;
            }
        }

        /// <summary>
        /// Converts one cell's text to the field's Act data type and stores it on the entity,
        /// unless OverwriteIfBlank applies and the field already holds a value. Every exception
        /// inside, such as a parse failure, is swallowed, leaving the field as it was.
        /// </summary>
        private void SetActEntityField(MutableEntity oEntity, MutableEntityFieldDescriptor oActField, string strValue, int iRecord, DuplicateAction udtDupAction)
        {
            try
            {
                // The current value is read as text so OverwriteIfBlank can test it; both null and
                // "" count as blank.
                object oCurrentValue = oActField.GetValue(oEntity);
                string strCurrentValue = oCurrentValue == null ? "" : oCurrentValue.ToString();

                // leave fields that already hold a value
                if (udtDupAction == DuplicateAction.OverwriteIfBlank && !string.IsNullOrEmpty(strCurrentValue))
                    return;

                // The field's Act type picks the conversion; types not listed here get no value
                // written.
                switch (((DBFieldDescriptor)oActField).ACTFieldType)
                {
                    case FieldDataType.YesNo:
                        // The cell is compared with three resource strings, the first two after
                        // uppercasing it; any other text, blank included, stores false.
                        if (strValue.ToUpper().Equals(GetResourceString(1258)) || strValue.ToUpper().Equals(GetResourceString(1268)) || strValue.Equals(GetResourceString(1280)))
                            oActField.SetValue(oEntity, true);
                        else
                            oActField.SetValue(oEntity, false);
                        break;

                    case FieldDataType.Character:
                    case FieldDataType.Email:
                    case FieldDataType.InitialCaps:
                    case FieldDataType.Lowercase:
                    case FieldDataType.Memo:
                    case FieldDataType.Phone:
                    case FieldDataType.Uppercase:
                    case FieldDataType.Url:
                        // Text types take the cell unchanged, so a blank cell stores an empty
                        // string rather than null.
                        oActField.SetValue(oEntity, strValue);
                        break;

                    case FieldDataType.Number:
                        if (!string.IsNullOrEmpty(strValue))
                        {
                            // Convert.ToInt32 rejects fractions: '12.5' throws FormatException,
                            // which the catch below swallows, leaving the field unchanged.
                            int intValue = Convert.ToInt32(strValue);
                            oActField.SetValue(oEntity, intValue);
                        }
                        else
                            oActField.SetValue(oEntity, null);
                        break;

                    case FieldDataType.Currency:
                    case FieldDataType.Decimal:
                        if (!string.IsNullOrEmpty(strValue))
                        {
                            // Convert.ToDecimal parses with the current thread's culture, so the
                            // decimal separator it expects follows that culture.
                            decimal decValue = Convert.ToDecimal(strValue);
                            oActField.SetValue(oEntity, decValue);
                        }
                        else
                            oActField.SetValue(oEntity, null);
                        break;

                    case FieldDataType.Date:
                    case FieldDataType.DateTime:
                    case FieldDataType.Time:
                    case FieldDataType.AnnualEvent:
                        if (!string.IsNullOrEmpty(strValue))
                        {
                            // DateTime.Parse also follows the current culture; text it cannot read
                            // throws and the field keeps its old value.
                            DateTime dtValue = DateTime.Parse(strValue);
                            oActField.SetValue(oEntity, dtValue);
                        }
                        else
                            oActField.SetValue(oEntity, null);
                        break;
                }
            }
            catch (Exception) // catch date errors (or other format errors)
            {
            }
        }

        /// <summary>
        /// Sheet headers sorted for the ImportField combo boxes; lstHeaderFields holds the same
        /// names in sheet order for index lookups, and LoadExcelFile fills both together.
        /// </summary>
        private List<string> lstFields { get { return (List<string>)Session["ImportData.lstFields"]; } set { Session["ImportData.lstFields"] = value; } }

        private List<string> lstHeaderFields { get { return (List<string>)Session["ImportData.lstHeaderFields"]; } set { Session["ImportData.lstHeaderFields"] = value; } }

        /// <summary>
        /// Blank entry plus writable field names of the selected custom table, rebuilt by
        /// BindMappingGrids on every request.
        /// </summary>
        private List<string> lstActFields { get { return (List<string>)Session["ImportData.lstActFields"]; } set { Session["ImportData.lstActFields"] = value; } }

        private List<string> lstConFields { get { return (List<string>)Session["ImportData.lstConFields"]; } set { Session["ImportData.lstConFields"] = value; } }

        private List<string> lstCompFields { get { return (List<string>)Session["ImportData.lstCompFields"]; } set { Session["ImportData.lstCompFields"] = value; } }

        private List<string> lstOppFields { get { return (List<string>)Session["ImportData.lstOppFields"]; } set { Session["ImportData.lstOppFields"] = value; } }

        private List<string> lstGrpFields { get { return (List<string>)Session["ImportData.lstGrpFields"]; } set { Session["ImportData.lstGrpFields"] = value; } }

        /// <summary>
        /// lstLine1 to lstLine4 hold the Contact, Company, Group and Opportunity link mappings, and
        /// lstLine5 the custom table mapping, with one entry per sheet column.
        /// </summary>
        private List<LinkMap> lstLine1 { get { return (List<LinkMap>)Session["ImportData.lstLine1"]; } set { Session["ImportData.lstLine1"] = value; } }

        private List<LinkMap> lstLine2 { get { return (List<LinkMap>)Session["ImportData.lstLine2"]; } set { Session["ImportData.lstLine2"] = value; } }

        private List<LinkMap> lstLine3 { get { return (List<LinkMap>)Session["ImportData.lstLine3"]; } set { Session["ImportData.lstLine3"] = value; } }

        private List<LinkMap> lstLine4 { get { return (List<LinkMap>)Session["ImportData.lstLine4"]; } set { Session["ImportData.lstLine4"] = value; } }

        private List<LinkMap> lstLine5 { get { return (List<LinkMap>)Session["ImportData.lstLine5"]; } set { Session["ImportData.lstLine5"] = value; } }

        /// <summary>
        /// Holds the used range's row count, set in LoadExcelFile; UpdateData loops below it and
        /// Page_Load uses it as the progress bar maximum.
        /// </summary>
        private int mintColumnCount { get { return (int?)Session["ImportData.mintColumnCount"] ?? 0; } set { Session["ImportData.mintColumnCount"] = value; } }

        private bool mblnMapLoaded { get { return (bool?)Session["ImportData.mblnMapLoaded"] ?? false; } set { Session["ImportData.mblnMapLoaded"] = value; } }

        /// <summary>
        /// Defaults to true when absent from Session; set true when a file loads or an import
        /// starts, and false when UpdateData ends.
        /// </summary>
        private bool mblnHasLooped { get { return (bool?)Session["ImportData.mblnHasLooped"] ?? true; } set { Session["ImportData.mblnHasLooped"] = value; } }

        /// <summary>
        /// Text of the last exception seen by UpdateData, or "" when none, sent as the third part
        /// of the progress string.
        /// </summary>
        private string mstrFunc { get { return (string)Session["ImportData.mstrFunc"] ?? ""; } set { Session["ImportData.mstrFunc"] = value; } }

        /// <summary>
        /// Used range of the first worksheet, kept in Session so GetRowDataAt can read cells on any
        /// later request.
        /// </summary>
        private Range oSpreadSheetRange { get { return (Range)Session["ImportData.oSpreadSheetRange"]; } set { Session["ImportData.oSpreadSheetRange"] = value; } }

        /// <summary>
        /// Refilled from Session by BindMappingGrids on every request before the other handlers use
        /// it.
        /// </summary>
        private TableManager oTblMgr;

        /// <summary>
        /// Looks up the Act records of one type that match a sheet row on the link columns mapped
        /// for that type. Each non-blank cell adds a Contains criterion on its Act field, joined
        /// with And, and the last criterion's operator becomes End. It returns null when every
        /// mapped cell is blank; otherwise it returns the list found, which may be empty.
        /// </summary>
        private MutableEntityList FindLinkRecord(Dictionary<string, MutableEntityFieldDescriptor> oLinkMap, List<string> oRow, CRecordType cRecType)
        {
            List<Act.Framework.Lookups.Criteria> lstCriteria = new List<Criteria>();
            MutableEntityList oEntityList = null;

            foreach(KeyValuePair<string, MutableEntityFieldDescriptor> oKeyVal in oLinkMap)
            {
                string importField = oKeyVal.Key;
                MutableEntityFieldDescriptor actField = oKeyVal.Value;
                // The map is keyed by column name, so the name is turned back into a sheet-order
                // position to pick the cell.
                int iUserIndex = GetHeaderRowIndex(importField);

                string oActLinkFieldVal;
                oActLinkFieldVal = oRow[iUserIndex];

                if(!string.IsNullOrEmpty(oActLinkFieldVal))
                {
                    CriteriaColumn oCriteriaColumn = moActFwk.Lookups.GetCriteriaColumn(actField);

                    // Contains rather than equality, so a cell 'Smith' also finds a record holding
                    // 'Smithson'.
                    lstCriteria.Add(new Criteria(LogicalOperator.And, 0, 0, oCriteriaColumn, OperatorEnum.Contains, (object)oActLinkFieldVal));
                }
            }

            if (lstCriteria.Count > 0)
            {
                lstCriteria[lstCriteria.Count-1].LogicalOperator = LogicalOperator.End;
            }
            else if(lstCriteria.Count == 0)
                return null;

            // Each record type has its own lookup; UpdateData casts the returned list to
            // ContactList, CompanyList, GroupList or OpportunityList to match.
            if (cRecType == CRecordType.Contact)
                oEntityList = moActFwk.Lookups.LookupContactsReplace(lstCriteria.ToArray(), true, true).GetContacts(new SortCriteria[] { });

            if (cRecType == CRecordType.Company)
                oEntityList = moActFwk.Lookups.LookupCompaniesReplace(lstCriteria.ToArray()).GetCompanies(new SortCriteria[] { });

            if (cRecType == CRecordType.Group)
                oEntityList = moActFwk.Lookups.LookupGroupsReplace(lstCriteria.ToArray()).GetGroups(new SortCriteria[] { });

            if (cRecType == CRecordType.Opportunity)
                oEntityList = moActFwk.Lookups.LookupOpportunitiesReplace(lstCriteria.ToArray()).GetOpportunities(new SortCriteria[] { });

            return oEntityList;
        }

        /// <summary>
        /// Returns the text of each cell in row i of the stored range, one string per column in
        /// sheet order, so index j lines up with lstHeaderFields and lstLine5. Row 0 is the header
        /// row, so UpdateData asks for rows from 1 on.
        /// </summary>
        public List<string> GetRowDataAt(int i)
        {

            List<string> lstRowData = new List<string>();

            // ColumnCount fixes the list length, so each row returns the same number of values
            // even when its trailing cells are empty.
            for (int j = 0; j < oSpreadSheetRange.ColumnCount; j ++)
            {
                string oValue = oSpreadSheetRange[i, j].Value.ToString();
                lstRowData.Add(oValue);
            }

            return lstRowData;
        }

        /// <summary>
        /// Returns the sheet-order position of the column named sRowVal, or -1 when no header
        /// matches. For headers 'Zip' and 'Email' it returns 1 for 'Email', even though the sorted
        /// lstFields lists it first. The loop bound reads lstFields while the test reads
        /// lstHeaderFields; both are filled together, so their counts agree.
        /// </summary>
        private int GetHeaderRowIndex(string sRowVal)
        {
            for (int intCounter = 0; intCounter < lstFields.Count; intCounter++)
            {
                if (lstHeaderFields[intCounter] == sRowVal)
                    return intCounter;
            }

            return -1;
        }

        /// <summary>
        /// Act framework taken from the TableManager; BindMappingGrids checks it is logged on
        /// before the page goes on.
        /// </summary>
        private Act.Framework.ActFramework moActFwk;

        /// <summary>
        /// Returns the import progress as 'flag#row#text', for example 'True#5#' while row 5 is
        /// being imported with no error so far. A parameter equal to resource string 2432 gets no
        /// result, as in ASPxCallback1_Callback.
        /// </summary>
        protected void timerCallback_Callback(object source, DevExpress.Web.CallbackEventArgs e)
        {
            if ((string)e.Parameter == GetResourceString(2432))
                return;

            // The three values are joined with '#', so the client can split them again; an error
            // text containing '#' adds extra parts.
            e.Result = string.Concat(new string[]
            {
            mblnHasLooped.ToString(),
            "#",
            iCurrentRecord.ToString(),
            "#",
            mstrFunc
            });
        }

        /// <summary>
        /// Loads the uploaded file into a new workbook and keeps the used range of its first
        /// worksheet in Session. It takes the first row as column headers and builds the custom
        /// table mapping list with one row per column. It then resets the progress state for a new
        /// import. It throws when the range has no rows or no columns, and btnUpload_Click shows
        /// that message.
        /// </summary>
        private void LoadExcelFile(string path)
        {
            lstFields = new List<string>();
            lstHeaderFields = new List<string>();
            oWorkbook = new Workbook();

            // The format follows the extension btnUpload_Click put on the temp file name.
            if (path.EndsWith(".csv"))
                oWorkbook.LoadDocument(path, DevExpress.Spreadsheet.DocumentFormat.Csv);
            else if (path.EndsWith(".xls"))
                oWorkbook.LoadDocument(path, DevExpress.Spreadsheet.DocumentFormat.Xls);
            else if (path.EndsWith(".xlsx"))
                oWorkbook.LoadDocument(path, DevExpress.Spreadsheet.DocumentFormat.Xlsx);

            Range oRange = oWorkbook.Worksheets[0].GetUsedRange();
            oSpreadSheetRange = oRange;
            // Stored before the checks below, so a sheet that fails them still replaces the
            // previous range in Session.
            mintColumnCount = oSpreadSheetRange.RowCount;

            if (oRange.RowCount == 0)
                throw new Exception(AppStrings.ImportData_LoadExcelFile_The_spreadsheet_file_does_not_appear_to_contain_any_data_rows_);

            if (oRange.ColumnCount == 0)
                throw new Exception(AppStrings.ImportData_LoadExcelFile_The_spreadsheet_file_does_not_appear_to_contain_any_data_columns_);

            // the first row holds the column headers
            for (int iCounter = 0; iCounter < oRange.ColumnCount; iCounter++)
            {
                // Row 0 of the used range is treated as the header row.
                DevExpress.Spreadsheet.Cell oCell = oRange[0, iCounter];
                lstFields.Add(oCell.Value.TextValue);
                lstHeaderFields.Add(oCell.Value.TextValue);
            }

            // Only lstFields is sorted, for the combo boxes; lstHeaderFields keeps sheet order
            // because column positions are read from it.
            lstFields.Sort((x, y) => String.Compare(x, y));

            lstLine5 = new List<LinkMap>();

            foreach (string i in lstHeaderFields)
            {
                // One custom table mapping row per column, in sheet order, with no Act field and
                // the duplicate check off; BindMappingGrids may later preset ActField by name.
                lstLine5.Add(new LinkMap() { ImportField = i, DupeCheck = false});
            }

            gridTableMap.KeyFieldName = "ImportField";
            gridTableMap.DataSource = lstLine5;
            gridTableMap.DataBind();

            // The column name of a mapping row stays fixed; the as-cast leaves the column alone if
            // column 0 is not a data column.
            DevExpress.Web.GridViewDataColumn oColumn = (gridTableMap.Columns[0] as DevExpress.Web.GridViewDataColumn);
            if (oColumn != null)
                oColumn.ReadOnly = true;

            // Resets the values timerCallback_Callback reports, so an earlier import's row and
            // error do not carry over.
            iCurrentRecord = 0;
            mblnHasLooped = true;
            mstrFunc = "";
        }

        /// <summary>
        /// Returns the string stored under a numeric id in the resource lookup; the page uses these
        /// for Session keys, error messages, YesNo matching and the callback parameter test.
        /// </summary>
        private static string GetResourceString(int id)
        {
            return (string)global::ResourceLookup.ResourceStrings.idw(id);
        }

        /// <summary>
        /// Control references for the page markup, assigned by ASP.NET from the matching control
        /// IDs.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.HiddenField hdnTableName;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected DevExpress.Web.ASPxPageControl pgUpload;
        protected DevExpress.Web.ASPxRoundPanel ASPxRoundPanel2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnSelectFile;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnFile;
        protected System.Web.UI.WebControls.FileUpload FileUpload1;
        protected System.Web.UI.WebControls.Label lblUploadError;
        protected DevExpress.Web.ASPxButton btnUpload;
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected DevExpress.Web.ASPxCallback ASPxCallback1;
        protected DevExpress.Web.ASPxCallback timerCallback;
        protected DevExpress.Web.ASPxTimer ASPxTimer1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdnCancelEdit;
        protected DevExpress.Web.ASPxPageControl pageControl;
        protected DevExpress.Web.ASPxRoundPanel ASPxRoundPanel3;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnSelectTable;
        protected DevExpress.Web.ASPxComboBox cbTableName;
        protected DevExpress.Web.ASPxButton ASPxButton2;
        protected DevExpress.Web.ASPxRoundPanel ASPxRoundPanel4;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnSelectLinkFields;
        protected DevExpress.Web.ASPxRoundPanel pnlContacts;
        protected DevExpress.Web.ASPxGridView gridContact;
        protected DevExpress.Web.ASPxRoundPanel pnlCompany;
        protected DevExpress.Web.ASPxGridView gridCompany;
        protected DevExpress.Web.ASPxRoundPanel pnlGroup;
        protected DevExpress.Web.ASPxGridView gridGroup;
        protected DevExpress.Web.ASPxRoundPanel pnlOpp;
        protected DevExpress.Web.ASPxGridView gridOpp;
        protected DevExpress.Web.ASPxButton ASPxButton3;
        protected DevExpress.Web.ASPxButton ASPxButton4;
        protected DevExpress.Web.ASPxRoundPanel ASPxRoundPanel5;
        protected DevExpress.Web.ASPxGridView gridTableMap;
        protected DevExpress.Web.ASPxButton ASPxButton5;
        protected DevExpress.Web.ASPxButton ASPxButton1;
        protected DevExpress.Web.ASPxRoundPanel ASPxRoundPanel6;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnDupeCheck;
        protected DevExpress.Web.ASPxComboBox cbDuplicateAction;
        protected DevExpress.Web.ASPxButton ASPxButton6;
        protected DevExpress.Web.ASPxButton ASPxButton7;
        protected DevExpress.Web.ASPxRoundPanel ASPxRoundPanel1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnConfirm;
        protected DevExpress.Web.ASPxButton btnBack2;
        protected DevExpress.Web.ASPxButton btnNextPersonalConfirm;
        protected DevExpress.Web.ASPxValidationSummary ASPxValidationSummary2;
        protected DevExpress.Web.ASPxRoundPanel pnlProgress;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnProgress;
        /// <summary>
        /// Its Maximum is reset from mintColumnCount on every request in Page_Load.
        /// </summary>
        protected DevExpress.Web.ASPxProgressBar ASPxProgressBar1;
        protected DevExpress.Web.ASPxButton btnBackProgress;
        protected DevExpress.Web.ASPxButton btnNextProgress;
        protected DevExpress.Web.ASPxValidationSummary ASPxValidationSummary3;
        protected DevExpress.Web.ASPxRoundPanel pnlFinish;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnFinish1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnFinish2;
        protected DevExpress.Web.ASPxButton btnFinish;
        protected DevExpress.Web.ASPxPopupControl popupControl;
    }
}
