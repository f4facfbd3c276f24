/*
 * Shows a pop-up grid of custom sub-entity records for one custom table, named by the "tbn"
 * request value, so the user can pick a parent record. Page_Load reads the framework, the
 * TableManager and per-table entity lists from the session, then calls LoadData. LoadData collects
 * the record IDs linked to whichever entity kind cbLinkType selects and fetches those records. It
 * builds property descriptors from the saved or default column preferences and assigns the result
 * to DataSource, which binds the grid and creates one column per field. The focused row is kept in
 * the session under "DataSource" plus the table name, and btnSaveColumns_Click stores new column
 * preferences and reloads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Act.Framework;
using Act.Framework.ComponentModel;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.Entities;
using Act.Shared.Collections;
using Act.Web.Framework.Core;
using DevExpress.Web;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.Utilities;
using ValroTix.Web.Shared;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using System.Data;

namespace ValroTix.Web.Controls
{
    using Logger = ValroTix.Utilities.Logger;
    public class ParentPicker : Act.Web.Framework.Page
    {
        /// <summary>
        /// Custom-table fields of this type are skipped in GetFieldDescriptor when their display
        /// name is also listed in the schema's PictureFields.
        /// </summary>
        private const FieldDataType PictureFieldDataType = (FieldDataType)5;

        /// <summary>
        /// Fields whose ACTFieldType is in this set are exposed to the grid as DateTime? rather
        /// than their own property type.
        /// </summary>
        private static readonly FieldDataType[] NullableDateFieldDataTypes =
        {
            (FieldDataType)10, (FieldDataType)11, (FieldDataType)12, (FieldDataType)13
        };

        ActFramework actFramework;
        Logger logger;
        string tableName = "";
        /// <summary>
        /// The list currently bound to the grid; the DataSource setter assigns it, and on postbacks
        /// Page_Load reloads it from the session.
        /// </summary>
        CustomSubEntityList customSubEntityList = null;
        /// <summary>
        /// LoadData creates a new instance on each request, fills it with the fetched records, and
        /// then hands it to DataSource.
        /// </summary>
        CustomSubEntityList myCustomSubEntityList = null;
        CustomTable customTable;
        /// <summary>
        /// Built in Page_Load for the table's CustomEntityDescriptor and used to fetch both linked
        /// sub-entities and records by ID.
        /// </summary>
        CustomSubEntityManager<CustomSubEntity> customSubEntityManager;
        /// <summary>
        /// Page_Load assigns this field from the session on every request, and all later reads
        /// depend on that assignment.
        /// </summary>
        private TableManager tableManager;
        EntityList myContactList;
        EntityList myCompanyList;
        EntityList myGroupList;
        EntityList myOpportuniyList;
        /// <summary>
        /// True when the "mode" request value is exactly "custom"; on the first request this hides
        /// the link-type selector and lists every custom record.
        /// </summary>
        private bool customOnlyMode;

        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected UpdatePanel updatePanel;
        protected HiddenField CurrentTableName;
        protected HiddenField HiddenField1;
        protected System.Web.UI.WebControls.Button btnSaveColumns;
        protected HtmlGenericControl lblShowRecords;
        protected ASPxComboBox cbLinkType;
        protected ASPxButton btnCustomizeColumns;
        protected ASPxGridView ASPxGridView1;
        protected System.Web.UI.WebControls.Button btnCancel;
        protected System.Web.UI.WebControls.Button btnOK;

        public ParentPicker()
        {
            this.logger = Logger.GetInstance;
        }

        public CustomSubEntityList DataSource
        {
            get { return customSubEntityList; }
            // Setting the value stores the list in the session under the fixed key "DataSource",
            // which the postback branch of Page_Load reads back. It then rebinds the grid and
            // rebuilds its columns.
            set
            {
                customSubEntityList = value;
                ACTSessionManager.ACTSession["DataSource"] = customSubEntityList;
                BindGridColumns();
            }
        }

        /// <summary>
        ///     Loads the property descriptors of the configured columns into the list.
        /// </summary>
        private void LoadColumns(CustomSubEntityList list)
        {
            // Returns without changes when there is no list or Page_Load found no custom table
            // matching the table name.
            if (list == null || this.customTable == null)
            {
                return;
            }

            // Clearing first means the descriptors come only from the current preferences, so
            // columns removed from the preferences no longer appear.
            list.PropertyDescriptorList.Clear();
            TableSchemaSettings schema = tableManager.Schema.GetSchemaSettingsByTableName(this.tableName);
            // Preferences are stored per table name, the ParentPicker grid kind, the database and
            // the logged-on user, so each user keeps a separate column layout for each table.
            var preferences = (GirdColumnPreferences)new ColumnSettingsManager(this.tableName, GridLinkType.ParentPicker,
                    actFramework.CurrentDatabase, actFramework.CurrentUser.UserLogOn)
                .LoadConfig();

            // Load Default columns if needed.
            if (preferences == null || preferences.Columns.Count == 0)
            {
                // When nothing has been saved, or an empty list was saved, the schema's default
                // field settings are used for this request only and are not written back.
                preferences = new GirdColumnPreferences();
                preferences.Columns = schema.DefaultFieldSettings;
            }

            foreach (var customizeColumn in preferences.Columns)
            {
                var field = GetFieldDescriptor(customizeColumn);
                if (field == null)
                {
                    continue;
                }

                CustomWebPropertyDescriptor myProp = null;
                FieldLinkType linktype = FieldLinkType.Normal;

                // Check if this field is an activity
                string flds = schema.ActivityFields.Keys
                    .Where(p => p.ToLower() == field.DisplayName.ToLower()).FirstOrDefault();
                // A display name matching a key in ActivityFields, ignoring case, gives the column
                // the Action link type; every other column stays Normal.
                if (!string.IsNullOrEmpty(flds))
                {
                    linktype = FieldLinkType.Action;
                }

                // A property name such as "Contact.Name" has its dots removed and becomes
                // "ContactName", which is also the FieldName that CreateGridColumns gives the grid
                // column.
                if (NullableDateFieldDataTypes.Contains(field.ACTFieldType))
                {
                    myProp = new CustomWebPropertyDescriptor(
                        customizeColumn.FieldName.Replace(".", ""), field,
                        customizeColumn.RecordType, typeof(DateTime?),
                        field.ComponentType, linktype);
                }
                else
                {
                    myProp = new CustomWebPropertyDescriptor(
                        customizeColumn.FieldName.Replace(".", ""), field,
                        customizeColumn.RecordType, field.PropertyType,
                        field.ComponentType, linktype);
                }

                list.PropertyDescriptorList.Add(myProp);
            }

            // The ordinal descriptor is created with a null field, so CreateGridColumns shows no
            // column for it, but BindGridColumns uses it as the grid's key field.
            var myproperty = new CustomWebPropertyDescriptor(
                "CustomEntityOrdinal", (MutableEntityFieldDescriptor)null,
                CRecordType.CustomTable, typeof(Guid),
                typeof(Guid), FieldLinkType.Normal);
            myCustomSubEntityList.PropertyDescriptorList.Add(myproperty);
        }

        /// <summary>
        ///     Finds the field descriptor that matches a configured column.
        /// </summary>
        private MutableEntityFieldDescriptor GetFieldDescriptor(CustomizeColumnsObject customizeColumn)
        {
            List<MutableEntityFieldDescriptor> fields = null;
            TableSchemaSettings schema = tableManager.Schema.GetSchemaSettingsByTableName(this.tableName);

            // The column's record type selects the field list it is matched against: the custom
            // table's own fields, or the contact, group, company or opportunity fields from the
            // TableManager.
            if (customizeColumn.RecordType == CRecordType.CustomTable)
            {
                fields = this.customTable.CustomFields;
            }
            else if (customizeColumn.RecordType == CRecordType.ContactTable)
            {
                fields = tableManager.ContactFields;
            }
            else if (customizeColumn.RecordType == CRecordType.GroupTable)
            {
                fields = tableManager.GroupFields;
            }
            else if (customizeColumn.RecordType == CRecordType.CompanyTable)
            {
                fields = tableManager.CompanyFields;
            }
            else if (customizeColumn.RecordType == CRecordType.OpportunityTable)
            {
                fields = tableManager.OpportunityFields;
            }

            foreach (var field in fields)
            {
                // The picture filter applies only to custom-table columns, so a contact field with
                // the same name and type is still matched.
                if (customizeColumn.RecordType == CRecordType.CustomTable
                    && field.ACTFieldType == PictureFieldDataType
                    && schema.PictureFields.Keys.Contains(field.DisplayName))
                {
                    continue;
                }

                // Names are compared case-insensitively, so a saved column "company" matches a
                // field with the display name "Company", and the first field that matches is
                // returned.
                if (field.DisplayName.ToLower() == customizeColumn.FieldName.ToLower())
                {
                    return field;
                }
            }

            // A null result makes LoadColumns leave this column out, for example when a saved
            // column names a field that has since been removed.
            return null;
        }

        /// <summary>
        ///     Binds the grid columns.
        /// </summary>
        private void BindGridColumns()
        {
            object fieldValue = null;
            try
            {
                // BeginUpdate is paired with the EndUpdate in the finally block, so the grid
                // leaves its update state even when binding or column creation throws.
                ASPxGridView1.BeginUpdate();
                try
                {
                    ASPxGridView1.AutoGenerateColumns = false;
                    // Columns are built by hand from the property descriptors because automatic
                    // generation is turned off.
                    ASPxGridView1.DataSource = customSubEntityList;
                    // Matches the "CustomEntityOrdinal" descriptor added in LoadColumns, which
                    // gives each row its key.
                    ASPxGridView1.KeyFieldName = "CustomEntityOrdinal";
                    ASPxGridView1.DataBind();

                    // The focused row is stored in the session right after binding, so a record is
                    // recorded even if the user never changes the focus.
                    fieldValue = ASPxGridView1.GetRow(ASPxGridView1.FocusedRowIndex);

                    // The key is the table name with a fixed prefix, for example
                    // "DataSourceOrders" for a table named "Orders", so pickers for different
                    // tables keep separate selections.
                    WebHelper.AddOrSetSessionVariable(ACTSessionManager.ACTSession, "DataSource" + this.tableName, fieldValue);
                }
                catch (Exception ex)
                {
                    // Binding errors are logged, and column creation still runs afterwards.
                    this.logger.Log(Strings.Error_While_Customizing_Fields_For_Grid + ex.ToString(), LogLevel.Error);
                }

                // Exceptions thrown while creating columns are caught by the outer handler and not
                // logged.
                CreateGridColumns();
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

        /// <summary>
        ///     Creates the grid columns from the data source's property descriptors.
        /// </summary>
        private void CreateGridColumns()
        {
            // With no bound list the grid keeps the columns it already has.
            if (customSubEntityList == null)
            {
                return;
            }

            // Existing columns are removed first so that repeated binds on one request do not add
            // duplicate columns.
            ASPxGridView1.Columns.Clear();

            TableSchemaSettings schema = tableManager.Schema.GetSchemaSettingsByTableName(this.tableName);
            ColumnSettingsManager colSettings =
                new ColumnSettingsManager(this.tableName, GridLinkType.ParentPicker,
                    actFramework.CurrentDatabase, actFramework.CurrentUser.UserLogOn);
            // The preferences are loaded again here, with the same empty-list fallback as
            // LoadColumns, but the columns come only from the list's descriptors.
            GirdColumnPreferences preferences = (GirdColumnPreferences)colSettings.LoadConfig();

            if (preferences == null || preferences.Columns.Count == 0)
            {
                preferences = new GirdColumnPreferences();
                preferences.Columns = schema.DefaultFieldSettings;
            }

            foreach (CustomWebPropertyDescriptor property in customSubEntityList.PropertyDescriptorList)
            {
                // Skips descriptors with no field; the "CustomEntityOrdinal" key descriptor is the
                // one built that way.
                if (property.field == null)
                {
                    continue;
                }

                var myGridColumn = new GridViewDataColumn();

                myGridColumn.Name = "";
                // The column's field name is the property descriptor's name, for example
                // "ContactName".
                myGridColumn.FieldName = property.Name;
                // Columns are added in descriptor order, which is the order of the saved or
                // default preferences.
                myGridColumn.Visible = true;
                ASPxGridView1.Columns.Add(myGridColumn);
            }
        }

        /// <summary>
        ///     Loads the data.
        /// </summary>
        private void LoadData()
        {
            // A new list is created on each request, so each load reflects the current selector
            // value and the current session entity lists.
            myCustomSubEntityList = new CustomSubEntityList();

            // The IDs depend on cbLinkType, so on the first request this runs only after Page_Load
            // has set the selected index.
            List<Guid> parentIDs = GetParentEntityIDs();

            // Fetches all records for the collected IDs in one call, with no sort criteria, and
            // adds each one to the new list.
            this.customSubEntityManager.GetCustomEntitiesByID(new SortCriteria[0], parentIDs.ToArray())
                .ToList().ForEach(AddToCustomSubEntityList);

            // The descriptors must be loaded before DataSource is assigned, because assigning it
            // creates the grid columns from those descriptors.
            LoadColumns(myCustomSubEntityList);

            DataSource = myCustomSubEntityList;
        }

        /// <summary>
        ///     Gets the parent entity IDs.
        /// </summary>
        private List<Guid> GetParentEntityIDs()
        {
            // The selected index follows the order of items added in Page_Load: 0 Contact, 1
            // Company, 2 Group, 3 Opportunity, 4 Custom. Any other index returns an empty list.
            List<Guid> ids = new List<Guid>();

            // For each contact in the session list, the IDs of its linked sub-entities are
            // appended. A missing session list gives no IDs.
            if (this.cbLinkType.SelectedIndex == 0)
            {
                if (myContactList != null)
                {
                    foreach (Contact contact in myContactList)
                    {
                        var parentEntityList =
                            this.customSubEntityManager.GetCustomSubEntities(contact,
                                new SortCriteria[0] { });

                        if (parentEntityList != null)
                        {
                            var subids = parentEntityList.Select(x => x.ID).ToList();
                            // Repeated IDs are not removed: two contacts with 3 and 1 linked
                            // records give 4 IDs, and a record linked to both contacts appears
                            // twice.
                            ids = ids.Concat(subids).ToList();
                        }
                    }
                }
            }
            else if (this.cbLinkType.SelectedIndex == 1)
            {
                if (myCompanyList != null)
                {
                    foreach (Company company in myCompanyList)
                    {
                        var parentEntityList =
                            this.customSubEntityManager.GetCustomSubEntities(company,
                                new SortCriteria[0] { });

                        if (parentEntityList != null)
                        {
                            var subids = parentEntityList.Select(x => x.ID).ToList();
                            ids = ids.Concat(subids).ToList();
                        }
                    }
                }
            }
            else if (this.cbLinkType.SelectedIndex == 2)
            {
                if (myGroupList != null)
                {
                    foreach (Group group in myGroupList)
                    {
                        var parentEntityList =
                            this.customSubEntityManager.GetCustomSubEntities(group,
                                new SortCriteria[0] { });

                        if (parentEntityList != null)
                        {
                            var subids = parentEntityList.Select(x => x.ID).ToList();
                            ids = ids.Concat(subids).ToList();
                        }
                    }
                }
            }
            else if (this.cbLinkType.SelectedIndex == 3)
            {
                if (myOpportuniyList != null)
                {
                    foreach (Opportunity opportunity in myOpportuniyList)
                    {
                        var parentEntityList =
                            this.customSubEntityManager.GetCustomSubEntities(opportunity,
                                new SortCriteria[0] { });

                        if (parentEntityList != null)
                        {
                            var subids = parentEntityList.Select(x => x.ID).ToList();
                            ids = ids.Concat(subids).ToList();
                        }
                    }
                }
            }
            else if (this.cbLinkType.SelectedIndex == 4)
            {
                // The Custom choice ignores the session entity lists and takes the IDs of every
                // record in the custom table.
                var parentEntityList =
                    this.customSubEntityManager.GetCustomEntities(new SortCriteria[0] { });

                if (parentEntityList != null)
                {
                    var subids = parentEntityList.Select(x => x.ID).ToList();
                    ids = ids.Concat(subids).ToList();
                }
            }
            return ids;
        }

        /// <summary>
        ///     Applies the theme before the page initializes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">
        ///     The <see cref="System.EventArgs" /> instance containing the event data.
        /// </param>
        protected void Page_PreInit(object sender, EventArgs e)
        {
            // The theme is applied in PreInit, before the DevExpress controls are created and
            // render. It is read from the session key "TablesForACT_Theme".
            ASPxWebControl.GlobalTheme = ACTSessionManager.ACTSession["TablesForACT_Theme"]?.ToString();
        }

        /// <summary>
        ///     Saves the column settings and reloads the page.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">
        ///     The <see cref="System.EventArgs" /> instance containing the event data.
        /// </param>
        public void btnSaveColumns_Click(object sender, EventArgs e)
        {
            // The chosen column list is read from the session key "TablesSerializedData"; this
            // handler does not fill that key.
            List<CustomizeColumnsObject> preferences =
                (List<CustomizeColumnsObject>)ACTSessionManager.ACTSession["TablesSerializedData"];

            ColumnSettingsManager colManager =
                new ColumnSettingsManager(tableName, GridLinkType.ParentPicker, actFramework.CurrentDatabase,
                    actFramework.CurrentUser.UserLogOn);
            GirdColumnPreferences girdPreferences = new GirdColumnPreferences();
            girdPreferences.Columns = preferences;

            // The saved list replaces the whole previous configuration for this table, user and
            // grid kind.
            colManager.SaveConfig(girdPreferences);

            // Redirecting to the current absolute URI keeps the "tbn" and "mode" query values.
            // Passing true ends the current response, so the next request rebuilds the columns
            // from the saved settings.
            string referrer = HttpContext.Current.Request.Url.AbsoluteUri;
            Response.Redirect(referrer, true);
        }

        /// <summary>
        ///     Handles the SelectionChanged event of the ASPxGridView1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">
        ///     The <see cref="System.EventArgs" /> instance containing the event data.
        /// </param>
        protected void ASPxGridView1_SelectionChanged(object sender, EventArgs e)
        {
            // The row at the focused index, not a set of checked rows, is stored under the same
            // per-table key that BindGridColumns writes.
            object fieldValue = ASPxGridView1.GetRow(ASPxGridView1.FocusedRowIndex);
            WebHelper.AddOrSetSessionVariable(ACTSessionManager.ACTSession, "DataSource" + this.tableName, fieldValue);
        }

        /// <summary>
        ///     Pages the load.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">
        ///     The <see cref="System.EventArgs" /> instance containing the event data.
        /// </param>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.actFramework = ACTSessionManager.Framework;
            // Throws when there is no framework in the session or its user is not logged on.
            if (this.actFramework == null || !this.actFramework.IsLoggedOn)
            {
                throw new Exception("No Table Name Provided");
            }

            // The table name comes from the "tbn" request value and is the suffix of every
            // per-table session key read below.
            this.tableName = (string)WebHelper.GetRequestVariable(this.Page, "tbn");
            string mode = (string)WebHelper.GetRequestVariable(this.Page, "mode");
            this.customOnlyMode = mode == "custom";

            // The TableManager is taken from the ASP.NET Session, not from the ACT session object
            // used for the other values.
            tableManager = (TableManager)Session[Constants.TABLE_MGR];

            this.CurrentTableName.Value = this.tableName;

            // The custom table is matched by name, ignoring case, so "orders" finds a table named
            // "Orders".
            this.customTable =
                tableManager.CustomTables.Where(p => p.Table.Name.ToLower() == this.tableName.ToLower()).FirstOrDefault();

            this.customSubEntityManager =
                this.actFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(
                    (CustomEntityDescriptor)this.customTable.Table);

            // The entity lists are read with "as", so a missing entry or one of another type
            // becomes null and adds no IDs in GetParentEntityIDs.
            this.myContactList =
                WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, "ContactSubList" + this.tableName) as EntityList;
            this.myCompanyList =
                WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, "CompanySubList" + this.tableName) as EntityList;
            this.myGroupList =
                WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, "GroupSubList" + this.tableName) as EntityList;
            this.myOpportuniyList =
                WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, "OpportunitySubList" + this.tableName) as EntityList;

            try
            {
                // Items, pager settings and the selected index are set only on the first request,
                // because DevExpress controls keep them across postbacks.
                if (this.Page.IsPostBack == false)
                {
                    this.cbLinkType.Items.Add("Contact", "Contact");
                    this.cbLinkType.Items.Add("Company", "Company");
                    this.cbLinkType.Items.Add("Group", "Group");
                    this.cbLinkType.Items.Add("Opportunity", "Opportunity");
                    this.cbLinkType.Items.Add("Custom", "Custom");

                    this.ASPxGridView1.SettingsPager.Mode = GridViewPagerMode.ShowPager;
                    this.ASPxGridView1.SettingsPager.PageSize = 15;
                    this.ASPxGridView1.SettingsPager.Position = PagerPosition.Top;
                    this.ASPxGridView1.SettingsPager.PageSizeItemSettings.Visible = true;
                    this.ASPxGridView1.SettingsPager.PageSizeItemSettings.Items = new string[]
                        { "10", "15", "20", "30" };
                    this.ASPxGridView1.SettingsPager.PageSizeItemSettings.ShowAllItem = true;

                    // Contact, index 0, is selected by default. In custom-only mode it is replaced
                    // by index 4 and the selector and its label are hidden.
                    this.cbLinkType.SelectedIndex = 0;

                    if (this.customOnlyMode)
                    {
                        this.lblShowRecords.Visible = false;
                        this.cbLinkType.SelectedIndex = 4;
                        this.cbLinkType.Visible = false;
                    }

                    SetText();
                }
            }
            catch (Exception ex)
            {
                this.logger.Log(Strings.Error_While_Initializing_Custom_Entities + ex.ToString(), LogLevel.Error);
            }

            // LoadData runs on every request, after the selector state is known, and rebinds the
            // grid from freshly fetched records.
            LoadData();

            if (this.Page.IsPostBack)
            {
                // On postback the list just stored by LoadData is read back from the session and
                // bound again.
                customSubEntityList = (CustomSubEntityList)ACTSessionManager.ACTSession["DataSource"];
                this.ASPxGridView1.DataSource = customSubEntityList;
                this.ASPxGridView1.DataBind();
            }
        }

        /// <summary>
        ///     Displays the button captions from the language resources.
        /// </summary>
        private void SetText()
        {
            var strings = LanguageSelector.GetInstance();
            // Sets the current culture before reading the resource strings so that the captions
            // appear in the chosen language.
            strings.SetCurrentCulture();

            btnCustomizeColumns.Text = Strings.ValroTixCustomTableGridView_LoadStrings_Customize_Columns;
            this.btnCancel.Text = Strings.WCAPTION_Cancel;
            this.btnOK.Text = Strings.WCAPTION_OK;
        }

        /// <summary>
        /// Used by LoadData through ForEach; it adds to myCustomSubEntityList, so LoadData must
        /// create that list first.
        /// </summary>
        private void AddToCustomSubEntityList(CustomSubEntity subEntity)
        {
            myCustomSubEntityList.Add(subEntity);
        }
    }
}
