/*
 * Lets a user choose, and put in order, which fields appear as columns in a grid for one custom
 * table. The left grid (ASPxGridView1) lists the available fields of the record type chosen in the
 * combo box, and the right grid (ASPxGridView2) holds the chosen columns. Page_Load seeds the
 * selection from saved preferences or from schema defaults, then stores both lists in the ACT
 * session. Later postbacks and callbacks rebuild the page state from those session lists. The
 * grids' row-deleting events, the custom callback and the move buttons all edit the selection, and
 * ASPxCallback1 writes it back to the schema for task links.
 */
using Newtonsoft.Json;
using DevExpress.Web;
using System;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.ComponentModel;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.Web.Shared;
using ValroTix.Utilities;
using Act.Application.Isolation;
using System.Linq;
using Act.Framework;
using Act.Framework.Users;
using Act.Framework.MutableEntities;
using Act.Web.Framework;

namespace ValroTix.Web.Controls
{
    using Logger = ValroTix.Utilities.Logger;
    public partial class CustomizeColumns : Page
    {
        /// <summary>
        /// Read from the ASP.NET session on every load; the field lists and schema settings of both
        /// grids come from it.
        /// </summary>
        Core.TableManager tableManager;
        /// <summary>
        /// Custom table whose name matches the plugin request variable, ignoring case; null when no
        /// table matches.
        /// </summary>
        CustomTable cm;
        ActFramework framework;
        /// <summary>
        /// Only created on a first load for link types other than TaskLinks.
        /// </summary>
        ColumnSettingsManager csm;
        string plugin = "";
        string dbAlias = "";
        GridLinkType gridLinkType;
        /// <summary>
        /// Available fields for the current record type, kept in the session under
        /// WCONTACTFIELDGRIDCONTENT.
        /// </summary>
        List<CustomizeColumnsObject> dataFiltered;
        /// <summary>
        /// Chosen columns in display order, kept in the session under
        /// WCONTACTFIELDSELECTIONGRIDCONTENT; can be null, for example after callback operation 0.
        /// </summary>
        List<CustomizeColumnsObject> dataSelected;

        protected void Page_PreInit(object sender, EventArgs e)
        {
             // Set in PreInit, as ASP.NET requires for themes; the null-conditional gives a null
             // theme when no skin is stored in the session.
             DevExpress.Web.ASPxWebControl.GlobalTheme = ACTSessionManager.ACTSession[Strings.SKIN]?.ToString();
        }

        protected void Page_Init(object sender, EventArgs e)
        {
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // LoadStrings sets the current culture before it assigns captions, so every caption
            // comes from the active language.
            LoadStrings();
            framework = (ActFramework)ACTSessionManager.Framework;
            tableManager = (Core.TableManager)Session[WebConstants.VAR_TABLEMANAGER];
            plugin = (string)WebHelper.GetRequestVariable(Page, Strings.PLUGIN);
            dbAlias = (string)framework.CurrentDatabase;
            // Enum.Parse throws when the request variable is missing or is not a GridLinkType
            // name.
            gridLinkType = (GridLinkType)Enum.Parse(typeof(GridLinkType), (string)WebHelper.GetRequestVariable(Page, Strings.GRID_LINK_TYPE));
            cm = tableManager.CustomTables.Where(t => t.Table.Name.ToLower() == plugin.ToLower()).FirstOrDefault();
            Core.TableSchemaSettings schemaSettings = tableManager.Schema.GetSchemaSettingsByTableName(plugin);
            if (IsPostBack)
            {
                LoadGridsSource();
                dataFiltered = (List<CustomizeColumnsObject>)ACTSessionManager.ACTSession[Strings.WCONTACTFIELDGRIDCONTENT];
                dataSelected = (List<CustomizeColumnsObject>)ACTSessionManager.ACTSession[Strings.WCONTACTFIELDSELECTIONGRIDCONTENT];
                ASPxGridView1.DataSource = dataFiltered;
                ASPxGridView1.DataBind();
                ASPxGridView2.DataSource = dataSelected;
                ASPxGridView2.DataBind();
                return;
            }
            // TaskLinks uses the schema's shared defaults; other link types use a per-user
            // preference keyed by plugin, link type, database alias and user logon.
            if (gridLinkType == GridLinkType.TaskLinks)
            {
                dataSelected = schemaSettings.DefaultFieldSettings;
            }
            else
            {
                GirdColumnPreferences preference = null;
                csm = new ColumnSettingsManager(plugin, gridLinkType, dbAlias, (string)framework.CurrentUser.UserLogOn);
                preference = (GirdColumnPreferences)csm.LoadConfig();
                // Falls back to schema defaults when nothing is stored or the stored list is
                // empty; a preference whose Columns is null passes this test and leaves
                // dataSelected null.
                if (preference == null || (preference.Columns != null && preference.Columns.Count == 0))
                {
                    preference = new GirdColumnPreferences();
                    preference.Columns = schemaSettings.DefaultFieldSettings;
                }
                dataSelected = preference.Columns;
            }
            // The combo must be filled first, because LoadGridsSource picks its field list from
            // the combo's SelectedIndex.
            LoadRecordTypes();
            LoadGridsSource();
            LoadGrids(true);
        }

