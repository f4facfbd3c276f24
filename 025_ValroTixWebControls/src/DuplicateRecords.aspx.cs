/*
 * Shows a prompt asking whether to duplicate selected custom-table records, then copies them
 * during a callback. Page_PreInit applies the theme stored in the ACT session. Page_Load takes the
 * framework from the session manager and stops unless it exists and is logged on, and on the first
 * request it fills the captions. The callback finds the custom table by the request's table name
 * in the TableManager kept in session and pulls GUIDs out of the callback parameter. For each
 * matching entity it creates a new one, copies writable fields and linked records, sets the record
 * manager, gives sequential fields fresh numbers and saves. It uses actFramework as set by
 * Page_Load earlier in the same request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ValroTix.Core;
using Act.Shared;
using Act.Framework;
using ValroTix.Shared;
using ValroTix.Utilities;
using ValroTix.Lang;
using ValroTix.Web.Shared;
using ValroTix.Web.Controls;
using DevExpress.Web;
using ValroTix.Web.Interop;
using Act.Web.Framework;
using Act.Web.Framework.Core;
using Act.Shared.Collections;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.Groups;
using Act.Framework.Opportunities;
using Act.Framework.Users;
using ValroTix.Controls;
using System.Text.RegularExpressions;

namespace ValroTix.Web.Controls
{
    public class DuplicateRecords : Act.Web.Framework.Page
    {
		#region Private Members
		
        /// <summary>
        /// Read from session only inside the callback; it supplies both the custom table list and
        /// the schema settings.
        /// </summary>
        private TableManager tableManager;
        private ActFramework actFramework;
        /// <summary>
        /// Stays empty until the callback reads the table name from the request.
        /// </summary>
        private string sTableName = "";
        private string tableDependencies = "";
        private CustomTable customTable;
        private int records;
        #endregion

        #region Controls

        protected HtmlForm form1;
        protected HiddenField hdnTableName;
        protected ScriptManager ScriptManager1;
        protected UpdatePanel UpdatePanel;
        protected ASPxRoundPanel gbHeader;
        protected HtmlGenericControl lblDoYouWishToDuplicate;
        protected ASPxButton btnYes;
        protected ASPxButton btnNo;
        protected HtmlGenericControl lblPleaseWait;
        protected HtmlGenericControl lblComplete;
        protected ASPxButton btnClose;

        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs before the controls are built, so the theme name read from the ACT session applies
        /// to every DevExpress control on the page; a missing session entry makes ToString throw.
        /// </summary>
        protected void Page_PreInit(object sender, EventArgs e)
        {
            ASPxWebControl.GlobalTheme = ((SessionManager)ACTSessionManager).ACTSession[ResourceLookup.ResourceStrings.idw(938)].ToString();
        }

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        /// <exception cref="System.Exception">The framework is not available or not logged on.</exception>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both checks below raise the same message, so a missing framework and a logged-off
            // framework look identical to the caller.
            actFramework = ((SessionManager)ACTSessionManager).Framework;

            hdnTableName.Value = Request[ResourceLookup.ResourceStrings.idw(32)];

            if (actFramework == null)
                throw new Exception(ResourceLookup.ResourceStrings.idw(96));

            if (!actFramework.IsLoggedOn)
                throw new Exception(ResourceLookup.ResourceStrings.idw(96));

            // Captions are set only on the first request; postbacks and callbacks rely on view
            // state to keep them.
            if(!IsPostBack)
            {
                hdnTableName.Value = sTableName;

                var TableIDs = Session[ResourceLookup.ResourceStrings.idw(1674)] as List<Guid>;

                // A missing or wrongly typed session list counts as zero records.
                records = TableIDs != null ? TableIDs.Count : 0;

                // The culture must be set before LoadStrings so the resource lookups return the
                // user's language.
                LanguageSelector.GetInstance().SetCurrentCulture(); //Set Culture and resources based on user

                Page.Title = Strings.ValroTixCustomTableGridView_LoadStrings_Duplicate; 

                LoadStrings(); //Set Strings on the Grid and its functions
            }
        }



        #endregion



        /// <summary>
        /// Loads the strings.
        /// </summary>
        private void LoadStrings()
        {
            // Assigns raw resource text; the completion label is formatted again with the record
            // count inside the callback.
            btnYes.Text = Strings.ValroTixCustomTableGridView_LoadGridColumns_Yes;
            btnNo.Text = Strings.ValroTixCustomTableGridView_LoadGridColumns_No;
            btnClose.Text = Strings.WCAPTION_Close;

            gbHeader.HeaderText = Strings.ValroTixCustomTableGridView_LoadStrings_Duplicate;

            lblDoYouWishToDuplicate.InnerText = Strings.ValroTixCustomTableGridView_btnDuplicate_Click_Do_you_really_wish_to_duplicate_the__0__selected_record_s__;
            lblPleaseWait.InnerText = Strings.CAPTION_PleaseWait + ResourceLookup.ResourceStrings.idw(1716);

            lblComplete.InnerText = Strings.ValroTixCustomTableGridView_btnDuplicate_Click__0__records_were_duplicated_successfully_;
        }

        /// <summary>
        /// Collects every substring that matches the pattern and keeps those Guid.TryParse accepts,
        /// in match order, with duplicates kept; for example, a parameter holding two matching
        /// GUIDs yields a list of two. The cast throws if the parameter is not a string, and
        /// Regex.Matches throws on null.
        /// </summary>
        private static List<Guid> ExtractGuidsFromString(object inputString)
        {
            string guidPattern = ResourceLookup.ResourceStrings.idw(984);
            var matches = Regex.Matches((string)inputString, guidPattern);
            var guidList = new List<Guid>();
            
            foreach (var match in matches)
            {
                if (Guid.TryParse(match.ToString(), out var guid))
                {
                    guidList.Add(guid);
                }
            }
            
            return guidList;
        }

        /// <summary>
        /// Errors outside the per-entity loop reach the outer catch and are shown to the user;
        /// errors for one entity are only logged, so some copies can succeed while others fail.
        /// </summary>
        protected void callBackDuplicate_Callback(object sender, CallbackEventArgs e)
        {            
            var logger = ValroTix.Utilities.Logger.GetInstance;

            try
            {
                sTableName = Request[ResourceLookup.ResourceStrings.idw(32)];

                tableManager = (TableManager)Session[ResourceLookup.ResourceStrings.idw(66)];
                // Names are compared in lower case; if nothing matches, customTable is null and
                // its use below throws into the outer catch.
                customTable = tableManager.CustomTables.FirstOrDefault(x => x.Table.Name.ToLower() == sTableName.ToLower());

                var IDs = ExtractGuidsFromString(e.Parameter);

                // The count is the number of parsed IDs, set before any copy is attempted.
                lblComplete.InnerText = string.Format(Strings.ValroTixCustomTableGridView_btnDuplicate_Click__0__records_were_duplicated_successfully_, IDs.Count);

                TableSchemaSettings tableSchemaSettings = (TableSchemaSettings)tableManager.Schema.GetSchemaSettingsByTableName(sTableName);

                if (IDs.Count > 0)
                {
                    var entityManager = actFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(customTable.Table);

                    var entityList = entityManager.GetCustomEntitiesByID(Array.Empty<SortCriteria>(), IDs.ToArray());

                    // Only writable fields are copied. The Where is lazy and runs again each time
                    // the copy loop below enumerates it.
                    var entityFields = entityManager.GetMutableEntityFieldDescriptors().ToList().Where(x => (x.IsReadOnly == false));

                    List<MutableEntityFieldDescriptor> fieldsToIgnore = new List<MutableEntityFieldDescriptor>();

                    bool bHasSequential = false;

                    // Collects the writable fields whose alias matches a sequential field key,
                    // ignoring case; these are still copied with the other fields and then
                    // overwritten with new numbers further down.
                    foreach (var actField in entityFields)
                    {
                        // With no match, FirstOrDefault returns a default pair whose Value is
                        // null, which is what the next check tests.
                        KeyValuePair<string, SequentialFieldProperties> oFound = tableSchemaSettings.SequentialFields.FirstOrDefault(x => (actField.Alias != null && x.Key.ToLower() == actField.Alias.ToLower()));
                        if (oFound.Value == null) //only sequential fields
                        {
                            continue;
                        }

                        fieldsToIgnore.Add(actField);
                    }

                    if (fieldsToIgnore.Count > 0) bHasSequential = true;

                    int nRow = 0;

                    logger.Log(ResourceLookup.ResourceStrings.idw(1726));

                    foreach (CustomSubEntity entity in entityList)
                    {
                        try
                        {
                            // Each source entity gets its own try, so one bad record does not stop
                            // the rest.
                            CustomSubEntity newEntity = entityManager.CreateCustomEntity();

                            logger.Log(ResourceLookup.ResourceStrings.idw(1774));

                            foreach (MutableEntityFieldDescriptor entityField in entityFields)
                            {
                                logger.Log(ResourceLookup.ResourceStrings.idw(1828) + (entityField != null ? entityField.ToString() : null));

                                entityField.SetValue(newEntity, entityField.GetValue(entity));
                            }

                            // Linked contacts, companies, groups and opportunities are read from
                            // the source and attached to the copy; any list that comes back null
                            // is skipped.
                            ContactList childContacts = entity.GetContacts(Array.Empty<SortCriteria>());
                            CompanyList childCompanies = entity.GetCompanies(Array.Empty<SortCriteria>());
                            GroupList childGroups = entity.GetGroups(Array.Empty<SortCriteria>());
                            OpportunityList childOpportunities = entity.GetOpportunities(Array.Empty<SortCriteria>());

                            if (childContacts != null) newEntity.SetContacts(childContacts);
                            if (childCompanies != null) newEntity.SetCompanies(childCompanies);
                            if (childGroups != null) newEntity.SetGroups(childGroups);
                            if (childOpportunities != null) newEntity.SetOpportunities(childOpportunities);

                            logger.Log(ResourceLookup.ResourceStrings.idw(1882));

                            // The record manager is matched by ID against the user list; with no
                            // match, FirstOrDefault passes null.
                            newEntity.SetRecordManager(actFramework.Users.Users
                                .Where(x => x.ID == (Guid)entity.RecordManagerID)
                                .FirstOrDefault());

                            logger.Log(ResourceLookup.ResourceStrings.idw(1930));

                            if (bHasSequential)
                            {
                                logger.Log(ResourceLookup.ResourceStrings.idw(1972));

                                // Each field here came from a matching schema entry, so the lookup
                                // below finds its SequentialFieldProperties again.
                                foreach (MutableEntityFieldDescriptor seqField in fieldsToIgnore)
                                {
                                    // Starts at -1, but both branches below overwrite it before it
                                    // is used.
                                    int currentValue = -1;

                                    bool useGeneratedPrefix = false;

                                    string strPrefix = "";
                                    string strSuffix = "";

                                    KeyValuePair<string, SequentialFieldProperties> oFound = tableSchemaSettings.SequentialFields.FirstOrDefault(x => (seqField.Alias != null && x.Key.ToLower() == seqField.Alias.ToLower()));

                                    // Subscriber databases take prefix and suffix from personal
                                    // settings and use the subscriber counter mode; other
                                    // databases use the table schema's prefix and suffix.
                                    if (ActHelper.GetActFwk().ActDatabase.IsSubscriber)
                                    {
                                        PersonalSettingsManager psMan;
                                        PersonalSettingsObject psObject;
                                        Dictionary<string, SequentialFieldProperties> seqFieldsUser;
                                        SequentialFieldProperties pref;

                                        psMan = new PersonalSettingsManager(ActHelper.GetActFwk().CurrentDatabase);

                                        psObject = psMan.LoadConfig();

                                        // A missing config or missing sequential settings are
                                        // replaced by a new default object before the lookups.
                                        if (psObject == null || psObject.SequentialFields == null)
                                        {
                                            psObject = new PersonalSettingsObject();
                                        }

                                        seqFieldsUser = psObject.GetSeqSettingsForTable(sTableName);

                                        if (seqFieldsUser != null)
                                        {
                                            // A user preference for this field takes precedence
                                            // over the generated prefix.
                                            pref = psObject.GetSeqSettingsByFieldAlias((Dictionary<string, SequentialFieldProperties>)seqFieldsUser,
                                            (string)seqField.Alias);
                                            if (pref != null)
                                            {
                                                //Consider user preference first!
                                                strPrefix = pref.Prefix;
                                                strSuffix = pref.Suffix;
                                            }
                                            else
                                            {
                                                useGeneratedPrefix = true;
                                            }
                                        }
                                        else
                                        {
                                            useGeneratedPrefix = true;
                                        }

                                        // The counter is incremented even when a user preference
                                        // supplies the prefix; the schema's InitialValue is passed
                                        // in.
                                        currentValue = new SequentialFieldManager(true).IncrementFieldCounter(sTableName, seqField.Alias, oFound.Value.InitialValue, true);

                                        // With no user preference, a generated prefix is used and
                                        // the suffix is cleared.
                                        if (useGeneratedPrefix)
                                        {
                                            strPrefix = PersonalSettingsObject.GeneratePrefixForRDB(ActHelper.GetActFwk());
                                            strSuffix = "";
                                        }
                                    }
                                    else
                                    {
                                        // Non-subscriber numbering uses the shared counter mode
                                        // and the schema's own prefix and suffix.
                                        currentValue = new SequentialFieldManager(false).IncrementFieldCounter(sTableName, seqField.Alias, oFound.Value.InitialValue, false);

                                        strPrefix = oFound.Value.Prefix;
                                        strSuffix = oFound.Value.Suffix;
                                    }


                                    // A number with fewer digits than MinimumDigits is formatted
                                    // with a format string built from a resource value and
                                    // MinimumDigits; others are written unchanged. Example:
                                    // MinimumDigits 4 with counter 7 takes the first branch, and
                                    // counter 12345 takes the second.
                                    if (currentValue.ToString().Length < oFound.Value.MinimumDigits)
                                    {
                                        seqField.SetValue(newEntity, strPrefix + currentValue.ToString(ResourceLookup.ResourceStrings.idw(2036) + oFound.Value.MinimumDigits.ToString()) + strSuffix);
                                    }
                                    else
                                    {
                                        seqField.SetValue(newEntity, strPrefix + currentValue.ToString() + strSuffix);
                                    }
                                }
                            }
                            // Saves only after the fields, links, record manager and sequential
                            // numbers are all set on the copy.
                            newEntity.Update();

                            logger.Log(ResourceLookup.ResourceStrings.idw(2042));
                            // Counts the entities that were saved.
                            nRow++;
                        }
                        catch (Exception ex)
                        {
                            // Logs the error and moves on to the next source entity.
                            logger.Log(ex.Message, LogLevel.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Setup failures, such as a missing table or schema, are logged and shown to the
                // user.
                logger.LogAndPromptError(ex.Message);
            }
        }        
    }
}
