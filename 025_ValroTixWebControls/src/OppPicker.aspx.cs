/*
 * Runs a two-grid opportunity picker: the left grid shows available opportunities and the right
 * grid shows the chosen ones. Both lists are kept in the ACT session under
 * "ContactsDataListOverride" and "BackupDataList", and Page_Load reloads them into fields on every
 * postback or callback, before any handler uses them. The grids' row-delete events are cancelled
 * and used to move one ID into or out of the chosen set, which is then re-fetched by ID and
 * written back to session. A name search narrows the left list, and a custom callback on the right
 * grid clears the selection or copies the whole left list into it. After binding, the chosen IDs
 * are written as a string into the ASP.NET session so a static web method can return them to
 * client script.
 */
namespace ValroTix.Web.Controls
{
    using Logger = ValroTix.Utilities.Logger;
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.ComponentModel;

    using Act.Framework;
    using Act.Framework.Entities;
    using Act.Framework.Lookups;
    using Act.Framework.MutableEntities;
    using Act.Framework.Opportunities;
    using Act.Shared.Collections;
    using Act.Web.Framework.Core;
    using Act.Framework.ComponentModel;

    using ValroTix.Core;
    using ValroTix.Lang;
    using ValroTix.Utilities;
    using ValroTix.Web.Shared;

    using DevExpress.Web;
    using System.Web.Services;

    #endregion //Using Directives
    public class OppPicker : Act.Web.Framework.Page
    {

        #region --- Private Global Variables ---------------------------------------------------------------------

              /// <summary>
              /// Set from the session manager at the start of Page_Load; every lookup below depends
              /// on it being assigned first.
              /// </summary>
              private ActFramework Framework;
            /// <summary>
            /// Per-request copies of the two session lists: availableList feeds the left grid and
            /// dataList the right grid.
            /// </summary>
            private OpportunityList availableList;
            private OpportunityList dataList;
                  private static string selectedValues = "";
                  /// <summary>
                  /// Shared by the instance code that writes the ID string and the static web
                  /// method that reads it.
                  /// </summary>
                  private const string SelectedValuesSessionKey = "OppPicker.SelectedValues";
                  private string _searchValue = "";
                    private string sortExpression = "";



        #endregion //Private Global Variables

        #region --- Controls -------------------------------------------------------------------------------------

        protected HtmlInputHidden pageRefresh;
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected ASPxCallback SearchCallback1;
        protected HtmlGenericControl lblSearch;
        protected Button btnSearch;
        protected HtmlGenericControl lblContactList;
        protected ASPxGridView ASPxGridView1;
        protected Button btnAdd;
        protected Button btnRemove;
        protected Button btnAddAll;
        protected Button btnRemoveAll;
        protected HtmlGenericControl lblSelected;
        protected ASPxGridView ASPxGridView2;
        protected Button btnCancel;
        protected Button btnOK;

        #endregion //Controls


        #region --- Public Overrides -----------------------------------------------------------------------------
        protected void Page_PreInit(object sender, EventArgs e) 
        { 
            // A missing "WebTheme" entry yields null through the null-conditional rather than an
            // exception.
            DevExpress.Web.ASPxWebControl.GlobalTheme = 
                this.ACTSessionManager.ACTSession
                    ["WebTheme"]?.ToString();
        }
        protected void Page_Init(object sender, EventArgs e)
        {
      
        }



        protected void Page_Load(object sender, EventArgs e)
        {
          
            // Runs on every request so the culture and label texts are set before anything is
            // rendered.
            setPageLanguage();
            this.Framework = this.ACTSessionManager.Framework;
            // On the first GET, the left list comes from a full fetch, while the right list keeps
            // whatever selection is already in session, which may be null.
            if (!Page.IsPostBack && !Page.IsCallback)
            {
                dataList = (OpportunityList)this.ACTSessionManager.ACTSession["BackupDataList"];
                RefreshGridview(true);
                return;
            }

            // Postbacks and callbacks restore both lists from session so the handlers that run
            // after Load see the current state.
            availableList = (OpportunityList)this.ACTSessionManager.ACTSession["ContactsDataListOverride"];
            dataList = (OpportunityList)this.ACTSessionManager.ACTSession["BackupDataList"];

            ASPxGridView1.DataSource = availableList;
            ASPxGridView1.DataBind();

            ASPxGridView2.DataSource = dataList;
            ASPxGridView2.DataBind();

            StoreSelectedValues();

            RefreshGrid();
        }