        /// <summary>
        /// Runs after Page_Load in the request, so gridLinkType, plugin and tableManager are
        /// already set. The move-fields parameter does nothing. For TaskLinks, the selection stored
        /// in the session becomes the schema's default columns and the schema is saved. For other
        /// link types nothing is written here.
        /// </summary>
        protected void ASPxCallback1_Callback(Object source, DevExpress.Web.CallbackEventArgs e)
        {
            String parameter = e.Parameter;
            if (parameter == Strings.CALL_BACK_MOVE_FIELDS)
            {
                return;
            }
            if (gridLinkType == GridLinkType.TaskLinks)
            {
                cm = tableManager.CustomTables.Where(t => t.Table.Name.ToLower() == plugin.ToLower()).FirstOrDefault();
                Core.TableSchemaSettings schemaSettings = tableManager.Schema.GetSchemaSettingsByTableName(plugin);
                if (schemaSettings != null)
                {
                    schemaSettings.DefaultFieldSettings = (List<CustomizeColumnsObject>)ACTSessionManager.ACTSession[Strings.WCONTACTFIELDSELECTIONGRIDCONTENT];
                    tableManager.SaveSchema();
                }
            }
        }

        /// <summary>
        /// The order of the items must match the cases in LoadGridsSource: 0 custom table, 1
        /// contact, 2 group, 3 company, 4 opportunity.
        /// </summary>
        void LoadRecordTypes()
        {
            cbRecordType.Items.Add(Strings.CustomizeColumnsForm_ManageTablesForm_Load_Custom_Table);
            cbRecordType.Items.Add(Strings.CustomizeColumnsForm_ManageTablesForm_Load_Contact);
            cbRecordType.Items.Add(Strings.CustomizeColumnsForm_ManageTablesForm_Load_Group);
            cbRecordType.Items.Add(Strings.CustomizeColumnsForm_ManageTablesForm_Load_Company);
            cbRecordType.Items.Add(Strings.CustomizeColumnsForm_ManageTablesForm_Load_Opportunity);
            cbRecordType.SelectedIndex = 0;
        }

        void LoadStrings()
        {
            LanguageSelector.GetInstance().SetCurrentCulture();
            btnOK.Text = Strings.WCAPTION_OK;
            btnCancel.Text = Strings.WCAPTION_Cancel;
             spnRecType.InnerText = Strings.CustomizeColumns_LoadStrings_Record_Type_;
            spnAvField.InnerText = Strings.CustomizeColumns_LoadStrings_Available_Fields_;
            lblSelectedFields.InnerText = Strings.CustomizeColumns_LoadStrings_Selected_Fields_;
            btnAddContactCompany.Text = Strings.CustomizeColumnsForm_LoadStrings_Add_Contact_Company_columns;
        }

