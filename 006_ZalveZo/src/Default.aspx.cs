/*
 * Runs a three-step ASP.NET license activation wizard: a welcome step, a serial-entry step and a
 * step for managing licensed users. Everything that must survive postbacks is kept in Session. The
 * license manager must already be stored under "LicenseManager", and the wizard keeps its current
 * step, licensing data and allowed-user list under its own keys. Moving from the serial step to
 * the user step runs CheckSerial, which loads the licensing data and fills the counters and grid.
 * Add and Delete then edit that in-memory data, and Finish hands it to RegisterSerial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Data;
using Act.Framework.Users;
using BravaVioShared;

namespace ZalveZo
{
    public partial class Default : Act.Web.Framework.Page
    {
        /// <summary>
        /// Re-read from Session on every request; Page_Load throws if it is missing, so no handler
        /// runs without it.
        /// </summary>
        private BravaVio _licenseManager;
        /// <summary>
        /// Only used for the null check in Page_Load; the framework is fetched again from
        /// ACTSessionManager wherever it is needed.
        /// </summary>
        private object _Session_Session;

        /// <summary>
        /// Name of the step last shown, so ActiveStepChanged knows which step the user is leaving;
        /// it is null until the first non-postback load sets it.
        /// </summary>
        private string _sCurrentStep
        {
            get { return Session["ActivationWizard_CurrentStep"] as string; }
            set { Session["ActivationWizard_CurrentStep"] = value; }
        }

        /// <summary>
        /// Stays null until a serial passes CheckSerial; AddUsers, FillInClients, the Add and
        /// Delete buttons and Finish all dereference it.
        /// </summary>
        private BravaVio.LicensingData _licensingData
        {
            get { return Session["ActivationWizard_LicensingData"] as BravaVio.LicensingData; }
            set { Session["ActivationWizard_LicensingData"] = value; }
        }

        /// <summary>
        /// Cached on first load so btnAdd can map the logon picked in cbUsers back to a User
        /// object.
        /// </summary>
        private List<User> _list_of_allowed_users
        {
            get { return Session["ActivationWizard_AllowedUsers"] as List<User>; }
            set { Session["ActivationWizard_AllowedUsers"] = value; }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            _licenseManager = Session["LicenseManager"] as BravaVio;
            _Session_Session = ((Act.Web.Framework.Core.SessionManager)ACTSessionManager).Framework;

            if (_licenseManager == null)
                throw new ArgumentNullException(BravaVioShared.Strings.ActivationWizardForm_ctor_Exceptions_The_license_manager_cannot_be_null_);
            else if (_Session_Session == null)
                throw new ArgumentNullException(Strings.ctorActivationWizardForm_ctor_Exceptions_Session_manager_cannot_be_null_);

            // Only the first request resets the wizard state; postbacks keep the Session values
            // set by earlier requests.
            if (!IsPostBack)
            {
                _sCurrentStep = stepWelcome.Name;
                // Cleared so licensing data from an earlier run in the same session is not reused.
                _licensingData = null;

                LoadStrings();

                // Get a list of all allowed users from the framework.
                // This will be required for the Manage Users panel
                _list_of_allowed_users = GetAllowedUsers();

                cbUsers.Items.Clear();
                _list_of_allowed_users.ForEach((user) => { cbUsers.Items.Add(user.UserLogOn); });
                cbUsers.SelectedIndex = 0;

                // A licensed product prefills its serial and shows subscription days; otherwise
                // the trial label is shown and the same message is filled with trial days.
                if (_licenseManager.IsLicensed() == true)
                {
                    tbLicenseKey.Text = _licenseManager.Serial;
                    lblTrialMode.Visible = false;
                    lblDaysLeft.Text = string.Format(BravaVioShared.Strings.ActivationWizardForm_ActivationWizard_Load_You_have__0__days_left_in_your_subscription_, _licenseManager.LicenseDaysLeft);
                }
                else
                {
                    lblTrialMode.Visible = true;
                    lblDaysLeft.Text = string.Format(BravaVioShared.Strings.ActivationWizardForm_ActivationWizard_Load_You_have__0__days_left_in_your_subscription_, _licenseManager.TrialDaysLeft);
                }
            }
        }

        private List<User> GetAllowedUsers()
        {
            return ((Act.Web.Framework.Core.SessionManager)ACTSessionManager).Framework.Users.ActiveUsers.ToList();
        }

        private void LoadStrings()
        {
            Page.Title = string.Format(BravaVioShared.Strings.ActivationWizard_ActivationWizard_Load__0__Activation, _licenseManager.ProductName);
            lblWelcome.Text = string.Format(BravaVioShared.Strings.ActivationWizardForm_ActivationWizard_Load_Welcome_to_the__0__activation_wizard_, _licenseManager.ProductName);
            lblPurchaseLink.Text = BravaVioShared.Strings.ActivationWizardForm_ActivationWizard_Load_To_purchase_a_new_or_additional_licenses__please_visit_our_web_site_using_the_link_below_;
            lnkPurchaseLink.Text = BravaVioShared.Strings.ActivationWizardForm_ActivationWizard_Load_To_purchase_a_new_or_additional_licenses__please_visit_our_web_site_using_the_link_above_;
            lnkPurchaseLink.NavigateUrl = BravaVioShared.Strings.ActivationWizardForm_ActivationWizard_Load_To_purchase_a_new_or_additional_licenses__please_visit_our_web_site_using_the_link_above_;
            lblEnterSerial.Text = BravaVioShared.Strings.Default_LoadStrings_Enter_your_license_key_above__then_click_Next_to_validate_your_key_;
        }

        protected void Wizard1_ActiveStepChanged(object e, EventArgs o)
        {
            // A missing step (for example after Session was cleared) skips validation entirely.
            if (_sCurrentStep == null) return;

            // Validation runs only when advancing from the serial step to the user step; moving
            // back or between other steps passes through.
            if (Wizard1.ActiveStep == stepManageUsers && _sCurrentStep == stepEnterSerial.Name)
            {
                // Check that we have a valid license
                if (string.IsNullOrEmpty(tbLicenseKey.Text.Trim()))
                {
                    // Lowering the index by one undoes the advance, so the user stays on the page
                    // they were on.
                    Wizard1.ActiveStepIndex -= 1;

                    DisplayDialog(@"You must enter a license key.");
                }
                else if (CheckSerial() == false)
                {
                    Wizard1.ActiveStepIndex -= 1;
                }
            }

            // Recorded after any revert, so the next change compares against the step actually
            // shown.
            _sCurrentStep = Wizard1.ActiveStep.Name;
        }

        private void DisplayDialog(string e)
        {
            // JavaScriptStringEncode escapes quotes and line breaks so the message cannot end the
            // JavaScript string literal early.
            string script = @"alert(""" + HttpUtility.JavaScriptStringEncode(e) + @""");";
            ScriptManager.RegisterStartupScript(this, this.GetType(), @"Alert", script, true);
        }

        private bool CheckSerial()
        {
            // Any exception from the lookup becomes a dialog and a false result, which keeps the
            // wizard on the serial step.
            bool bResult = false;
            try
            {
                _licensingData = _licenseManager.GetLicensingDataForSerial(tbLicenseKey.Text.Trim());
                bResult = true;
            }
            catch (Exception ex)
            {
                // A message containing "already used" in any letter case gets the generic
                // invalid-key text; other errors show the raw exception message after the prefix.
                if (ex.Message.ToUpper().Contains(@"ALREADY USED"))
                    DisplayDialog(string.Format(BravaVioShared.Strings.ActivationWizardForm_CheckSerial_The_license_key__0__appears_to_be_invalid__Please_try_again_, tbLicenseKey.Text));
                else
                    DisplayDialog(string.Format(BravaVioShared.Strings.ActivationWizardForm_CheckSerial_, tbLicenseKey.Text) + ex.Message);
                bResult = false;
            }

            if (bResult == false) return bResult;

            // A lookup that returns nothing without throwing is treated as an invalid key.
            if (_licensingData == null)
            {
                DisplayDialog(string.Format(BravaVioShared.Strings.ActivationWizardForm_CheckSerial_The_license_key__0__appears_to_be_invalid__Please_try_again_, tbLicenseKey.Text));
                return false;
            }

            // For Test-type data the key is applied as a renewal code, and on success the
            // manager's refreshed data replaces the lookup result; if renewal fails, the lookup
            // result is kept.
            if (_licensingData.Type == BravaVio.LicensingMode.Test)
            {
                // Renew the license
                if (_licenseManager.ApplyRenewalCode(tbLicenseKey.Text.Trim()) == true)
                {
                    _licenseManager.RefreshLicensingData(true);
                    _licensingData = _licenseManager.GetLicensingData();
                }
            }

            // Dates in the year 1900 are replaced with the current time before they are shown and
            // registered.
            if (_licensingData.InstallDate.Year == 1900)
            {
                _licensingData.InstallDate = DateTime.Now;
            }

            if (_licensingData.LastVerificationDate.Year == 1900)
            {
                _licensingData.LastVerificationDate = DateTime.Now;
            }

            // Update the license counters and the licensed objects
            AddUsers();
            // Counters and grid are rebuilt from the data just loaded.
            FillInClients();

            return true;
        }

        /// <summary>
        /// Starts from NumberOfLicenses and subtracts each object that is not force-disabled.
        /// Example: 5 licenses and 3 objects, one disabled, gives 5 - 2 = 3. The result goes
        /// negative when enabled objects outnumber licenses.
        /// </summary>
        private int GetNumberOfAvailableLicenses()
        {
            int iCounter = _licensingData.NumberOfLicenses;
            for (int i = 0; i <= _licensingData.LicensedObjects.Count - 1; i++)
            {
                // A license that is forcefully disabled is not counted.
                if (_licensingData.LicensedObjects[i].ForceDisable == true) continue;

                iCounter -= 1;
            }
            return iCounter;
        }

        private void AddUsers()
        {
            // Total minus available is the count of enabled objects; in the example above, 5 - 3 =
            // 2.
            lblUsedLicenses.Text = (_licensingData.NumberOfLicenses - GetNumberOfAvailableLicenses()).ToString();

            lblTotalLicenses.Text = _licensingData.NumberOfLicenses.ToString();

            // Whole days of the duration, followed by the resource suffix.
            lblLicenseExpire.Text = _licensingData.LicenseDuration.Days + BravaVioShared.Strings.ActivationWizardForm_RefreshAllowedUsers_days;
        }

        private void FillInClients()
        {
            DataTable dt = new DataTable();

            // Create a bunch of columns cool at runtime
            dt.Columns.Add("User");
            dt.Columns.Add("ID");
            dt.Columns.Add("Database").Caption = "";

            DataRow dr;
            // With no licensed objects, one blank row is added so the grid still renders;
            // btnDelete recognises that row and ignores it.
            if (_licensingData.LicensedObjects.Count == 0)
            {
                dr = dt.NewRow();

                dr["User"] = "";
                dr["ID"] = "";
                dr["Database"] = "";

                dt.Rows.Add(dr);
            }
            else
            {
                // Rows are added in LicensedObjects order, so a grid row index is also a list
                // index, which btnDelete relies on.
                for (int i = 0; i < _licensingData.LicensedObjects.Count; i++)
                {
                    // Create a new row really cool at runtime
                    dr = dt.NewRow();

                    dr["User"] = _licensingData.LicensedObjects[i].Name;
                    dr["ID"] = _licensingData.LicensedObjects[i].ID;
                    dr["Database"] = _licensingData.LicensedObjects[i].DBName;

                    // Save row data
                    dt.Rows.Add(dr);
                }
            }

            // Fill the grid
            GridView1.DataSource = dt;
            GridView1.DataBind();
        }

        protected void GridView1_RowCreated(object e, GridViewRowEventArgs o)
        {
            if (o.Row.RowType == DataControlRowType.DataRow)
            {
                // Clicking anywhere on a data row posts back "Select$<index>" to the grid, so a
                // row can be selected without a select button.
                o.Row.Attributes.Add("OnClick", Page.ClientScript.GetPostBackEventReference(e as Control, @"Select$" + o.Row.RowIndex.ToString()));
            }
        }

        protected void OnFinishButtonClick(object e, WizardNavigationEventArgs o)
        {
            try
            {
                // Catches an install date left at its type's default value, whose year is 1.
                if (_licensingData.InstallDate.Year == 1)
                {
                    _licensingData.InstallDate = DateTimeOffset.Now;
                }

                // Register license
                if (_licenseManager.RegisterSerial(_licensingData) == true)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "", "", true);
                }
                else
                {
                    // Setting Cancel keeps the wizard on the current step, so the user can retry.
                    DisplayDialog(BravaVioShared.Strings.ActivationWizardForm_wizardControl1_FinishClick_The_license_could_not_be_activated_);
                    // Cancel
                    o.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception during registration is shown with its message, and finishing is
                // cancelled the same way.
                DisplayDialog(BravaVioShared.Strings.ActivationWizardForm_wizardControl1_FinishClick_The_license_could_not_be_activated_ + @" Error was: " + ex.Message);
                // Cancel
                o.Cancel = true;
            }
        }

        protected void btnDelete_Click(object e, EventArgs o)
        {
            // Check that there is a record selected and that it is not the empty row
            if (GridView1.SelectedIndex == -1) return;
            // Index 0 with an empty list is the blank placeholder row from FillInClients, not a
            // real entry.
            if (GridView1.SelectedIndex == 0 && _licensingData.LicensedObjects.Count == 0) return;

            // Removing an object frees one license, and the counters are recomputed right after.
            _licensingData.LicensedObjects.RemoveAt(GridView1.SelectedIndex);

            AddUsers();
            FillInClients();
        }

        protected void btnAdd_Click(object e, EventArgs o)
        {
            // The drop-down items were added as plain logon strings, so the selected text is the
            // logon to look up.
            string sCurrentUser = cbUsers.Text;
            User user = _list_of_allowed_users.FirstOrDefault(x => x.UserLogOn == sCurrentUser);
            if (user == null) return;

            // Adding stops without a message when no licenses are left.
            if (GetNumberOfAvailableLicenses() <= 0) return;

            string sDBName = ((Act.Web.Framework.Core.SessionManager)ACTSessionManager).Framework.CurrentDatabase;
            // Compares logon and database name, ignoring case; the same user may still be licensed
            // for a different database.
            if (_licensingData.LicensedObjects.Any(x => x.Name.ToLower() == user.UserLogOn.ToLower() && x.DBName.ToLower() == sDBName.ToLower()))
            {
                DisplayDialog(string.Format(Strings.ActivationWizardForm_btnAddUser_Click_The_user__0__has_already_been_activated_for_the_database__1_, user.UserLogOn, sDBName));
                return;
            }

            _licensingData.LicensedObjects.Add(new BravaVio.LicensedObject()
            {
                Type = BravaVio.LicensedObjectType.lpo_User,
                ID = user.ID.ToString(),
                Name = user.UserLogOn,
                DBName = sDBName
            });

            // The grid and counters are refreshed so the new object appears and counts as used.
            FillInClients();
            AddUsers();
        }
    }
}