        /// <summary>
        /// Builds the ID string by appending each ID followed by the separator "\",\"". For IDs A
        /// and B this produces A","B"," with a trailing separator. When dataList is null, an empty
        /// string is stored.
        /// </summary>
        private void StoreSelectedValues()
        {
            string values = "";
            if (dataList != null)
            {
                foreach (Entity aRecord in dataList)
                    values += aRecord.ID.ToString() + "\",\"";
            }
            if (Session != null)
                Session[SelectedValuesSessionKey] = values;
        }

        private void setPageLanguage()
        {
            LanguageSelector.GetInstance().SetCurrentCulture();
            lblSearch.InnerText = Strings.ContactPicker_LoadStrings_Search;
            lblSelected.InnerText = Strings.EntityLinkForm_LoadStrings_Selected_Records;
            lblContactList.InnerText = Strings.GroupPicker_LoadStrings_Group_List;
            btnOK.Text = Strings.WCAPTION_OK;
            btnCancel.Text = Strings.WCAPTION_Cancel;
        }

        /// <summary>
        /// When setOverride is true, all opportunities are fetched with no sort criteria; otherwise
        /// the left list is re-read from session. The result and the current dataList are both
        /// saved back to session and then bound.
        /// </summary>
        private void RefreshGridview(bool setOverride = false)
        {
            OpportunityList dataListToUse = null;
            if (setOverride)
            {
                dataListToUse = (OpportunityList)Framework.Opportunities.GetOpportunities(new SortCriteria[0]);
            }
            else
            {
                dataListToUse = (OpportunityList)this.ACTSessionManager.ACTSession["ContactsDataListOverride"];
            }
            PrepareFieldDescriptors(dataListToUse);
            availableList = dataListToUse;
            // dataList is written as it stands, so a null selection is stored as null.
            this.ACTSessionManager.ACTSession["ContactsDataListOverride"] = availableList;
            this.ACTSessionManager.ACTSession["BackupDataList"] = dataList;
            PrepareFieldDescriptors(dataList);
            BindList();
        }

        /// <summary>
        /// Returns a new set on each call, so callers can add or remove IDs without touching
        /// dataList; the set is empty when dataList is null.
        /// </summary>
        private HashSet<Guid> GetRecordIDsInAList()
        {
            HashSet<Guid> contactIDs = new HashSet<Guid>();
            if (dataList != null)
            {
                foreach (Entity aContact in dataList)
                {
                    contactIDs.Add(aContact.ID);
                }
            }
            return contactIDs;
        }


        #endregion

        #region Event Handles
        /// <summary>
        /// A delete on the left grid adds that row to the selection. Only the session entry changes
        /// here; dataList keeps the list loaded in Page_Load.
        /// </summary>
        protected void grid1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e) 
        {
            var ids = GetRecordIDsInAList();
            Guid keyId;
            string key;

            key = e.Keys[0].ToString();
            keyId = Guid.Empty;
            if (Guid.TryParse(key, out keyId))
            {
                // Because this is a HashSet, adding an ID that is already selected leaves the
                // selection unchanged.
                ids.Add(keyId);

                // Re-fetches the full selection by ID so the stored list carries complete records
                // and the same field descriptors as the other lists.
                OpportunityList newData = 
                    (OpportunityList)Framework.Opportunities.GetOpportunitiesByID(new SortCriteria[0], ids.ToArray());

                PrepareFieldDescriptors(newData);
                this.ACTSessionManager.ACTSession["BackupDataList"] = newData;
            }
            // Cancelled so the grid does not try to delete from its data source; a key that is not
            // a GUID changes nothing but is still cancelled.
            e.Cancel = true;
        }