        /// <summary>
        /// Builds one row per field of the chosen record type, tagged with its CRecordType. Any
        /// index outside 0 to 4 leaves fields null, and the grid gets an empty list.
        /// </summary>
        void LoadGridsSource()
        {
            List<CustomizeColumnsObject> gridContent = new List<CustomizeColumnsObject>();
            List<MutableEntityFieldDescriptor> fields = null;
            Core.TableManager manager = (Core.TableManager)Session[WebConstants.VAR_TABLEMANAGER];
            CustomTable customTable = manager.CustomTables.Where(t => t.Table.Name.ToLower() == plugin.ToLower()).FirstOrDefault();
            CRecordType crt = CRecordType.Custom;
            switch (cbRecordType.SelectedIndex)
            {
                case 0:
                    fields = customTable.CustomFields;
                    crt = CRecordType.Custom;
                    break;
                case 1:
                    fields = manager.ContactFields;
                    crt = CRecordType.Contact;
                    break;
                case 2:
                    fields = manager.GroupFields;
                    crt = CRecordType.Group;
                    break;
                case 3:
                    fields = manager.CompanyFields;
                    crt = CRecordType.Company;
                    break;
                case 4:
                    fields = manager.OpportunityFields;
                    crt = CRecordType.Opportunity;
                    break;
            }
            if (fields != null)
            {
                // Sorts in place the list that the property returns. For example, fields "Zip" and
                // "Age" produce the rows Age, Zip.
                fields.Sort((a, b) => a.DisplayName.CompareTo(b.DisplayName));
                foreach (MutableEntityFieldDescriptor fd in fields)
                {
                    gridContent.Add(new CustomizeColumnsObject(crt, fd.DisplayName));
                }
            }
            dataFiltered = gridContent;
            // Stored at once so a later postback can rebind without reading the fields again.
            ACTSessionManager.ACTSession[Strings.WCONTACTFIELDGRIDCONTENT] = gridContent;
        }

        /// <summary>
        /// Mirrors both lists into the session before binding; postbacks and row-deleting handlers
        /// later read these session copies.
        /// </summary>
        void LoadGrids(bool login = false)
        {
            ACTSessionManager.ACTSession[Strings.WCONTACTFIELDGRIDCONTENT] = dataFiltered;
            ACTSessionManager.ACTSession[Strings.WCONTACTFIELDSELECTIONGRIDCONTENT] = dataSelected;
            BindGrids();
        }

        /// <summary>
        /// Copies the selection into a set, which collapses duplicates by CustomizeColumnsObject's
        /// equality; returns an empty set when dataSelected is null.
        /// </summary>
        HashSet<CustomizeColumnsObject> ReloadData()
        {
            HashSet<CustomizeColumnsObject> ts = new HashSet<CustomizeColumnsObject>();
            if (dataSelected != null)
            {
                foreach (CustomizeColumnsObject item in dataSelected)
                {
                    ts.Add(item);
                }
            }
            return ts;
        }

        /// <summary>
        /// Called when the user clicks on the (up) button for a field
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMoveUp_Click(object sender, EventArgs e)
        {
                HashSet<CustomizeColumnsObject> ts = ReloadData();

            //get the index of the currently selected row in the table
            int IndexOfFocusedRow = ASPxGridView2.FocusedRowIndex;
            // Row 0 cannot move up, and -1 means no row has focus. For example, focus 3 removes
            // that row and inserts it at 2, and focus moves to 2.
            if (IndexOfFocusedRow > 0)
            {
                //retrieve the object stored at that row
                CustomizeColumnsObject selectedObject = (CustomizeColumnsObject)ASPxGridView2.GetRow(IndexOfFocusedRow);

                //shift the object up one space in the list
                dataSelected.RemoveAt(IndexOfFocusedRow);
                dataSelected.Insert((IndexOfFocusedRow -1), selectedObject);
                
                //set the index to whatever it was before minus one
                ASPxGridView2.FocusedRowIndex = IndexOfFocusedRow - 1;
            }
            else
            {
                return;
            }
            // Only the selected grid is rebound; dataSelected is the list object read from the
            // session on this postback.
            ASPxGridView2.DataBind();
        }

