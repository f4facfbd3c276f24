/*
 * Lets a user pick contacts with two DevExpress grids: the left grid lists all contacts or the
 * latest search result, and the right grid lists the chosen ones. Both lists are kept in the Act
 * session under "AllContacts" and "ContactList". Every postback or callback rebinds the grids from
 * there, while only the first request loads all contacts from the database. Row-delete events on
 * the grids act as add and remove actions that rebuild the chosen list by ID, and a custom
 * callback clears or fills that list. The chosen IDs are also kept as a text string in the ASP.NET
 * session, which a static web method returns to client script.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Entities;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using ValroTix.Lang;
using ValroTix.Utilities;
using ValroTix.Web.Shared;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DevExpress.Web;

#endregion

namespace ValroTix.Web.Controls
{
    public class ContactPicker : Act.Web.Framework.Page
    {
        #region Declarations

        /// <summary>
        /// Act framework taken from the session manager in Page_Load. Every database call in this
        /// class goes through it, and event handlers rely on Page_Load having set it first.
        /// </summary>
        ActFramework framework;

        /// <summary>
        /// Contacts shown in the left grid, either the full list or the latest search result;
        /// mirrors the session key "AllContacts".
        /// </summary>
        private ContactList allContacts = null;

        /// <summary>
        /// Contacts shown in the right grid; mirrors the session key "ContactList" and may be null
        /// when nothing is chosen.
        /// </summary>
        private ContactList selectedContacts = null;

        /// <summary>
        /// Static so that the static web method can read it. It reaches the current request's
        /// session through HttpContext, and it returns an empty string when nothing has been
        /// stored.
        /// </summary>
        private static String allItems
        {
            get { return (HttpContext.Current.Session["ContactPicker.SelectedRecordIDs"] as String) ?? ""; }
            set { HttpContext.Current.Session["ContactPicker.SelectedRecordIDs"] = value; }
        }

        private string clientVariable = "";

        private string oldVar = "";

        /// <summary>
        /// Hidden input whose value the OK handler sets to "1"; it is posted with the form and
        /// rendered back to the browser.
        /// </summary>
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

        #endregion

        #region "Page Events"

        #region "protected void Page_PreInit(object sender, EventArgs e)"

        /// <summary>
        ///     Page PreInit
        /// </summary>
        /// <param name="sender">
        ///     Sender Object
        /// </param>
        /// <param name="e">
        ///     EventArgs param
        /// </param>
        protected void Page_PreInit(object sender, EventArgs e)
        {
            // The DevExpress global theme has to be set in PreInit, before the controls are built.
            // With no "Theme" entry in the session, the null-conditional call yields null.
            DevExpress.Web.ASPxWebControl.GlobalTheme = this.ACTSessionManager.ACTSession["Theme"]?.ToString();
        }

        #endregion


        #region "protected void Page_Init(object sender, EventArgs e)"

        /// <summary>
        ///     Page Init
        /// </summary>
        /// <param name="sender">
        ///     Sender Object
        /// </param>
        /// <param name="e">
        ///     EventArgs param
        /// </param>
        protected void Page_Init(object sender, EventArgs e)
        {
        }

        #endregion


        #region "protected void Page_Load(object sender, EventArgs e)"

        /// <summary>
        ///     Page Load
        /// </summary>
        /// <param name="sender">
        ///     Sender Object
        /// </param>
        /// <param name="e">
        ///     EventArgs param
        /// </param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs first on every request, so the culture and captions are in place before any
            // grid is bound.
            LoadStrings();

            framework = (ActFramework)this.ACTSessionManager.Framework;

            // Postbacks and callbacks rebind both grids from the session lists instead of querying
            // the database. This is how results that earlier handlers stored only in the session
            // reach the grids.
            if (Page.IsPostBack || Page.IsCallback)
            {
                allContacts = (ContactList)this.ACTSessionManager.ACTSession["AllContacts"];
                selectedContacts = (ContactList)this.ACTSessionManager.ACTSession["ContactList"];

                ASPxGridView1.DataSource = allContacts;
                ASPxGridView1.DataBind();
                ASPxGridView2.DataSource = selectedContacts;
                ASPxGridView2.DataBind();

                // Rebuilds the ID string from scratch. For two chosen contacts with IDs A and B,
                // it becomes "A, B, " with the trailing separator included.
                allItems = "";
                if (selectedContacts != null)
                {
                    foreach (Entity anEntity in selectedContacts)
                    {
                        allItems = allItems + anEntity.ID + ", ";
                    }
                }

                // Replaces the grid columns with explicit ones built from the descriptors of the
                // all-contacts list.
                BindColumnData(true);
            }
            else
            {
                // First request: keeps any selection already in the session and loads the full
                // contact list from the database.
                selectedContacts = (ContactList)this.ACTSessionManager.ACTSession["ContactList"];
                GetContactList(true);
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Page method for client script. EnableSession is needed because allItems reads the
        /// session, and it returns the ID string built by the last bind.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static string GetSelectedRecordIDs()
        {
            return allItems;
        }

        #region "Methods"

        /// <summary>
        ///     Binds the contact lists to the grids.
        /// </summary>
        private void BindData()
        {
            try
            {
                // Only the left grid is wrapped in BeginUpdate/EndUpdate; the finally block closes
                // it even if a bind fails.
                ASPxGridView1.BeginUpdate();

                // Each grid binds inside its own try, so a failure in one grid is logged and the
                // other is still bound.
                try
                {
                    ASPxGridView1.Columns.Clear();
                    ASPxGridView1.DataSource = allContacts;
                    ASPxGridView1.AutoGenerateColumns = true;
                    // Row keys come from the ID descriptor that AddDataToColumns appends; the
                    // delete handlers read this key from Keys[0].
                    ASPxGridView1.KeyFieldName = "ID";
                    ASPxGridView1.DataBind();
                }
                catch (Exception ax)
                {
                    ValroTix.Utilities.Logger.GetInstance.Log("ac.ASPxGridView1>>" + ax.ToString(), LogLevel.Error);
                }

                try
                {
                    ASPxGridView2.Columns.Clear();
                    ASPxGridView2.DataSource = selectedContacts;
                    ASPxGridView2.AutoGenerateColumns = true;
                    ASPxGridView2.KeyFieldName = "ID";
                    ASPxGridView2.DataBind();

                    // Kept in step with the right grid so that GetSelectedRecordIDs matches what
                    // is shown.
                    allItems = "";
                    if (selectedContacts != null)
                    {
                        foreach (Entity anEntity in selectedContacts)
                        {
                            allItems = allItems + anEntity.ID + ", ";
                        }
                    }
                }
                catch (Exception ax)
                {
                    ValroTix.Utilities.Logger.GetInstance.Log("ac.ASPxGridView2>>" + ax.ToString(), LogLevel.Error);
                }

                // Runs after AutoGenerateColumns and swaps the generated columns for the explicit
                // name and company columns.
                BindColumnData(true);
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
        } // BindData()

        /// <summary>
        ///     Sets the culture and loads the captions.
        /// </summary>
        private void LoadStrings()
        {
            var languageselector = LanguageSelector.GetInstance();
            // The culture is set before the Strings resources are read, so the captions come out
            // in the selected language.
            languageselector.SetCurrentCulture();

            lblSearch.InnerText = Strings.ContactPicker_LoadStrings_Search;
            lblContactList.InnerText = Strings.ContactPicker_LoadStrings_Contact_List;
            lblSelected.InnerText = Strings.ContactPicker_LoadStrings_Selected_Contacts;

            btnOK.Text = Strings.WCAPTION_OK;
            btnCancel.Text = Strings.WCAPTION_Cancel;
        }

        /// <summary>
        ///     To retrive complete contact list
        /// </summary>
        /// <param name="reload">
        ///     Loads all contacts from the database instead of the session.
        /// </param>
        private void GetContactList(bool reload = false)
        {
            ContactList contacts = null;

            // With reload set, the contacts come from the database. Otherwise the last list stored
            // in the session is reused, which may be a search result or null.
            if (reload)
            {
                contacts = (ContactList)this.framework.Contacts.GetContacts(new SortCriteria[0]);
            }
            else
            {
                contacts = (ContactList)this.ACTSessionManager.ACTSession["AllContacts"];
            }

            // Descriptors must be set before binding, because BindColumnData casts each descriptor
            // of the list to CustomActPropertyDescriptor.
            this.AddDataToColumns(contacts);
            this.allContacts = contacts;

            // Both lists are written back so that later postbacks and callbacks find them; a null
            // selection is stored as null.
            this.ACTSessionManager.ACTSession["AllContacts"] = this.allContacts;
            this.ACTSessionManager.ACTSession["ContactList"] = this.selectedContacts;

            // When both fields point at the same list (after select-all), this clears and re-adds
            // the same four descriptors, leaving the list as it was.
            this.AddDataToColumns(this.selectedContacts);
            this.BindData();
        }

        // Method to Get the IDs of the selected Contact records
        private HashSet<Guid> PopulateContactIDs() 
        {
            // Uses a set, so a contact that is already chosen is not added twice. Returns an empty
            // set when nothing is chosen.
            HashSet<Guid> recordIDs = new HashSet<Guid>();
            if (selectedContacts != null)
            {
                foreach (Entity anEntity in selectedContacts)
                    recordIDs.Add(anEntity.ID);
            }
            return recordIDs;
        }

        /// <summary>
        /// Deleting a row in the left grid works as an add action. The row's ID joins the current
        /// selection, and the selection is then reloaded from the database by ID.
        /// </summary>
        protected void grid1_RowDeleting(object s, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
        {
            HashSet<Guid> recordIDs = PopulateContactIDs();
            string deletingrow= e.Keys[0].ToString();
            Guid rowGuid = Guid.Empty;
            // A key that is not a Guid leaves the selection as it was, but the delete is still
            // cancelled below.
            if (Guid.TryParse(deletingrow, out rowGuid)) { 
                recordIDs.Add(rowGuid);

                ContactList contacts = (ContactList)framework.Contacts.GetContactsByID(new SortCriteria[0], recordIDs.ToArray());
                this.AddDataToColumns(contacts);
                // Only the session is updated here; the right grid shows the new list when the
                // next request rebinds it in Page_Load.
                this.ACTSessionManager.ACTSession["ContactList"] = contacts;
            }

            // Cancelling stops the grid from deleting the row from its data source, so the row
            // stays in the left grid.
            e.Cancel = true;
        }

        /// <summary>
        /// Deleting a row in the right grid removes that contact from the selection. The list is
        /// reloaded using the remaining IDs and stored in the session in the same way.
        /// </summary>
        protected void grid2_RowDeleting(object a, DevExpress.Web.Data.ASPxDataDeletingEventArgs b)
        {
            HashSet<Guid> recordIDs = PopulateContactIDs();
            string deletingrow= b.Keys[0].ToString();
            Guid rowGuid = Guid.Empty;
            if (Guid.TryParse(deletingrow, out rowGuid)) { 
                recordIDs.Remove(rowGuid);

                ContactList contacts = (ContactList)framework.Contacts.GetContactsByID(new SortCriteria[0], recordIDs.ToArray());
                this.AddDataToColumns(contacts);
                this.ACTSessionManager.ACTSession["ContactList"] = contacts;
            }

            b.Cancel = true;
        }

        protected void SearchCallback_Callback(object sender, CallbackEventArgs e)
        {
            this.SearchContacts(e.Parameter);
        }

        private void SearchContacts(string parameters)
        {
            // An empty search shows all contacts again through a fresh database load.
            if (string.IsNullOrEmpty(parameters))
            {
                this.GetContactList(true);
            }
            else
            {
                ContactList contacts = null;

                Act.Framework.Contacts.ContactFieldDescriptor fieldDescriptor =
                    (Act.Framework.Contacts.ContactFieldDescriptor)(this.framework.Contacts.GetContactFieldDescriptor("contact_FirstName", FieldNameType.Standard));

                Act.Framework.Contacts.ContactFieldDescriptor fieldDescriptor1 =
                    (Act.Framework.Contacts.ContactFieldDescriptor)(this.framework.Contacts.GetContactFieldDescriptor("contact_LastName", FieldNameType.Standard));

                Act.Framework.Contacts.ContactFieldDescriptor fieldDescriptor2 =
                    (Act.Framework.Contacts.ContactFieldDescriptor)(this.framework.Contacts.GetContactFieldDescriptor("contact_Company", FieldNameType.Standard));

                CriteriaColumn actCriteria = (CriteriaColumn)this.framework.Lookups.GetCriteriaColumn(fieldDescriptor);
                CriteriaColumn actCriteria1 = (CriteriaColumn)this.framework.Lookups.GetCriteriaColumn(fieldDescriptor1);
                CriteriaColumn actCriteria2 = (CriteriaColumn)this.framework.Lookups.GetCriteriaColumn(fieldDescriptor2);

                // Matches contacts whose first name, last name or company equals the search text
                // exactly. The first two criteria are joined with Or and the last one ends the
                // chain, so "Smith" finds a contact whose last name is Smith but not one named
                // Smithson.
                List<Criteria> actCriteriaList = new List<Criteria>();
                actCriteriaList.Add(new Criteria(LogicalOperator.Or, 0, 0, actCriteria, OperatorEnum.Equal, parameters));
                actCriteriaList.Add(new Criteria(LogicalOperator.Or, 0, 0, actCriteria1, OperatorEnum.Equal, parameters));
                actCriteriaList.Add(new Criteria(LogicalOperator.End, 0, 0, actCriteria2, OperatorEnum.Equal, parameters));

                // The lookup result replaces the left grid's list; the selection is left
                // untouched.
                contacts = (ContactList)(this.framework.Lookups.LookupContactsReplace(actCriteriaList.ToArray(), true, true).GetContacts(new SortCriteria[0]));

                this.AddDataToColumns(contacts);
                this.allContacts = contacts;
                this.ACTSessionManager.ACTSession["AllContacts"] = this.allContacts;
                this.BindData();
            }
        }

        protected void grid2_CustomCallback(object sender, ASPxGridViewCustomCallbackEventArgs e)
        {
            // Parameter 0 clears the selection, and 1 makes the selection the whole current left
            // list. Other numbers do nothing, and non-numeric text makes Convert.ToInt32 throw.
            int refreshType = Convert.ToInt32(e.Parameters);

            switch (refreshType)
            {
                case 0:
                    // The null selection is written to the session by GetContactList, and no
                    // right-grid columns are built while it stays null.
                    this.selectedContacts = null;
                    this.GetContactList(false);
                    break;
                case 1:
                    // Both fields then refer to the same list object. When a search is active, the
                    // search result becomes the selection, not every contact in the database.
                    this.selectedContacts = this.allContacts;
                    this.GetContactList(false);
                    break;
            }
        }

        protected void ButtonOK_Click(object sender, EventArgs e)
        {
            // Only sets the hidden field; the selection itself has already been stored in the
            // session by the grid handlers.
            pageRefresh.Value = "1";
        }

        protected void ButtonAdd_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        ///     Replaces the field descriptors of the list with the name, company and ID fields.
        /// </summary>
        private void AddDataToColumns(ContactList list)
        {
            // Null lists, such as an empty selection, are skipped.
            if (list == null)
            {
                return;
            }

            Act.Framework.Contacts.ContactFieldDescriptor fieldDescriptor =
                (Act.Framework.Contacts.ContactFieldDescriptor)(this.framework.Contacts.GetContactFieldDescriptor("contact_FirstName", FieldNameType.Standard));

            Act.Framework.Contacts.ContactFieldDescriptor fieldDescriptor1 =
                (Act.Framework.Contacts.ContactFieldDescriptor)(this.framework.Contacts.GetContactFieldDescriptor("contact_LastName", FieldNameType.Standard));

            Act.Framework.Contacts.ContactFieldDescriptor fieldDescriptor2 =
                (Act.Framework.Contacts.ContactFieldDescriptor)(this.framework.Contacts.GetContactFieldDescriptor("contact_Company", FieldNameType.Standard));

            // Clearing first stops repeated calls on the same list from stacking duplicate
            // descriptors.
            list.FieldDescriptors.Clear();

            this.AddDataToColumn(list, fieldDescriptor);
            this.AddDataToColumn(list, fieldDescriptor1);
            this.AddDataToColumn(list, fieldDescriptor2);

            // The ID descriptor has no field, so BindColumnData skips it and no ID column is
            // shown. It still serves as the grids' key field.
            CustomActPropertyDescriptor idDescriptor = new CustomActPropertyDescriptor("ID", (MutableEntityFieldDescriptor)null, NonStandardFieldType.ID, typeof(Guid), typeof(Guid));
            list.FieldDescriptors.Add(idDescriptor);
        }

        private void AddDataToColumn(ContactList list, Act.Framework.Contacts.ContactFieldDescriptor fieldDescriptor)
        {
            // Wraps the Act field so that the list exposes it as a column under the field's
            // display name.
            CustomActPropertyDescriptor descriptor = new CustomActPropertyDescriptor(fieldDescriptor.DisplayName, fieldDescriptor, NonStandardFieldType.None, fieldDescriptor.PropertyType, fieldDescriptor.ComponentType);
            list.FieldDescriptors.Add(descriptor);
        }

        /// <summary>
        /// The column layout for both grids comes from the descriptors of the all-contacts list.
        /// The right grid gets columns only when a selection exists.
        /// </summary>
        private void BindColumnData(bool refresh = true)
        {
            if (this.allContacts == null)
            {
                return;
            }

            this.ASPxGridView1.Columns.Clear();
            this.ASPxGridView2.Columns.Clear();

            foreach (CustomActPropertyDescriptor adataDescriptor in this.allContacts.FieldDescriptors)
            {
                // Skips the appended ID descriptor and any other descriptor without a backing
                // field.
                if (adataDescriptor.field == null)
                {
                    continue;
                }

                DevExpress.Web.GridViewDataColumn addColumn = new DevExpress.Web.GridViewDataColumn();
                addColumn.Name = "";
                // Columns bind through the field's table and column names joined by a dot, not
                // through its display name.
                addColumn.FieldName = adataDescriptor.field.TableName + "." + adataDescriptor.field.ColumnName;
                addColumn.Visible = true;
                this.ASPxGridView1.Columns.Add(addColumn);

                if (this.selectedContacts == null)
                {
                    continue;
                }

                DevExpress.Web.GridViewDataColumn selectedColumn = new DevExpress.Web.GridViewDataColumn();
                selectedColumn.Name = "";
                selectedColumn.FieldName = adataDescriptor.field.TableName + "." + adataDescriptor.field.ColumnName;
                selectedColumn.Visible = true;
                this.ASPxGridView2.Columns.Add(selectedColumn);
            }
        }
        #endregion
    }
}
