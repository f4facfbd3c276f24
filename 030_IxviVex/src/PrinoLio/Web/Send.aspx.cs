/*
 * Runs a web page inside the Act! web client that sends SMS messages either to the current contact
 * or to every contact in the current lookup, group or company. On first load, Page_Load checks the
 * session and the database and loads account settings through LoadPreferences. It then works out
 * from the current view which contacts are in scope and saves the contact and contact list in
 * session state; on postbacks the account is read back from session. Choosing a template reads the
 * file into the message box. The send button merges the text per contact, sends it through
 * PrinoLio and records history. Further helpers create or check the SMS activity and history
 * types, resolve contact fields and count message parts.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Entities;
using Act.Framework.Groups;
using Act.Framework.Histories;
using Act.Framework.MutableEntities;
using Act.Framework.Phones;
using Act.Shared.Collections;
using Act.Web.Framework;
using Act.Web.Framework.Core;
using IxviVex;
using ScriptManager = System.Web.UI.ScriptManager;

#endregion

namespace PrinoLio.Web
{
    public partial class Send : Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected Label lblContactName;
        protected Label lblLookupCount;
        protected Label lblCredentials;
        protected Label lblOverLimit;
        protected TextBox txtMessage;
        protected DropDownList ddPhoneNumbers;
        protected DropDownList ddLookupNumbers;
        protected DropDownList ddlTemplate;
        protected CheckBox chkOverride;
        protected Button btnSend;
        protected Image imgLogo;
        protected HyperLink lnkHelp;
        protected Label charcount;
        protected HiddenField lookupCount;
        protected HiddenField hTemplate;
        protected HiddenField hTemplateCC;
        protected RadioButton rbCurrentLookup;
        protected RadioButton rbCurrentContact;
        protected ScriptManager MainScriptManager;
        protected System.Web.UI.UpdatePanel pnlTemplateSelect;
        protected ScriptManager ScriptManager1;

        /// <summary>
        /// Rebuilt on every request: set from the current contact ID on first load, and read back
        /// from Session["CurrentContact"] before a template merge or a send, because page fields do
        /// not survive a postback.
        /// </summary>
        protected Contact currentContact;
        private List<ListItem> contactNumberList;

        private List<ListItem> lookupNumberList;
        protected string replyto;
        /// <summary>
        /// Set by LoadPreferences only for accounts that are not trials.
        /// </summary>
        private Guid? accountId;
        /// <summary>
        /// Account settings for the current user; null blocks sending. Filled by LoadPreferences on
        /// first load and from Session["myAccount"] on postbacks, so btnSend_Click depends on
        /// Page_Load having run first in the same request.
        /// </summary>
        private AccountSettings myAccount;

        protected override void OnPreInit(EventArgs e)
        {
            base.OnPreInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A missing session manager throws here, so the outer catch reports it as a
                // browser alert instead of failing later on a null reference.
                if (ACTSessionManager == null) throw new Exception("ACT! Session Expired");

                var prinoLio = new PrinoLio(ACTSessionManager);
                if (!prinoLio.isValidDatabase())
                {
                    // Passing false does not end the response, so the return is needed to keep the
                    // rest of the load from running.
                    Response.Redirect("InvalidDatabase.aspx", false);

                    return;
                }

                if (!IsPostBack)
                {
                    lblOverLimit.Text = "";

                    chkOverride.Visible = false;
                    LoadPreferences();

                    // Because && binds tighter than ||, the blank key or secret test only
                    // redirects accounts that are not trials. A missing account or a missing id
                    // always redirects; a trial account with a blank key and secret stays on the
                    // page.
                    if (myAccount == null || myAccount.id == null ||
                        (string.IsNullOrWhiteSpace(myAccount.mmKey) ||
                         string.IsNullOrWhiteSpace(myAccount.mmSecret)) && myAccount.isTrial != true)
                    {
                        Response.Redirect("~/PRINOLIOWeb/AccountSetup.aspx", false);

                        return;
                    }


                    // Stays null when no view is set or the view lookups fail; the checks below
                    // treat null and an empty list the same way.
                    ContactList clist = null;

                    if (!string.IsNullOrWhiteSpace(ACTSessionManager.CurrentView))
                    {
                        //if launching from Companies view
                        if (ACTSessionManager.CurrentView.Contains("Companies") &&
                            !ACTSessionManager.CurrentView.Contains("CompaniesAlt"))
                        {
                            // Takes the first group returned for the current group ID. The group's
                            // contacts become the send target, and the single-contact phone list
                            // is hidden because only the lookup field list applies.
                            Group activeGroup = ACTSessionManager.Framework.Groups.GetGroupsByID(null,
                                new[] { new Guid(ACTSessionManager.Groups.CurrentGroupID) })[0];

                            if (activeGroup != null)
                            {
                                Session["ActiveCompanyGroup"] = activeGroup;

                                clist = activeGroup.GetContacts(null);

                                rbCurrentLookup.Text = "Group - " + activeGroup.Name + " (Contacts)";

                                ddPhoneNumbers.Visible = false;

                                // A group with no contacts disables the send button and shows an
                                // alert when the page starts.
                                if (clist == null || clist.Count == 0)
                                {
                                    ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "ContactError", "alert('Contacts in the selected lookup does not have a matching field that is required for Communications Portal to send a SMS.\\nContact not found.');", true);
                                    btnSend.Enabled = false;
                                }
                            }
                        }
                        else if (ACTSessionManager.CurrentView.Contains("CompaniesAlt"))
                        {
                            //as above, but for CompaniesAlt view
                            Company activeCompany = ACTSessionManager.Framework.Companies.GetCompaniesByID(null,
                                new[] { new Guid(ACTSessionManager.Companies.CurrentCompanyID) })[0];
                            // Same flow for a single company: its contacts become the list, and
                            // the lookup option is preselected here.
                            if (activeCompany != null)
                            {
                                Session["ActiveCompany"] = activeCompany;

                                clist = activeCompany.GetContacts(null);

                                ddPhoneNumbers.Visible = false;

                                rbCurrentLookup.Text = "Company - " + activeCompany.Name + " (Contacts)";
                                rbCurrentLookup.Checked = true;

                                if (clist == null || clist.Count == 0)
                                {
                                    ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "ContactError", "alert('Contacts in the selected lookup does not have a matching field that is required for Communications Portal to send a SMS.\\nContact not found.');", true);
                                    btnSend.Enabled = false;
                                }
                            }
                        }

                        else
                        {
                            // Each lookup has its own catch that swallows all errors, so a failed
                            // contact lookup does not stop the contact list from loading, and the
                            // reverse; either value may stay null.
                            try
                            {
                                currentContact = ACTSessionManager.Framework.Contacts.GetContactsByID(null,
                                    new[] { new Guid(ACTSessionManager.CurrentContactID) })[0];
                            }
                            catch
                            {
                                // fail silently if lookup fails
                            }

                            try
                            {
                                clist = ACTSessionManager.Contacts.CurrentContactList;
                            }
                            catch
                            {
                            }
                        }
                    }

                    // Precedence reads this as "a contact, or a non-empty list". With neither,
                    // only the template list is loaded.
                    if (currentContact != null || clist != null && clist.Count > 0)
                    {
                        if (currentContact !=
                            null)
                            lblContactName.Text = string.Format("{0} {1}", currentContact.FullName,
                                currentContact.Company);
                        else
                        {
                            rbCurrentContact.Visible = false;
                            lblContactName.Visible = false;
                        }

                        if (clist != null && clist.Count > 0)
                        {
                            // Example: a list of 1 shows "1 contact" and a list of 5 shows "5
                            // contacts"; the hidden field then carries "Count:5" to the browser.
                            lblLookupCount.Text = string.Format("{0} contact{1}", clist.Count,
                                clist.Count == 1 ? "" : "s");
                            lookupCount.Value = "Count:" + clist.Count;
                            // Example: a maxSend of 100 with 250 contacts shows the warning and
                            // the override box, and the lookup option stays disabled unless the
                            // box is checked. With no maxSend there is no limit.
                            if (myAccount != null && myAccount.maxSend.HasValue && myAccount.maxSend.Value < clist.Count)
                            {
                                lblOverLimit.Text = "Send exceeds the Maximum send limit of " + myAccount.maxSend +
                                                    " please choose 'Override' if you wish to continue";
                                chkOverride.Visible = true;
                                rbCurrentLookup.Enabled = chkOverride.Checked;
                            }
                        }
                        else
                        {
                            // With no list, sending to the lookup cannot be chosen.
                            rbCurrentLookup.Enabled = false;
                        }

                        // Picks the default recipient option from the view. The Contacts view
                        // prefers the lookup when it has contacts. Company views force the lookup
                        // and hide the single contact. Any other view defaults to the single
                        // contact.
                        if (ACTSessionManager.CurrentView == "Contacts")
                        {
                            if (ACTSessionManager.Contacts.CurrentContactList != null &&
                                ACTSessionManager.Contacts.CurrentContactList.Count > 0)
                            {
                                rbCurrentLookup.Checked = true;
                                rbCurrentContact.Checked = false;
                            }
                            else
                            {
                                rbCurrentContact.Checked = true;
                                rbCurrentLookup.Checked = false;
                            }
                        }
                        else if (ACTSessionManager.CurrentView.Contains("Companies") ||
                                 ACTSessionManager.CurrentView.Contains("CompaniesAlt"))
                        {
                            rbCurrentContact.Checked = false;
                            rbCurrentLookup.Checked = true;

                            rbCurrentContact.Visible = false;
                            lblContactName.Visible = false;
                        }
                        else
                        {
                            rbCurrentContact.Checked = true;
                            rbCurrentLookup.Checked = false;
                        }

                        // Load the Contact field list via DropDownList input fields
                        LoadPhoneFieldList();

                        LoadTemplateList();
                    }
                    else
                    {
                        // With no contacts in scope, myAccount is replaced with whatever is stored
                        // under the quaroLio session key, and the template list is still loaded.
                        myAccount = Session["quaroLio"] as AccountSettings;
                        LoadTemplateList();
                    }

                    // Both values are kept for postbacks: Load_Template and btnSend_Click read
                    // them back because page fields are reset on each request.
                    HttpContext.Current.Session["CurrentContact"] = currentContact;

                    Session["CurrentContacts"] = clist;
                }
                else
                {
                    // Postbacks skip LoadPreferences and reuse the settings it cached in session.
                    myAccount = Session["myAccount"] as AccountSettings;
                }
            }
            catch (Exception ex)
            {
                // JavaScriptStringEncode escapes quotes and line breaks in the message and stack
                // trace so they do not break the alert string.
                ScriptManager.RegisterStartupScript(this, typeof(string), "PrinoLioError",
                    string.Format("alert('{0}');", HttpUtility.JavaScriptStringEncode(ex.Message + ex.StackTrace)), true);
            }
        }

        // LoadTemplateList method
        // This method will refresh the value list of the message template dropdown.
        protected void LoadTemplateList(string setTemplateName = null)
        {
            // Clearing first lets the list be rebuilt without duplicate entries.
            ddlTemplate.Items.Clear();

            var prinoLio = new PrinoLio(ACTSessionManager);
            var templateList = prinoLio.LoadTemplateList(null);

            // The placeholder has no value, so ListItem.Value returns its text; this is why
            // Load_Template also tests for this text.
            ddlTemplate.Items.Add(
                new ListItem
                {
                    Text = "(Select a Message Template)",
                    Value = null
                });

            foreach (var s in templateList)
            {
                var fullPath = s;
                // Only the file name without folder or extension is shown, so a path ending in
                // Welcome.txt is listed as Welcome. The full path is kept as the value that
                // Load_Template reads.
                var filename = Path.GetFileNameWithoutExtension(fullPath);

                // Entries whose name part is empty are not listed.
                if (string.IsNullOrWhiteSpace(filename)) continue;

                // The entry matching setTemplateName, ignoring case, is selected; with no name
                // given, nothing is selected and the placeholder shows.
                ddlTemplate.Items.Add(
                    new ListItem
                    {
                        Text = filename,
                        Value = fullPath,
                        Selected =
                            (!string.IsNullOrEmpty(setTemplateName) &&
                             filename.Equals(setTemplateName, StringComparison.OrdinalIgnoreCase))
                    });
            }
        }

        // LoadTemplate method
        // This method reads the selected template file and populates the Message field.
        private void Load_Template()
        {
            var filename = "";
            var _template = "";
            var fileExists = false;

            // Dump the template file chosen directly into the message field...
            if (ddlTemplate != null && ddlTemplate.SelectedItem != null)
                try
                {
                    // Stores the selected template path in session; btnSend_Click later overwrites
                    // the same key with the message text.
                    HttpContext.Current.Session["MessageText"] = ddlTemplate.SelectedItem.Value;
                    filename = ddlTemplate.SelectedItem.Value;

                    //clear the message if they select the none option
                    if (string.IsNullOrWhiteSpace(filename) || ddlTemplate.Text == "SMS Message" ||
                        ddlTemplate.SelectedItem.Text == "(Select a Message Template)")
                    {
                        hTemplate.Value = "";
                        hTemplateCC.Value = "";
                        txtMessage.Text = "";
                        return;
                    }

                    // A path is read only if it appears in the current template list from PrinoLio
                    // and exists on disk; otherwise the method returns and the message box is left
                    // as it was.
                    fileExists = IsListedTemplate(filename) && File.Exists(filename);

                    // Template does not exists...
                    if (!fileExists) return;

                    _template = File.ReadAllText(filename);

                    // Fix for incompatible tokens... change 'contact for companyname'
                    if (!string.IsNullOrWhiteSpace(_template))
                        _template = _template.Replace(":contact for:", ":contact_for:");

                    // The contact comes from session because currentContact is not set during a
                    // postback; a null contact is passed to the merge as is.
                    currentContact = HttpContext.Current.Session["CurrentContact"] as Contact;

                    // This merge uses TextMerge's default settings and fills only contact fields,
                    // unlike MergeMessage, which also sets square brackets, the ":" separator, the
                    // company and the user.
                    var mergeParser = new TextMerge(new ActLibrary(ACTSessionManager.Framework));
                    var mergedTemplate = mergeParser.MergeText(_template, currentContact, null, null, null, null,
                        null, null, null, null);

                    // The raw template and the merged text are both kept in hidden fields for the
                    // page.
                    hTemplate.Value = _template;
                    hTemplateCC.Value = mergedTemplate;

                    // A single contact sees the merged text. For a lookup the raw template stays
                    // in the box, because SendToLookup merges it for each contact at send time.
                    if (rbCurrentContact.Checked == true)
                        txtMessage.Text = mergedTemplate;
                    else
                        txtMessage.Text = _template;

                    // Token Processing Complete
                }
                catch (Exception ex)
                {
                    // Any read or merge error is shown in the message box instead of the template.
                    txtMessage.Text = ex.Message;
                }
        }

        /// <summary>
        /// Returns true only when path matches an entry of the current template list, ignoring
        /// case; a null list gives false. Load_Template uses it so that only listed template files
        /// are read from disk.
        /// </summary>
        private bool IsListedTemplate(string path)
        {
            var prinoLio = new PrinoLio(ACTSessionManager);
            var templateList = prinoLio.LoadTemplateList(null);
            if (templateList == null) return false;

            foreach (var s in templateList)
                if (string.Equals(s, path, StringComparison.OrdinalIgnoreCase))
                    return true;

            return false;
        }

        // LoadPreferences method
        // This method loads the account settings for the current ACT! user.
        private void LoadPreferences()
        {
            // The SMS region is saved in session because SendToContact and SendToLookup pass it to
            // PrinoLio during later postbacks.
            var prinoLio = new PrinoLio(ACTSessionManager.Framework);
            var loc = prinoLio.GetMySMSRegion();

            Session["MySMSRegion"] = loc;
            // .Result blocks the request until the settings arrive; they are then cached in
            // session for postbacks.
            myAccount = PrinoLio.LoadPreferences(ACTSessionManager.Framework.WebAPI.WebAPIURL,
                ACTSessionManager.Framework.CurrentDatabase,
                ACTSessionManager.Framework.CurrentUser.UserLogOn,
                ACTSessionManager.Framework.CurrentUser.ID, loc).Result;

            Session["myAccount"] = myAccount;

            if (myAccount != null)
            {
                // A trial account shows its trial status; any other account keeps its id in
                // accountId and clears the label.
                if (myAccount.isTrial == true)
                    lblCredentials.Text = myAccount.trialStatus;
                else
                {
                    accountId = myAccount.id;
                    lblCredentials.Text = "";
                }

                if (!string.IsNullOrWhiteSpace(myAccount.location))
                {
                    // Appends to the link's existing address, so a location value L adds
                    // "?location=L"; each call appends again.
                    lnkHelp.NavigateUrl += "?location=" + myAccount.location;
                }
            }

            // Flag to turn on or off the SMS Communications Portal...
            btnSend.Enabled = myAccount != null && myAccount.id != null;
        }

        // The SendButtonClicked method handles the event sent when the Send SMS button is clicked.
        // The method, using the parameters entered will send an SMS.
        public void btnSend_Click(object sender, EventArgs e)
        {
            // Stops when any validator on the page fails.
            if (!Page.IsValid) return;

            try
            {
                // A null myAccount means no account settings were found, which shows a setup alert
                // instead of sending.
                if (myAccount != null)
                {
                    // Keeps the typed text in session; it is cleared again after a send whose
                    // history was recorded.
                    HttpContext.Current.Session["MessageText"] = txtMessage.Text;

                    // The radio buttons decide the target; if neither is checked, nothing is sent.
                    if (rbCurrentContact.Checked)
                    {
                        // The selected item's value is a phone field name, turned into a
                        // descriptor that reads the number from a contact.
                        var fd = ddPhoneNumbers.SelectedItem;

                        var fieldDescriptor =
                            ACTSessionManager.Framework.PhoneManager.GetPhoneNumberFieldDescriptor(fd.Value);

                        // The contact and, below, the contact list come from the session values
                        // that Page_Load saved on first load.
                        currentContact = HttpContext.Current.Session["CurrentContact"] as Contact;

                        SendToContact(fieldDescriptor);
                    }
                    else if (rbCurrentLookup.Checked)
                    {
                        var fd = (ListItem)ddLookupNumbers.SelectedItem;

                        var fieldDescriptor =
                            ACTSessionManager.Framework.PhoneManager.GetPhoneNumberFieldDescriptor(fd.Value);

                        var contacts = HttpContext.Current.Session["CurrentContacts"] as ContactList;

                        SendToLookup(fieldDescriptor, contacts);
                    }
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, typeof(string), "AccountSetupRequired", "alert('Account Setup  Required');", true);
                }
            }
            catch (Exception ex)
            {
                ScriptManager.RegisterStartupScript(this, typeof(string), "PrinoLioError", string.Format("alert('{0}');", HttpUtility.JavaScriptStringEncode(ex.Message + ex.StackTrace)), true);
            }
        }

        /// <summary>
        /// Builds a merge with square-bracket tokens and ":" between token parts, filling contact
        /// fields, the contact's linked company and the current user's contact record.
        /// SendToContact and SendToLookup call it once per recipient, so each message carries that
        /// contact's own values.
        /// </summary>
        private string MergeMessage(Contact c, string templateText)
        {
            var ll = new ActLibrary(ACTSessionManager.Framework);
            var mp = new TextMerge(ll);

            mp.UseSquareBrackets();
            mp.FieldSeparator = ':';

            return mp.MergeText(templateText, c, ll.Contacts.GetLinkedCompany(c), null, null, null, null,
                ACTSessionManager.Framework.CurrentUser.Contact, null, null);
        }

        /// <summary>
        /// Reads the chosen phone field from the contact, formats the number, merges the text and
        /// sends one sms through PrinoLio.SendMessage, using the region saved in session.
        /// </summary>
        private void SendToContact(PhoneNumberFieldDescriptor sendFd)
        {
            var pn = sendFd.GetValue(currentContact) as PhoneNumber;

            var sms = PrinoLio.FormatPhoneNumber(pn);
            var smsText = MergeMessage(currentContact, txtMessage.Text);

            // Each message gets a new Guid and carries the account, database, user and contact
            // details, the trial token, and the ids of the sent and reply history types looked up
            // by name.
            var messageToSend = new sms
            {
                accountId = myAccount.id,
                messageId = Guid.NewGuid(),
                dbUserId = ACTSessionManager.Framework.CurrentUser.ID,
                contactId =currentContact.ID.ToString(),
                contactName = currentContact.FullName,
                contactCompany = (string)currentContact.Company,
                dbName = (string)ACTSessionManager.Framework.CurrentDatabase,
                dbUsername = (string)ACTSessionManager.Framework.CurrentUser.UserLogOn,
                message = smsText,
                phoneNumber = (string)sms,
                countryCode = pn.CountryCode,
                trialToken = myAccount.trialToken,
                sentTypeId = ACTSessionManager.Framework.Histories
                    .GetHistoryType(@"4_GarveVia-SMS-Sent").HistoryTypeId,
                replyTypeId = ACTSessionManager.Framework.Histories.GetHistoryType("4_GarveVia-SMS-Reply")
                    .HistoryTypeId
            };



            string trialError;

            // The out string carries PrinoLio's status text, which is shown in the alerts below
            // whatever the outcome.
            var result = PrinoLio.SendMessage(messageToSend, out trialError, HttpContext.Current.Session["MySMSRegion"] as string);
            if (result == true)
            {
                var smsAct = new PrinoLio(ACTSessionManager);
                // History is written only after a successful send. On success the status text and
                // "Message sent." are registered under separate keys so both alerts appear, and
                // the message box is cleared.
                if (smsAct.RecordHistory(currentContact, messageToSend))
                {
                    HttpContext.Current.Session["MessageText"] = null;

                    ScriptManager.RegisterStartupScript(this, typeof(string), "ContactSendResult",
                        "alert('" + trialError + "');", true);
                    ScriptManager.RegisterStartupScript(this, typeof(System.Web.UI.Page), "ContactSendComplete",
                        "alert('Message sent.');", true);
                    txtMessage.Text = "";
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, typeof(string), "ContactHistoryStatus",
                        "alert('" + trialError + "');", true);
                }

                return;
            }

            // A failed send shows only the status text and leaves the message in the box.
            ScriptManager.RegisterStartupScript(this, typeof(string), "ContactSendStatus",
                (string)string.Format("alert('{0}');", trialError), true);
        }

        //SMS sent to all lookup
        private void SendToLookup(PhoneNumberFieldDescriptor sendFd, ContactList contacts)
        {
            // One sms is built per contact that has a number in the chosen field. A
            // contact-to-message map is kept so RecordHistory can write each history entry against
            // the right contact.
            var messagesToSend = new List<sms>();
            var linkedContacts = new Dictionary<Contact, sms>();
            //step through each contact and add them to the list
            foreach (Contact acont in contacts)
            {
                var foundNumber = sendFd.GetValue(acont) as PhoneNumber;
                // Contacts with no number or a blank formatted number are skipped: for 10 contacts
                // where 3 lack the field, 7 messages are built. If all are skipped, the empty list
                // is still passed to SendMessages.
                if ((foundNumber == null) || string.IsNullOrWhiteSpace(foundNumber.FormattedNumber))
                {
                    continue;
                }

                sms sms;
                var sendingNumber = PrinoLio.FormatPhoneNumber(foundNumber);

                // The message text is merged separately for each contact, so tokens resolve to
                // that contact's own values.
                sms = new sms
                {
                    accountId = myAccount.id,
                    messageId = Guid.NewGuid(),
                    contactId = acont.ID.ToString(),
                    contactName = acont.FullName,
                    contactCompany = (string)acont.Company,
                    dbName = (string)ACTSessionManager.Framework.CurrentDatabase,
                    dbUsername = ACTSessionManager.Framework.CurrentUser.UserLogOn,
                    dbUserId = ACTSessionManager.Framework.CurrentUser.ID,
                    message = MergeMessage(acont, txtMessage.Text),
                    phoneNumber = sendingNumber,
                    countryCode = foundNumber.CountryCode,
                    trialToken = myAccount.trialToken,
                    sentTypeId =
                        ACTSessionManager.Framework.Histories.GetHistoryType(@"4_GarveVia-SMS-Sent")
                            .HistoryTypeId,
                    replyTypeId =
                        ACTSessionManager.Framework.Histories.GetHistoryType("4_GarveVia-SMS-Reply")
                            .HistoryTypeId
                };

                // The map and the list hold the same sms objects: the list is sent, and the map
                // drives history recording.
                linkedContacts.Add(acont, sms);

                messagesToSend.Add(sms);
            }


            string tstToken;
            // All messages go out in one SendMessages call, and history is recorded only when it
            // returns true.
            var result = PrinoLio.SendMessages(messagesToSend, out tstToken, HttpContext.Current.Session["MySMSRegion"] as string);

            if (result == true)
            {
                var smsAct = new PrinoLio(ACTSessionManager);
                // A failure while recording history shows only the status text and leaves the
                // message in the box.
                if (smsAct.RecordHistory(linkedContacts))
                {
                    Session["MessageText"] = null;

                    ScriptManager.RegisterStartupScript(this, typeof(string), "LookupSendResult",
                        "alert('" + tstToken + "');", true);
                    ScriptManager.RegisterStartupScript(this, typeof(System.Web.UI.Page), "LookupSendComplete",
                        "alert('Messages sent.');", true);
                    txtMessage.Text = "";
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, typeof(string), "LookupHistoryStatus",
                        "alert('" + tstToken + "');", true);
                }
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, typeof(string), "ContactSendStatus",
                    string.Format("alert('{0}');", tstToken), true);
            }
        }

        // This routine will interpret the type of field, and return the Act! Contact Field Descriptor object...
        private ContactFieldDescriptor getFieldDescriptor(string _FieldName)
        {
            // Resolves a field name to a contact field descriptor, or throws "Field ... does not
            // exist." when the lookups below find nothing or fail.
            ContactFieldDescriptor fld = null;

            try
            {
                // A name containing ":" is treated as a token: an upper-case second character
                // selects alias lookup, anything else display lookup. That branch returns whatever
                // the lookup gives, which may be null. A name of a single ":" throws on the index
                // inside the try and ends at the final exception.
                if (_FieldName.IndexOf(":") > -1) // Name contains a token...
                {
                    if (char.IsUpper(_FieldName[1]))
                    {
                        fld = (ContactFieldDescriptor)ACTSessionManager.Framework.Contacts
                            .GetContactFieldDescriptor(_FieldName, FieldNameType.Alias);
                    }
                    else
                    {
                        fld = (ContactFieldDescriptor)ACTSessionManager.Framework.Contacts
                            .GetContactFieldDescriptor(_FieldName, FieldNameType.Display);
                    }

                    return fld;
                }
                else
                {
                    // Tries the database field name first; errors from this lookup are ignored so
                    // the display-name search can still run.
                    try
                    {
                        var myFld = (ContactFieldDescriptor)ACTSessionManager.Framework.Contacts
                            .GetContactFieldDescriptor(_FieldName, FieldNameType.Database);
                        if (myFld != null)
                        {
                            fld = myFld;
                            return fld;
                        }
                    }
                    catch
                    {
                        // Field not found by name... Do Nothing...
                    }

                    // User or Corporate Field... search UDF Collection...
                    var allFields = ACTSessionManager.Framework.Contacts
                        .GetContactFieldDescriptors();
                    // Then compares display names without regard to case, through ToLower, so
                    // "home phone" matches "Home Phone".
                    foreach (var cfd in allFields)
                        if (_FieldName.ToLower() == cfd.DisplayName.ToLower())
                            // found...
                        {
                            fld = cfd;
                            return fld;
                        }
                }
            }
            catch
            {
                // Field not found... 
            }

            // Field not found...
            throw new Exception("Field '" + _FieldName + "' does not exist.");
        }

        //This section will check for the activity and history types needed by the web app
        #region Database_Init

        //This section will create the SMS activity type and its history types when they are missing
        public void Initialise_Database()
        {
            // If the activity type is missing, creates it with all four history types and returns.
            // Otherwise it adds whichever of the four history types the activity type lacks.
            // Errors are shown in an alert.
            try
            {
                //save a reference to the framework
                var actfwk = ACTSessionManager.Framework;

                //look for the SMS activity type
                var smsActivityType = actfwk.Activities.GetActivityType("Notes");

                // A missing activity type shows a wait alert, then is created in one step with its
                // four history types.
                if (smsActivityType == null)
                {
                    ScriptManager.RegisterStartupScript(this, typeof(string), "DBUpdate",
                        "alert('Please wait while we complete tables on your actdemo database for PRINOLIO...');", true);

                    var smsResults = new[]
                    {
                        new BareCustomHistoryType("4_GarveVia-SMS-Sent", "", HistoryClearType.Completed, true),
                        new BareCustomHistoryType("4_GarveVia-SMS-Reply", "", HistoryClearType.NotCompleted, false),
                        new BareCustomHistoryType("SMS Results", "", HistoryClearType.NotCompleted, false),
                        new BareCustomHistoryType("SMS Sent", "", HistoryClearType.Erased, false)
                    };

                    //create the activity type using the image of an existing type
                    var imageType = actfwk.Activities.GetActivityType("Call");
                    // The new type reuses the Call activity type's image and is read back
                    // afterwards, so the alert can report whether creation worked.
                    actfwk.Activities.InsertCustomActivityType("Notes", "", imageType.Image, true, smsResults);

                    smsActivityType = actfwk.Activities.GetActivityType("Notes");

                    ScriptManager.RegisterStartupScript(this, typeof(string), "DBUpdateResult",
                        string.Format("alert('SMS activity type {0}.');",
                            smsActivityType == null ? "could not be created" : "created"), true);
                    return;
                }

                //try and load the history types first
                var sentType = actfwk.Histories.GetHistoryType("4_GarveVia-SMS-Sent");
                var replyType = actfwk.Histories.GetHistoryType("4_GarveVia-SMS-Reply");
                var resultsType = actfwk.Histories.GetHistoryType("SMS Results");
                var regardingSentType = actfwk.Histories.GetHistoryType("SMS Sent");

                // The count of missing types sizes the array of history types passed to the
                // update.
                var missingCount = 0;
                if (sentType == null) missingCount++;
                if (replyType == null) missingCount++;
                if (resultsType == null) missingCount++;
                if (regardingSentType == null) missingCount++;

                //copy the existing history types of the activity type
                var existingTypes = actfwk.Histories.GetHistoryTypes(smsActivityType, false, true);
                // Example: 3 existing types and 2 missing ones give an array of 5. The copy loop
                // fills slots 0 to 2, and the new types take slots 3 and 4 in order.
                var allTypes = new BareCustomHistoryType[existingTypes.Length + missingCount];

                var hasCompleted = false;
                var hasErased = false;
                var index = 0;
                for (; index < existingTypes.Length; index++)
                {
                    allTypes[index] = new BareCustomHistoryType(existingTypes[index]);

                    // Records whether a Completed or an Erased clear type already exists; a new
                    // type then takes NotCompleted instead of that clear type.
                    if (existingTypes[index].ClearType == HistoryClearType.Completed)
                        hasCompleted = true;
                    else if (existingTypes[index].ClearType == HistoryClearType.Erased)
                        hasErased = true;
                }

                //create the history types that do not exist
                if (sentType == null)
                    allTypes[index++] = new BareCustomHistoryType("4_GarveVia-SMS-Sent", "SMS message sent",
                        hasCompleted ? HistoryClearType.NotCompleted : HistoryClearType.Completed, false);

                if (replyType == null)
                    allTypes[index++] = new BareCustomHistoryType("4_GarveVia-SMS-Reply", "SMS reply received",
                        hasErased ? HistoryClearType.NotCompleted : HistoryClearType.Erased, false);

                if (resultsType == null)
                    allTypes[index++] = new BareCustomHistoryType("SMS Results", "SMS results",
                        hasErased ? HistoryClearType.NotCompleted : HistoryClearType.Erased, false);

                if (regardingSentType == null)
                    allTypes[index++] = new BareCustomHistoryType("SMS Sent", "SMS sent",
                        hasErased ? HistoryClearType.NotCompleted : HistoryClearType.Erased, false);

                // The activity type is updated, with the existing types plus the new ones, only
                // when at least one history type was missing.
                if (sentType == null || replyType == null || resultsType == null || regardingSentType == null)
                    actfwk.Activities.UpdateCustomActivityType(smsActivityType, true, allTypes);
            }
            catch (Exception ex)
            {
                ScriptManager.RegisterStartupScript(this, typeof(string), "PrinoLioError",
                    string.Format("alert('{0}');", "Error: " + ex.Message + ex.StackTrace), true);
            }
        }

        //Check to see if the ACT! database is initialised...
        public bool Is_Database_Initialised(ActFramework actfwk)
        {
            // Returns true only when the activity type exists and its history types include all
            // four names; a missing activity type returns false at once.
            var result = false;
            ActivityType act;
            HistoryType[] types;
            var historyTokenSMSResults = false;
            var historyTokenSMSSent = false;
            var historyRegardingResults = false;
            var historyRegardingSMSSent = false;

            act = actfwk.Activities.GetActivityType("Notes");

            if (act == null) return result;

            // Reads the history types attached to that activity type.
            types = actfwk.Histories.GetHistoryTypes(act, true);

            // check the histories for the token types first...

            foreach (var ht in types)
            {
                // Names are compared exactly, case included; one match per type is enough.
                if (ht.Name == @"4_GarveVia-SMS-Sent")
                {
                    historyTokenSMSSent = true;
                    continue;
                }

                if (ht.Name == "4_GarveVia-SMS-Reply")
                {
                    historyTokenSMSResults = true;
                    continue;
                }

                // check the regarding types second...

                if (ht.Name == "SMS Results")
                {
                    historyRegardingResults = true;
                    continue;
                }

                if (ht.Name == "SMS Sent") historyRegardingSMSSent = true;
            }

            result = historyTokenSMSSent && historyTokenSMSResults &&
                     historyRegardingSMSSent && historyRegardingResults;

            return result;
        }

        #endregion Database_Init

        #region ddlTemplate_SelectedIndexChanged
        /// <summary>
        /// Selecting a template reloads the message box through Load_Template.
        /// </summary>
        protected void ddlTemplate_SelectedIndexChanged1(object sender, EventArgs e)
        {
            Load_Template();
        }

        #endregion ddlTemplate_SelectedIndexChanged

        #region UpdateCharacterCount
        /// <summary>
        /// Counts characters and message parts for the text in the box and writes the summary to
        /// charcount.
        /// </summary>
        private void UpdateCharacterCount()
        {
            const int maxLength = 160;

            //get the message text
            var bytes = Encoding.ASCII.GetBytes(txtMessage.Text);
            // Encoding to ASCII and back replaces non-ASCII characters with "?", so a changed
            // string marks the text as Unicode.
            string message = Encoding.ASCII.GetString(bytes);
            var messageLength = message.Length;
            var isUnicode = message != txtMessage.Text;

            //a single message holds 160 characters, each part of a longer message 153
            var singleMessageLength = 160.0;
            // Example: 200 plain characters use 153 per part, so ceil(200 / 153) gives 2 messages;
            // exactly 160 characters stays 1 message.
            if (!isUnicode && messageLength > 160)
            {
                singleMessageLength = 153.0;
            }

            //a single unicode message holds 70 characters, each part of a longer one 67
            if (isUnicode)
            {
                // Example: 100 Unicode characters use 67 per part, so ceil(100 / 67) gives 2
                // messages; 70 or fewer gives 1.
                singleMessageLength = 70.0;
                if (messageLength > 70) singleMessageLength = 67.0;
            }

            var messagesCount = Math.Ceiling(messageLength / singleMessageLength);

            var toEachContact = rbCurrentLookup.Checked;
            // When sending to the lookup, the part count is multiplied by the size of the current
            // contact list, so 2 parts to 50 contacts gives 100.
            if (toEachContact) messagesCount *= ACTSessionManager.Contacts.CurrentContactList.Count;

            var sb = new StringBuilder();

            // Pluralises both counts, as in "1 character, 1 Message" or "200 characters, 2
            // Messages".
            sb.Append(string.Format("{0} character{1}", message.Length, message.Length == 1 ? "" : "s"));
            sb.Append(string.Format(", {0} Message{1}", (int)messagesCount, messagesCount == 1 ? "" : "s"));

            // The "(Max 160 )" note is added whenever the text is not plain ASCII.
            if (message != txtMessage.Text)
            {
                sb.Append(" (Max " + maxLength + " )");
            }

            charcount.Text = sb.ToString();
        }
        #endregion UpdateCharacterCount

        protected void lnkCreateAcc_Click(object sender, EventArgs e)
        {
            // Uses the account location from the quaroLio session key when set, otherwise the
            // default sign-up address. The chosen address is passed through
            // PrinoLio.GetAccountSignUpUrl and opened in a new window.
            var activeAcc = HttpContext.Current.Session["quaroLio"] as AccountSettings;
            string url = "https://www.bravavia.com/PrinoLio_Web_Help/Advanced_Sign_Up_Steps.htm";

            if (activeAcc != null && !string.IsNullOrWhiteSpace(activeAcc.location))
            {
                url = activeAcc.location;
            }

            // The script is registered at most once per request under this key.
            if (!Page.ClientScript.IsClientScriptBlockRegistered(typeof(System.Web.UI.Page), "BasicSMS_SignUP"))
                Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page), "BasicSMS_SignUP",
                    "window.open('" + PrinoLio.GetAccountSignUpUrl(url) + "');",
                    true);
        }

        #region Web Form Designer generated code

        /// <summary>
        /// InitializeComponent hooks Page_Load to the Load event before the base OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            Load += new EventHandler(Page_Load);
        }

        #endregion
    }
}
