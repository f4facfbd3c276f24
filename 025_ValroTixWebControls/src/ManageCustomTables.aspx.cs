/*
 * Runs a wizard page that creates a new custom table in the Act database, or edits the settings of
 * an existing one when the query string asks for edit mode. Every request first runs
 * InitializeVariables, which requires an administrator, takes the TableManager from session state
 * and looks up the table named by the "tn" parameter. The first non-postback request then fills
 * the localized texts and, in edit mode, loads the saved schema settings into the controls. The
 * DevExpress callback does the real work: it locks the database, creates the sub-entity or renames
 * the existing one, writes the display, icon, tab and child-table settings into the table schema
 * and saves it. Its finally block then unlocks the database and reloads the TableManager. Between
 * requests, state is carried by the posted controls, the posted image field and the session's
 * TableManager rather than by the page's own fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Web.Framework;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.Shared;
using ValroTix.Utilities;
using ValroTix.Web.Shared;

namespace ValroTix.Web.Controls
{
    using Logger = ValroTix.Utilities.Logger;
    /// <summary>
    /// The page's private fields are rebuilt on every request, including callbacks. The callback
    /// therefore depends on Page_Load having run InitializeVariables first in the same request.
    /// </summary>
    public class ManageCustomTables : Page
    {
        /// <summary>
        /// Set from the session's framework in InitializeVariables. The callback uses it to lock
        /// and unlock the database and to create or rename the custom entity.
        /// </summary>
        private ActFramework framework;
        /// <summary>
        /// Shared per session rather than created here. Its CustomTables list and Schema settings
        /// are read on load and changed and saved by the callback.
        /// </summary>
        private TableManager tableManager;
        private Logger logger = Logger.GetInstance;

        /// <summary>
        /// The table matching the "tn" query value, compared case-insensitively. It is null when no
        /// table matches, which is the normal case when creating a new table.
        /// </summary>
        private CustomTable customTable;
        /// <summary>
        /// Assigned only on the first edit-mode load and used to fill the controls. The callback
        /// works on its own local settings object instead.
        /// </summary>
        private TableSchemaSettings tableSchemaSettings;
        /// <summary>
        /// True only when the "centity" query value is exactly "edit". It decides whether the
        /// callback creates a new entity or updates the existing one.
        /// </summary>
        private bool customTableExists;

        /// <summary>
        /// These control fields are bound by ASP.NET to the markup controls with the same IDs, and
        /// the code below reads and writes them directly.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected DevExpress.Web.ASPxCallback ASPxCallback1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenurl;
        /// <summary>
        /// The wizard's tabs. Tab index 2 is hidden when there are too few tables, and the tab
        /// count together with ActiveTabIndex decides whether the begin-process button is enabled.
        /// </summary>
        protected DevExpress.Web.ASPxPageControl pageControl;
        protected DevExpress.Web.ASPxRoundPanel pnlBasicSettings;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblTblName;
        protected DevExpress.Web.ASPxTextBox tbTableName;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnDisplayName;
        protected DevExpress.Web.ASPxTextBox tbDisplayName;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnLogo;
        protected System.Web.UI.HtmlControls.HtmlImage imgLogo;
        protected DevExpress.Web.ASPxRoundPanel pnlAdditionalSettings;
        protected DevExpress.Web.ASPxCheckBox ckbShowInNavbar;
        protected DevExpress.Web.ASPxCheckBox ckbShowAsContactTab;
        protected DevExpress.Web.ASPxCheckBox ckbShowAsGroupTab;
        protected DevExpress.Web.ASPxCheckBox ckbShowAsCompanyTab;
        protected DevExpress.Web.ASPxCheckBox ckbShowAsOppTab;
        protected DevExpress.Web.ASPxButton btnNextPersonal;
        protected DevExpress.Web.ASPxValidationSummary validSummaryPersonal;
        protected DevExpress.Web.ASPxRoundPanel pnlTableLinks;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnSpecifyEntities;
        protected DevExpress.Web.ASPxCheckBox ckbLinkToContacts;
        protected DevExpress.Web.ASPxCheckBox ckbLinkToCompanies;
        protected DevExpress.Web.ASPxCheckBox ckbLinkToGroups;
        protected DevExpress.Web.ASPxCheckBox ckbLinkToOpps;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnNote1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnNote2;
        protected DevExpress.Web.ASPxButton btnBackPersonal;
        protected DevExpress.Web.ASPxButton btnNext2;
        protected DevExpress.Web.ASPxValidationSummary ASPxValidationSummary1;
        protected DevExpress.Web.ASPxRoundPanel pnlChildTable;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblChildHeading;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblChildTableName;
        protected DevExpress.Web.ASPxComboBox cbChildTable;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblParentNote;
        protected DevExpress.Web.ASPxButton ASPxButton2;
        protected DevExpress.Web.ASPxButton ASPxButton3;
        protected DevExpress.Web.ASPxValidationSummary ASPxValidationSummary4;
        protected DevExpress.Web.ASPxRoundPanel ASPxRoundPanel1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnConfirm;
        protected DevExpress.Web.ASPxButton btnBack2;
        protected DevExpress.Web.ASPxButton btnBeginProcess;
        protected System.Web.UI.HtmlControls.HtmlImage imgBeginProcess;
        protected DevExpress.Web.ASPxValidationSummary ASPxValidationSummary2;
        protected DevExpress.Web.ASPxRoundPanel pnlProgress;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnProgress;
        protected DevExpress.Web.ASPxButton btnBackProgress;
        protected DevExpress.Web.ASPxButton btnNextProgress;
        protected DevExpress.Web.ASPxValidationSummary ASPxValidationSummary3;
        protected DevExpress.Web.ASPxRoundPanel pnlFinish;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnFinish;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnRestart;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnFinishToClose;
        protected DevExpress.Web.ASPxButton btnFinish;
        protected DevExpress.Web.ASPxPopupControl popupControl;

        protected void showTabs_Init(object sender, EventArgs e)
        {
        }

        protected void Page_PreInit(object sender, EventArgs e)
        {
            // Applies the session's "Style" value as the DevExpress theme. This has to happen in
            // PreInit, before the controls are built; a missing value gives null through the
            // null-conditional call.
            DevExpress.Web.ASPxWebControl.GlobalTheme = ACTSessionManager.ACTSession["Style"]?.ToString();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before anything else on every request, so an admin check failure stops both
            // normal loads and callbacks.
            InitializeVariables();

            // The client keeps the chosen logo as a data URL in this posted field. The callback
            // later reads it back from imgLogo.Src. On a plain GET the field is absent, so Src
            // becomes null until the edit-mode code below may set it.
            imgLogo.Src = (string)Request.Form["hidden-image-selection"];

            try
            {
                // The tab at index 2 is hidden when fewer than two custom tables exist. If the
                // manager or its list is null, the lifted comparison null < 2 is false and the tab
                // stays visible; the empty catch also ignores any error from the tab lookup.
                if (tableManager?.CustomTables?.Count < 2)
                    pageControl.TabPages[2].ClientVisible = false;
            }
            catch { }

            // Postbacks and callbacks keep the values the user entered, so setup and loading from
            // the database happen only on the first request.
            if (Page.IsCallback || Page.IsPostBack) return;

            PerformSetup();

            cbChildTable.Items.Clear();

            // In create mode the controls keep their empty defaults.
            if (!customTableExists) return;

            // Falls back to a fresh settings object so the reads below never see a null settings
            // reference.
            tableSchemaSettings =
                tableManager.Schema.GetSchemaSettingsByTableName(
                    customTable.Table.Name) ?? new TableSchemaSettings();

            // The name cannot be changed in edit mode. The callback finds the table to update by
            // comparing this text with DoesTableExist.
            tbTableName.Enabled = false;
            tbTableName.Text = customTable.Table.Name;
            tbDisplayName.Text = tableSchemaSettings.TableDisplayName;

            // A stored icon is raw base64 text. Prefixing the data-URL header lets the image
            // render it and gives the hidden field the same "header,payload" form that the
            // callback splits on the comma.
            if (!string.IsNullOrEmpty((string)tableSchemaSettings.IconEncoded))
            {
                var url = "data:image/png;base64," + tableSchemaSettings.IconEncoded;
                imgLogo.Src = url;
                hiddenurl.Value = url;
            }

            ckbShowInNavbar.Checked = tableSchemaSettings.ShowInNavbar;
            ckbShowAsContactTab.Checked = tableSchemaSettings.ShowContactTab;
            ckbShowAsGroupTab.Checked = tableSchemaSettings.ShowGroupTab;
            ckbShowAsCompanyTab.Checked = tableSchemaSettings.ShowCompanyTab;
            ckbShowAsOppTab.Checked = tableSchemaSettings.ShowOpportunityTab;

            // Links are set only when a table is created, so in edit mode the checkboxes below
            // show the current links but cannot be changed.
            pnlTableLinks.Enabled = false;

            ckbLinkToContacts.Checked = customTable.LinkedToContacts;
            ckbLinkToCompanies.Checked = customTable.LinkedToCompanies;
            ckbLinkToGroups.Checked = customTable.LinkedToGroups;
            ckbLinkToOpps.Checked = customTable.LinkedToOpportunities;

            // A "show as tab" option can only be turned on for an entity the table is linked to.
            ckbShowAsContactTab.Enabled = customTable.LinkedToContacts;
            ckbShowAsCompanyTab.Enabled = customTable.LinkedToCompanies;
            ckbShowAsGroupTab.Enabled = customTable.LinkedToGroups;
            ckbShowAsOppTab.Enabled = customTable.LinkedToOpportunities;

            // The blank first entry allows no child table to be chosen. In that case the callback
            // saves an empty ChildTableToDisplay.
            cbChildTable.Items.Add("");
            // The keys of the returned dictionary are the child table names offered in the
            // dropdown; a null result leaves only the blank entry.
            var dictionaryChild =
            tableManager.Schema.GetChildTablesByParentTableName(customTable.Table.Name);
            if (dictionaryChild != null)
                foreach (var key in dictionaryChild.Keys)
                    cbChildTable.Items.Add(key);

            cbChildTable.Text = tableSchemaSettings.ChildTableToDisplay;
        }

        private void PerformSetup()
        {
            // The culture is set before any Strings resource is read, so every text below resolves
            // in the user's language.
            LanguageSelector.GetInstance().SetCurrentCulture();

            spnSpecifyEntities.InnerText = Strings.ManageCustomTables_LoadStrings_Please_specify_the_standard_Act_entities_that_this_table_will_be_linked_to_;
            ckbShowAsGroupTab.Text = Strings.ManageTableForm_LoadStrings_Show_as_a_Group_tab;
            btnBackPersonal.Text = Strings.ManageParentTables_LoadStrings_Back;
            btnFinish.Text = Strings.ManageCustomTables_LoadStrings_Finish;
            pnlProgress.HeaderText = Strings.ManageTableForm_LoadStrings_Processing_Table_Changes;
            btnNext2.Text = Strings.ManageParentTables_LoadStrings_Next;
            tbTableName.ValidationSettings.ErrorText = Strings.ManageCustomTables_LoadStrings_Table_Name_is_required;
            tbTableName.ValidationSettings.RegularExpression.ErrorText = Strings.ManageCustomTables_LoadStrings_The_table_name_is_not_valid__It_must_not_contains_spaces_or_special_characters_and_not_begin_with_numbers_;
            tbDisplayName.ValidationSettings.ErrorText = Strings.ManageCustomTables_LoadStrings_Table_Display_Name_is_required;
            pnlAdditionalSettings.HeaderText = Strings.ManageFieldForm_LoadStrings_Additional_Settings;
            pnlBasicSettings.HeaderText = Strings.ManageFieldForm_LoadStrings_Basic_Settings;
            pnlChildTable.HeaderText = Strings.ManageTableForm_LoadStrings_Child_Table_Settings;
            pnlTableLinks.HeaderText = Strings.ManageTableForm_LoadStrings_Table_Links;
            ASPxRoundPanel1.HeaderText = Strings.ImportDataForm_LoadLanguageStrings_Confirmation;
            spnNote1.InnerText = Strings.ManageCustomTables_LoadStrings_Note_;
            spnNote2.InnerText = Strings.ManageCustomTables_LoadStrings_In_most_cases__only_linking_the_table_to_Contacts_and_Companies_will_be_sufficient__Once_the_table_is_saved__you_will_not_be_able_to_modify_these_settings_;
            spnConfirm.InnerText = Strings.ManageCustomTables_LoadStrings_All_necessary_information_about_the_table_has_been_collected__Please_press_the__Next__button_to_lock_the_database_and_edit_this_table_;
            spnDisplayName.InnerText = Strings.ManageCustomTables_LoadStrings_Display_Name;
            lblTblName.InnerText = Strings.ManageCustomTables_LoadStrings_Table_Name;
            spnLogo.InnerText = Strings.ManageCustomTables_LoadStrings_Logo;
            ckbShowAsContactTab.Text = Strings.ManageTableForm_LoadStrings_Show_as_a_Contact_tab;
            ckbShowAsCompanyTab.Text = Strings.ManageTableForm_LoadStrings_Show_as_a_Company_tab;
            ckbLinkToContacts.Text = Strings.ManageCustomTables_LoadStrings_Link_to_Contacts;
            ckbLinkToCompanies.Text = Strings.ManageCustomTables_LoadStrings_Link_to_Companies;
            ckbLinkToGroups.Text = Strings.ManageCustomTables_LoadStrings_Link_to_Groups;
            ckbLinkToOpps.Text = Strings.ManageCustomTables_LoadStrings_Link_to_Opportunities;
            ckbShowAsOppTab.Text = Strings.ManageCustomTables_LoadStrings_Show_as_a_Opportunity_tab;
            ckbShowInNavbar.Text = Strings.ManageTableForm_LoadStrings_Show_in_Navbar;
            lblParentNote.InnerText = Strings.ManageTableForm_LoadStrings_Note__In_order_to_populate_the_above_dropdown__a_parent_link_must_be_created_in_the_child_table_by_accessing_the__Manage_Parent_Tables__section_under__Manage_Custom_Tables_;
            lblChildTableName.InnerText = Strings.ManageTableForm_LoadStrings_Child_Table_;
            lblChildHeading.InnerText = Strings.ManageTableForm_LoadStrings_Please_select_which_child_table_will_be_displayed_once_the_user_clicks_the__Child_Table__toggle_button_;
            ASPxButton2.Text = Strings.ManageParentTables_LoadStrings_Back;
            ASPxButton3.Text = Strings.ManageParentTables_LoadStrings_Next;
            // The log-off hint appears only after creating a new table, not after editing one.
            if (!customTableExists)
                spnRestart.InnerText = Strings.ManageTableForm_LoadStrings_In_order_to_use_this_new_table__please_log_off_from_Act__and_log_back_in_;
            spnFinishToClose.InnerText = Strings.ImportSchemaForm_LoadLanguageStrings_To_close_this_wizard__click_Finish;
            btnBack2.Text = Strings.ManageParentTables_LoadStrings_Back;
            btnBeginProcess.Text = Strings.ManageParentTables_LoadStrings_Next;
            btnBackProgress.Text = Strings.ManageParentTables_LoadStrings_Back;
            btnNextProgress.Text = Strings.ManageParentTables_LoadStrings_Next;
            spnFinish.InnerText = Strings.ManageCustomTables_LoadStrings_The_table_was_updated_successfully__Your_database_now_unlocked_;
            spnProgress.InnerText = Strings.ManageCustomTables_LoadStrings_The_table_is_now_being_updated__Please_do_not_interrupt_this_process_otherwise_your_database_may_be_left_in_a_locked_state_;

            btnNextPersonal.Text = Strings.ManageParentTables_LoadStrings_Next;
        }

        #region Create Table and Callback Methods

        private void InitializeVariables()
        {
            framework = (ActFramework)ACTSessionManager.Framework;

            // A non-administrator gets an exception, which stops the page before any table data is
            // read.
            if (!WebHelper.IsAdmin(framework, framework.LicenseManager)) throw new Exception(Strings.ManageField_InitializeVariables_Unable_to_load_page_because_current_user_is_not_an_Administrator_or_Manager_);

            tableManager = (TableManager)Session[WebConstants.VAR_TABLEMANAGER];

            // Check if the user is trying to edit an existing table
            customTableExists = Request["centity"] == "edit";

            var sTableName = Request["tn"];

            // An absent name is normalized to "" so the ToLower call in the lookup below never
            // meets null. With "" the lookup matches no table and customTable stays null.
            if (string.IsNullOrEmpty(sTableName))
            {
                sTableName = "";
                logger?.Log(@"Action on page CreateCustomTable.aspx executed.");
            }
            else
            {
                logger?.Log(@"Action on page CreateCustomTable.aspx executed. CN: " + sTableName);
            }

            // Compares names case-insensitively. For example, "tn=orders" finds a table named
            // "Orders".
            customTable =
                tableManager.CustomTables.FirstOrDefault(
                    x => x.Table.Name.ToLower() == sTableName.ToLower());

            // Enables the button only when the active tab is exactly third from the end. For
            // example, with six tabs only index 3 qualifies, because 6 - 3 = 3; on any other tab
            // the button is disabled and its image is shown.
            if (pageControl.TabPages.Count - pageControl.ActiveTabIndex != 3)
            {
                btnBeginProcess.Enabled = false;
                imgBeginProcess.Visible = true;
            }
            else
            {
                btnBeginProcess.Enabled = true;
                imgBeginProcess.Visible = false;
            }
        }

        /// <summary>
        /// Serves as the FirstOrDefault predicate in the callback. It matches a table whose name
        /// equals the name textbox, ignoring case.
        /// </summary>
        private bool DoesTableExist(CustomTable table) => table.Table.Name.ToLower() == tbTableName.Text.ToLower();

        /// <summary>
        /// Handles the client's callback. On success e.Result stays empty; otherwise it carries a
        /// validation message or the exception text. Every path through the try, including the
        /// early returns, reaches the finally block that unlocks and reloads.
        /// </summary>
        protected void ASPxCallback1_Callback(object sender, DevExpress.Web.CallbackEventArgs e)
        {
            e.Result = "";
            logger?.Log("Creating custom entity.");
            logger?.Log("Callback parameter: " + e.Parameter);

            try
            {
                // "skip" returns before the database is locked, but the finally block still runs,
                // so the tables are still reloaded and the OleDb rebuild is still attempted.
                if (e.Parameter == "skip")
                    return;

                logger?.Log("Locking database.");
                // The database stays locked for all the schema changes below. The finally block is
                // what releases the lock, whether the callback succeeds, returns early or fails.
                framework.Database.LockDatabase(DatabaseLockReason.CreateCustomTable);
                logger?.Log("Database locked.");

                CustomEntityDescriptor customEntity = null;
                TableSchemaSettings tblSettings = null;

                if (!customTableExists)
                {
                    // Enforce the rule that the user must at least select one table to link with
                    // This is to avoid errors in SubEntity.cs when foreach is executed (extraEntities variable will be an empty list)
                    var linkedTables = new List<ParentEntity>();
                    // Each checked link below replaces this default, so Contact remains only when
                    // nothing is checked; that case is rejected further down.
                    var parentEntity = ParentEntity.Contact; // default value

                    // Each unchecked link also clears the matching "show as tab" box. This stops
                    // the saved settings from showing a tab for an entity the table is not linked
                    // to.
                    if (ckbLinkToContacts.Checked)
                    {
                        linkedTables.Add(ParentEntity.Contact);
                        parentEntity = ParentEntity.Contact;
                    }
                    else ckbShowAsContactTab.Checked = false;

                    if (ckbLinkToGroups.Checked)
                    {
                        linkedTables.Add(ParentEntity.Group);
                        parentEntity = ParentEntity.Group;
                    }
                    else ckbShowAsGroupTab.Checked = false;

                    if (ckbLinkToCompanies.Checked)
                    {
                        linkedTables.Add(ParentEntity.Company);
                        parentEntity = ParentEntity.Company;
                    }
                    else ckbShowAsCompanyTab.Checked = false;

                    if (ckbLinkToOpps.Checked)
                    {
                        linkedTables.Add(ParentEntity.Opportunity);
                        parentEntity = ParentEntity.Opportunity;
                    }
                    else ckbShowAsOppTab.Checked = false;

                    // Combines all checked entities with bitwise OR. For example, with Contacts
                    // and Companies checked, parentEntity is Company after the checks above; the
                    // loop adds Contact, giving Contact | Company. Company is skipped only while
                    // parentEntity still equals it alone.
                    foreach (var linkedTable in linkedTables)
                    {
                        if (parentEntity == linkedTable) continue;
                        parentEntity |= linkedTable;
                    }

                    // No link selected returns a message instead of creating anything. The lock
                    // taken above is still released by the finally block.
                    if (!ckbLinkToContacts.Checked && !ckbLinkToGroups.Checked && !ckbLinkToCompanies.Checked && !ckbLinkToOpps.Checked)
                    {
                        e.Result = Strings.ManageTableForm_wizardControl1_SelectedPageChanging_Please_select_at_least_one_entity_that_this_table_will_be_linked_with_;
                        return;
                    }

                    // Create the Custom Entity
                    customEntity = framework.CustomEntities
                      .CreateCustomSubEntity(tbTableName.Text.Trim(), tbDisplayName.Text.Trim(), parentEntity, true, "");

                    // Refresh the custom tables to get the new table
                    tableManager.ReloadTables();
                }
                else
                {
                    // In edit mode the existing entity is found by the name textbox and only its
                    // display name is changed. The reload makes the new name visible through the
                    // TableManager.
                    customEntity = tableManager.CustomTables.FirstOrDefault(DoesTableExist).Table;
                    framework.CustomEntities.UpdateCustomEntityDisplayName(customEntity, tbDisplayName.Text);
                    tableManager.ReloadTables(); // To reflect the custom entity's change in display name
                }

                // Looks up the schema settings by the trimmed name. If none exist, for example for
                // a table that was just created, a new entry is made and added to the schema's
                // list before it is filled in.
                tblSettings = (TableSchemaSettings)tableManager.Schema.GetSchemaSettingsByTableName(tbTableName.Text.Trim()); // Get settings

                if (tblSettings == null)
                {
                    tblSettings = new TableSchemaSettings();
                    tblSettings.TableName = tbTableName.Text.Trim();
                    tableManager.Schema.TableSchemaSettings.Add(tblSettings);
                }

                // Update settings
                tblSettings.TableDisplayName = tbDisplayName.Text; // Use one from textbox in case the user changed the name in EditView
                // This is the value Page_Load copied from the posted image field. An empty value
                // clears the stored icon.
                var b64 = imgLogo.Src;
                if (string.IsNullOrEmpty(b64))
                {
                    tblSettings.IconEncoded = null;
                }
                else
                {
                    // Keeps only the base64 payload after the data-URL comma. For example,
                    // "data:image/png;base64,AAAA" gives "AAAA". A value without a comma throws,
                    // and the catch below returns that exception as the result.
                    var s = b64.Split(',')[1];
                    var img = PictureHelper.GetImageFromString(s);
                    // The icon is stored at 16 by 16 pixels, whatever size was uploaded.
                    img = PictureHelper.ResizeImage(img, 16, 16);
                    tblSettings.IconEncoded = PictureHelper.ImageToBase64(img);
                }
                tblSettings.ShowInNavbar = ckbShowInNavbar.Checked;
                tblSettings.ShowContactTab = ckbShowAsContactTab.Checked;
                tblSettings.ShowCompanyTab = ckbShowAsCompanyTab.Checked;
                tblSettings.ShowGroupTab = ckbShowAsGroupTab.Checked;
                tblSettings.ShowOpportunityTab = ckbShowAsOppTab.Checked;
                // An empty string here means the blank dropdown entry, so no child table is shown.
                tblSettings.ChildTableToDisplay = cbChildTable.Text;

                if (tblSettings.DefaultFieldSettings == null)
                    tblSettings.DefaultFieldSettings = new List<CustomizeColumnsObject>();

                // The lookup runs after the reload above, so a newly created table is found here
                // as well. Its Table is used to get the sub-entity's field descriptors.
                var itemToRemove = tableManager.CustomTables.FirstOrDefault(DoesTableExist);

                // One default column entry is appended per custom field of the table that has no
                // entry yet. Entries already in the list are kept.
                foreach (var field in framework.CustomEntities.GetSubEntityManager<CustomSubEntity>(itemToRemove.Table).GetCustomEntityFieldDescriptors())
                {
                    // Duplicates are recognized by an exact, case-sensitive match on the field's
                    // display name together with the CustomTable record type.
                    if (tblSettings.DefaultFieldSettings.Any(x => x.FieldName == field.DisplayName && x.RecordType == CRecordType.CustomTable)) continue;
                    tblSettings.DefaultFieldSettings.Add(new CustomizeColumnsObject
                    {
                        FieldName = field.DisplayName,
                        RecordType = CRecordType.CustomTable
                    });
                }

                // Save this table schema into database
                tableManager.SaveSchema();

                // Resets the result so that a successful run reports no message to the client.
                e.Result = "";
            }
            catch (Exception ex)
            {
                // The full exception text, including its stack trace, is sent back as the callback
                // result.
                e.Result = ex.ToString();
            }
            finally
            {
                // The unlock comes first so the database is released before the reloads run.
                // Because the catch is empty, a failure at any step silently skips the remaining
                // steps in this block.
                try
                {
                    framework.Database.UnlockDatabase();
                    // Set the initialize to false so that TableManager doesn't have to go to the database just to setup compatible field list
                    tableManager.Initialize(false);
                    tableManager.ReloadTables();
                    // Somehow we must reinitialize base entities (Contact, Company, Opportunity) of Custom Entities
                    tableManager.ReloadBaseEntityFields();
                }
                catch { }

                // The rebuild sits in its own try so it is attempted even when the unlock or
                // reload block failed. A failure here is logged and not returned to the client.
                try
                {
                    tableManager.RebuildOleDb();
                }
                catch (Exception exception)
                {
                    logger?.Log("Failed to reinitialize tables. " + exception.Message);
                }
            }
        }

        #endregion
    }
}