        protected void grid2_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
        {
            var ids = GetRecordIDsInAList();
            Guid keyId;
            string key;

            key = e.Keys[0].ToString();
            keyId = Guid.Empty;
            if (Guid.TryParse(key, out keyId))
            {
                // Removing an ID that is not in the set is a no-op, so the re-fetched list equals
                // the current one.
                ids.Remove(keyId);

                OpportunityList newData =
                    (OpportunityList)Framework.Opportunities.GetOpportunitiesByID(new SortCriteria[0], ids.ToArray());

                PrepareFieldDescriptors(newData);
                this.ACTSessionManager.ACTSession["BackupDataList"] = newData;
            }
            e.Cancel = true;
        }

        protected void SearchCallback_Callback(object sender, CallbackEventArgs e)
        {
            string param = (string)e.Parameter; //the serch string from the client
            RefreshData(param);
        }

        /// <summary>
        /// An empty or null search resets the left grid to all opportunities. Otherwise the search
        /// builds a single criterion on the OPPName field and replaces only the left list, leaving
        /// the selection untouched.
        /// </summary>
        private void RefreshData(string searchValue)
        {
            OpportunityList ol;

            CriteriaColumn criteriaColumn;
            if (string.IsNullOrEmpty(searchValue))
            {
                RefreshGridview(true);
                return;
            }

            ol = null;
            var fd = Framework.Opportunities.GetOpportunityFieldDescriptor("OPPName", default(FieldNameType));
            criteriaColumn = Framework.Lookups.GetCriteriaColumn(fd);
            List<Criteria> crit = new List<Criteria>();
            // The operator and logical operator are the enum defaults, and the search text is the
            // criterion value.
            crit.Add(new Criteria(default(LogicalOperator), 0, 0, criteriaColumn, default(OperatorEnum), searchValue));

            ol = (OpportunityList)Framework.Lookups.LookupOpportunitiesReplace(crit.ToArray()).GetOpportunities(new SortCriteria[0]);
            PrepareFieldDescriptors(ol);
            availableList = ol;
            // Saved so the next postback's Page_Load binds the filtered list instead of the full
            // one.
            this.ACTSessionManager.ACTSession["ContactsDataListOverride"] = availableList;
            BindList();

       }


        /// <summary>
        /// handles data on the right side of he form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grid2_CustomCallback(object sender, ASPxGridViewCustomCallbackEventArgs e)
        {
            int row;

            // A non-numeric parameter throws here, while a null string converts to 0 and so clears
            // the selection.
            row = Convert.ToInt32((string)e.Parameters);

            switch (row)
            {

                // 0 clears the selection, 1 copies the whole left list into it, and any other
                // value does nothing.
                case 0:
                    dataList = null;
                    RefreshGridview(false);
                    break;

                case 1:
                    // Both fields then reference the same list object, so the right grid shows
                    // exactly what the left grid currently shows.
                    dataList = availableList;
                    RefreshGridview(false);
                    break;
            }
        }


        protected void ButtonOK_Click(object sender, EventArgs e)
        {
            // Marks the hidden field so the value is posted back with the rendered page.
            pageRefresh.Value = "true";
        }


        protected void ButtonAdd_Click(object sender, EventArgs e)
         {
        }