        /// <summary>
        /// Called when the user clicks on the (down) button for a field
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMoveDown_Click(object sender, EventArgs e)
        {
            HashSet<CustomizeColumnsObject> ts = ReloadData();

            //get the index of the currently selected row in the table
            int selectedIndex = ASPxGridView2.FocusedRowIndex;
            // -1 means no row has focus.
            if (selectedIndex <= -1)
            {
                return;
            }

            //check that there is more than one item
            if (dataSelected.Count > 1)
            {
                //check that we have not selected the last element
                if (selectedIndex != (dataSelected.Count - 1))
                {
                    //get the currently selected row from the table
                    CustomizeColumnsObject value = (CustomizeColumnsObject)ASPxGridView2.GetRow(selectedIndex);
                    // For example, with four rows and focus on 1, the row moves to index 2 and
                    // focus follows; focus on 3, the last row, returns early.
                    dataSelected.RemoveAt(selectedIndex);
                    dataSelected.Insert(selectedIndex + 1, value);
                    ASPxGridView2.FocusedRowIndex = selectedIndex + 1;
                    ASPxGridView2.DataBind();
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// A delete on the available grid adds that field to the selection instead. The row key is
        /// FieldName, as set in BindGrids, and the first available field with that name is copied,
        /// with its record type, into the set. Whether a field already selected is added twice
        /// depends on how CustomizeColumnsObject defines equality.
        /// </summary>
        protected void grid1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
        {
            HashSet<CustomizeColumnsObject> ts = ReloadData();
            string selectedRow;
            CustomizeColumnsObject cco;
            selectedRow = e.Keys[0].ToString();
            if (!string.IsNullOrEmpty(selectedRow))
            {
                cco = dataFiltered.Where(x => x.FieldName == selectedRow).FirstOrDefault();
                if (cco != null)
                {
                    CustomizeColumnsObject notSelected = new CustomizeColumnsObject();
                    notSelected.FieldName = cco.FieldName;
                    notSelected.RecordType = cco.RecordType;
                    ts.Add(notSelected);
                }
                // Only the session list changes here; the grids show the change on the next bind.
                ACTSessionManager.ACTSession[Strings.WCONTACTFIELDSELECTIONGRIDCONTENT] = ts.ToList();
            }
            // Cancelling stops the grid from deleting the row itself.
            e.Cancel = true;
        }

        /// <summary>
        /// A delete on the selected grid removes the first selected field with that name. The
        /// updated list goes back to the session, and the grid's own delete is cancelled.
        /// </summary>
        protected void grid2_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
        {
            HashSet<CustomizeColumnsObject> ts = ReloadData();

            string selectedRow = e.Keys[0].ToString();
            if (!string.IsNullOrEmpty(selectedRow))
            {
                CustomizeColumnsObject cco = dataSelected.Where(x => x.FieldName == selectedRow).FirstOrDefault();
                if(cco != null)
                {
                    ts.Remove(cco);               
                }
                ACTSessionManager.ACTSession[Strings.WCONTACTFIELDSELECTIONGRIDCONTENT] = ts.ToList();
            }
            e.Cancel = true;
        }

        /// <summary>
        /// The parameter picks an operation: 0 clears the selection, 1 replaces it with copies of
        /// every field in the available grid, and 2 appends the contact and company columns. Any
        /// other number returns without rebinding, and a value that is not numeric makes
        /// Convert.ToInt32 throw.
        /// </summary>
        protected void grid2_CustomCallback(object sender, ASPxGridViewCustomCallbackEventArgs e)
        {
            int op = Convert.ToInt32(e.Parameters);
            switch (op)
            {
                case 0:
                    dataSelected = null;
                    break;
                case 1:
                    dataSelected = new List<CustomizeColumnsObject>();
                    foreach (CustomizeColumnsObject co in dataFiltered)
                    {
                        CustomizeColumnsObject selected = new CustomizeColumnsObject();
                        selected.FieldName = co.FieldName;
                        selected.RecordType = co.RecordType;
                        dataSelected.Add(selected);
                    }
                    break;
                case 2:
                    if (dataSelected == null)
                    {
                        dataSelected = new List<CustomizeColumnsObject>();
                    }
                    List<MutableEntityFieldDescriptor> contactFields = tableManager.ContactFields;
                    // Both fields are found among contact fields by matching the upper-cased alias
                    // against fixed constants; the column uses the field's display name.
                    MutableEntityFieldDescriptor fdContact = contactFields.FirstOrDefault(x => x.Alias?.ToUpper() == Strings.CONTACT_TYPE_TO_FIND);
                    MutableEntityFieldDescriptor fdComp = contactFields.FirstOrDefault(x => x.Alias?.ToUpper() == Strings.COMP_TYPE_TO_FIND);
                    // A column is added only if no selected column already has that display name,
                    // so repeating operation 2 adds nothing new.
                    if (dataSelected.FirstOrDefault(x => x.FieldName == fdContact.DisplayName) == null)
                    {
                        CustomizeColumnsObject contactColumn = new CustomizeColumnsObject();
                        contactColumn.FieldName = fdContact.DisplayName;
                        contactColumn.RecordType = CRecordType.Contact;
                        dataSelected.Add(contactColumn);
                    }
                    if (dataSelected.FirstOrDefault(x => x.FieldName == fdComp.DisplayName) == null)
                    {
                        CustomizeColumnsObject companyColumn = new CustomizeColumnsObject();
                        companyColumn.FieldName = fdComp.DisplayName;
                        // The company column is also tagged Contact, since it comes from the
                        // contact field list.
                        companyColumn.RecordType = CRecordType.Contact;
                        dataSelected.Add(companyColumn);
                    }
                    break;
                default:
                    return;
            }
            // Pushes the new selection to the session so the next postback restores it, then
            // rebinds both grids.
            LoadGrids(false);
        }

        protected void ButtonOK_Click(object sender, EventArgs e)
        {
            // Only sets the hidden refresh value; no column settings are saved in this handler.
            pageRefresh.Value = WebHelper.REFRESH_NONE;
        }

        protected void ButtonAdd_Click(object sender, EventArgs e)
        {

        }

        void BindGrids()
        {
            try
            {
                ASPxGridView1.BeginUpdate();
                try
                {
                    ASPxGridView1.Columns.Clear();
                    ASPxGridView1.AutoGenerateColumns = true;
                    ASPxGridView1.DataSource = dataFiltered;
                    // Makes FieldName the row key, which is the value the RowDeleting handlers
                    // read from e.Keys[0].
                    ASPxGridView1.KeyFieldName = "FieldName";
                    ASPxGridView1.DataBind();
                    // Captions go to the first two generated columns by position, record type
                    // first and then field name; if fewer columns are generated, the indexer
                    // throws and the catch logs it.
                    ASPxGridView1.Columns[0].Caption = Strings.InsertMergeFieldForm_LoadStrings_Record_Type;
                    ASPxGridView1.Columns[1].Caption = Strings.ManageField_LoadStrings_Field_Name;
                }
                catch (Exception ex)
                {
                    Logger.GetInstance.Log(Strings.WGRID_COLUMN_LOAD + "\r" + ex.ToString(), LogLevel.Warning);
                }
                try
                {
                    ASPxGridView2.Columns.Clear();
                    ASPxGridView2.AutoGenerateColumns = true;
                    ASPxGridView2.DataSource = dataSelected;
                    ASPxGridView2.KeyFieldName = "FieldName";
                    ASPxGridView2.DataBind();
                    ASPxGridView2.Columns[0].Caption = Strings.InsertMergeFieldForm_LoadStrings_Record_Type;
                    ASPxGridView2.Columns[1].Caption = Strings.ManageField_LoadStrings_Field_Name;
                }
                catch (Exception ex)
                {
                    Logger.GetInstance.Log(Strings.WGRID_COLUMN_LOAD + "\r" + ex.ToString(), LogLevel.Warning);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                try
                {
                    ASPxGridView1.EndUpdate();
                }
                catch
                {

                }
            }
        }
    }
}