        /// <summary>
        /// Rebinds both grids, each in its own try block so a failure in one still lets the other
        /// bind and gets logged. KeyFieldName uses the same name as the key descriptor added in
        /// PrepareFieldDescriptors, which is what e.Keys[0] in the delete handlers reads.
        /// </summary>
        private void BindList()
        {
            try
            {

                // Only the left grid is wrapped in BeginUpdate, matched by the EndUpdate in the
                // finally block.
                ASPxGridView1.BeginUpdate();
                try
                {
                    ASPxGridView1.Columns.Clear();
                    ASPxGridView1.AutoGenerateColumns = true;
                    ASPxGridView1.DataSource = availableList;
                    ASPxGridView1.KeyFieldName = Strings.Guid;
                    ASPxGridView1.DataBind();
                }
                catch (Exception Ex)
                {
                    Logger.GetInstance.Log(Strings.Error + Ex.ToString(), LogLevel.ERROR);
                }
                try
                {

                    ASPxGridView2.Columns.Clear();
                    ASPxGridView2.AutoGenerateColumns = true;
                    ASPxGridView2.DataSource = dataList;
                    ASPxGridView2.KeyFieldName = Strings.Guid;
                    ASPxGridView2.DataBind();

                    StoreSelectedValues();



                }
                catch (Exception Ex)
                {
                    Logger.GetInstance.Log(Strings.Error + Ex.ToString(), LogLevel.ERROR);
                }

                RefreshGrid();
            }
            catch (Exception)
            {} //no logging error code if could not find and add xgridview cols

            finally {
                // EndUpdate is guarded so an exception from it cannot escape the finally block.
                try
                {
                    ASPxGridView1.EndUpdate();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Replaces a list's descriptors with exactly two: the opportunity name and a GUID key
        /// descriptor that has no underlying field. A null list is ignored.
        /// </summary>
        private void PrepareFieldDescriptors(OpportunityList ol)
        {
            if (ol == null)
                return;

            OpportunityFieldDescriptor nameField =
                Framework.Opportunities.GetOpportunityFieldDescriptor("OPPName", default(FieldNameType));
            // Clearing first keeps repeated calls on the same list from stacking duplicate
            // descriptors.
            ol.FieldDescriptors.Clear();
            AddFieldDescriptor(ol, nameField);

            // Its field is null, so RefreshGrid never makes a visible column for it, yet the grids
            // can still use it as their key.
            CustomActPropertyDescriptor keyDescriptor =
                new CustomActPropertyDescriptor(Strings.Guid, null, NonStandardFieldType.ID, typeof(Guid), typeof(Guid));
            ol.FieldDescriptors.Add(keyDescriptor);
        }

        private void AddFieldDescriptor(OpportunityList ol, MutableEntityFieldDescriptor field)
        {
            CustomActPropertyDescriptor descriptor =
                new CustomActPropertyDescriptor(field.DisplayName, field, NonStandardFieldType.None, field.PropertyType, field.ComponentType);
            ol.FieldDescriptors.Add(descriptor);
        }

        /// <summary>
        /// Builds one visible column per descriptor that has a field, named "Table.Column". Both
        /// grids take their columns from the left list's descriptors.
        /// </summary>
        private void RefreshGrid()
        {
            GridViewDataColumn col1;
            GridViewDataColumn col2;
            if (availableList == null)
                return;

            ASPxGridView1.Columns.Clear();
            ASPxGridView2.Columns.Clear();

            foreach (CustomActPropertyDescriptor fieldDescriptor in availableList.FieldDescriptors)
            {
                // Skips the key descriptor, so in practice only the name column is added.
                if (fieldDescriptor.field == null)
                    continue;

                col1 = new GridViewDataColumn();
                col1.Name = "";
                col1.FieldName = fieldDescriptor.field.TableName + "." + fieldDescriptor.field.ColumnName;
                col1.Visible = true;
                ASPxGridView1.Columns.Add(col1);

                // When nothing is selected, the right grid is left with no columns.
                if (dataList == null)
                    continue;

                col2 = new GridViewDataColumn();
                col2.Name = "";
                col2.FieldName = fieldDescriptor.field.TableName + "." + fieldDescriptor.field.ColumnName;
                col2.Visible = true;
                ASPxGridView2.Columns.Add(col2);
            }
           
        }


        #endregion //Event Handlers

        #region WebMethods

        /// <summary>
        /// EnableSession is needed for this static method to reach HttpContext.Current.Session.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static string GetSelectedRecordIDs()
        {
            HttpSessionState session = HttpContext.Current?.Session;
            // Returns an empty string both when there is no session and when no ID string has been
            // stored yet.
            if (session == null)
                return "";
            return session[SelectedValuesSessionKey] as string ?? "";
        }
        #endregion //WebMethods
    }
}
