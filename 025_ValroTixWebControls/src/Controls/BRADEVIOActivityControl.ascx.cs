/*
 * Shows and edits a link from a form field to one Act record (a contact, company, group,
 * opportunity or activity, selected by PickerType), keeping the linked record's id as a string in
 * a per-session dictionary. Page_Load names the client callback, styles the link text box, fills
 * the hidden fields and calls PopulateLink, which resolves the stored id into display text. The
 * client then calls GenLinkCallback: one parameter value publishes the linked record into
 * ACTSession, another creates and links a new call activity, and any other value sets the link
 * from a semicolon list. TableName, FieldAlias and PickerType must be set before EditValue is read
 * or written, because they form the storage key and the client name.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;

using DevExpress.Web;

using ValroTix.Shared;
using ValroTix.Web.Shared;
using ValroTix.Utilities;
using ValroTix.Lang;

using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.Groups;
using Act.Framework.Opportunities;
using Act.Framework.Activities;
using Act.Framework.CalendarDelegates;
using Act.Shared.Licensing;
using Act.Shared.Collections;
using Act.Web.Framework;
using Act.Web.Framework.Core;

using ResourceLookup;

namespace ValroTix.Web.Controls.Controls
{
    public class BRADEVIOActivityControl : WebUserControl
    {
        #region Properties and Members
        
        // The following member stores the linked values of all link controls of the current session.
        private static Dictionary<string, string> g_LinkObjects
        {
            // Reads the dictionary from the ASP.NET session under this class's full name, and
            // creates and stores an empty one on first access. Every instance of this control in
            // one session therefore shares one dictionary, and its entries survive postbacks.
            get
            {
                var session = HttpContext.Current.Session;
                string key = typeof(BRADEVIOActivityControl).FullName;
                var links = session[key] as Dictionary<string, string>;
                if (links == null)
                {
                    links = new Dictionary<string, string>();
                    session[key] = links;
                }
                return links;
            }
        }

        protected ASPxCallback GenLinkCallback;
        protected HiddenField tbTableName;
        protected HiddenField tbContactIDs;
        protected HiddenField tbPickerType;
        protected TextBox ASPxTextBox1;

        /// <summary>
        /// Contact ids feed two paths: Page_Load writes them into tbContactIDs, and the
        /// create-activity callback attaches them to the new activity. If the list is empty, that
        /// callback looks up the current user's ID instead.
        /// </summary>
        private List<Guid> m_lstContactId = new List<Guid>();
        public List<Guid> lstContactId
        {
          get
          {
            return m_lstContactId;
          }
          set
          {
            m_lstContactId = value;
          }
        }
     
        private string m_TableName;
        private string m_FieldAlias;
       

        /// <summary>
        /// The key is TableName joined to FieldAlias, so "Contacts" with "Link1" gives
        /// "ContactsLink1", and two controls with the same pair share one value. The getter returns
        /// an empty string when there is no entry.
        /// </summary>
        public object EditValue
        {
            get
            {
                if (g_LinkObjects.Keys.Contains(TableName + FieldAlias))
                    return g_LinkObjects[TableName + FieldAlias];
                else
                    return "";
            }
            set
            {
                // Every assignment redraws the text box right away through PopulateLink, so the
                // displayed name follows the stored id.
                g_LinkObjects[TableName + FieldAlias] = (string)WebHelper.GetObjectValue(value);
                PopulateLink();
            }
        }

        /// <summary>
        /// Sets or Gets the related table name of current control
        /// </summary>
        public string TableName 
        {
            set { m_TableName = value; }
            get { return m_TableName; }
        }

        /// <summary>
        /// Sets or Gets the related Field alias of current control
        /// </summary>
        public string FieldAlias 
        {
            set { m_FieldAlias = value; }
            get { return m_FieldAlias; }
        }

        PickerType m_PickerType;
        public PickerType PickerType
        {
            get { return m_PickerType; }
            set { m_PickerType = value; }
        }

        /// <summary>
        /// Joins a resource prefix, FieldAlias with some characters stripped, and the PickerType
        /// name. Controls that differ by alias or picker type therefore get distinct client
        /// instance names.
        /// </summary>
        private string GenLinkControlID()
        {
            return (string)ResourceStrings.idw(12498) + FieldAlias.Replace((string)ResourceStrings.idw(8116), string.Empty).Replace("]", string.Empty).Replace(".", string.Empty) + PickerType.ToString();
        }

        #endregion

        #region Methods

        protected void Page_Load(object sender, EventArgs e)
        {
            // The callback's client name must match GenLinkControlID so the client script can find
            // this instance.
            GenLinkCallback.ClientInstanceName = GenLinkControlID();
            ASPxTextBox1.Style[(string)ResourceStrings.idw(670)] = (string)ResourceStrings.idw(12532);
            ASPxTextBox1.Font.Underline = true;
            ASPxTextBox1.ForeColor = Color.DarkBlue;
            tbTableName.Value = TableName;
            tbPickerType.Value = PickerType.ToString();
            PopulateLink();

            // Contact ids are appended only when the hidden field is empty. A value already posted
            // back is kept as it is and not extended again.
            if (lstContactId == null)
                return;
            if (!string.IsNullOrEmpty(tbContactIDs.Value))
                return;

            foreach (var contactId in lstContactId)
            {
                // Each id is followed by a resource separator, so the value ends with a trailing
                // separator.
                tbContactIDs.Value = tbContactIDs.Value + contactId.ToString() + (string)ResourceStrings.idw(7116);
            }
        }

        /// <summary>
        /// Clears the text first, so an empty id, a record that is not found, or an unmatched
        /// PickerType leaves the box blank. Guid.Parse throws FormatException on text that is not a
        /// GUID.
        /// </summary>
        private void PopulateLink()
        {
            Act.Framework.ActFramework Framework = ACTSessionManager.Framework;

            ASPxTextBox1.Text = "";
            string tmpID = EditValue.ToString();
            if (string.IsNullOrEmpty(tmpID))
                return;

            Guid id = Guid.Parse(tmpID);

            if (PickerType == PickerType.Contact)
            {
                ContactList sp_Contacts = Framework.Contacts.GetContactsByID(new SortCriteria[0], new Guid[] { id });
                if (sp_Contacts != null && sp_Contacts.Count > 0)
                    ASPxTextBox1.Text = sp_Contacts[0].ToString();
            }
            else if (PickerType == PickerType.Company)
            {
                CompanyList sp_Companies = Framework.Companies.GetCompaniesByID(new SortCriteria[0], new Guid[] { id });
                if (sp_Companies != null && sp_Companies.Count > 0)
                    ASPxTextBox1.Text = sp_Companies[0].ToString();
            }
            else if (PickerType == PickerType.Group)
            {
                GroupList sp_Groups = Framework.Groups.GetGroupsByID(new SortCriteria[0], new Guid[] { id });
                if (sp_Groups != null && sp_Groups.Count > 0)
                    ASPxTextBox1.Text = sp_Groups[0].ToString();
            }
            else if (PickerType == PickerType.Opp)
            {
                OpportunityList sp_Opps = Framework.Opportunities.GetOpportunitiesByID(new SortCriteria[0], new Guid[] { id });
                if (sp_Opps != null && sp_Opps.Count > 0)
                    ASPxTextBox1.Text = sp_Opps[0].ToString();
            }
            else if (PickerType == PickerType.Activity)
            {
                // Activities are read through ActHelper, not through a list lookup, and are shown
                // as type name, a separator, then occurrence time.
                Activity a = (Activity)ActHelper.GetActivityByID(id);
                if (a != null)
                    ASPxTextBox1.Text = a.Type.Name + (string)ResourceStrings.idw(5388) + a.OccurTime.ToString();
            }
        }

        /// <summary>
        /// Branches on the callback parameter: one value publishes the linked record, another
        /// creates a new activity, and anything else is read as a list of ids.
        /// </summary>
        protected void GenLinkCallback_Callback(object source, DevExpress.Web.CallbackEventArgs e)
        {
            if (e.Parameter == (string)ResourceStrings.idw(1280))
            {
                // Stores the lookup result in ACTSession under a key specific to the picker type.
                // The value is null when nothing is linked, so later readers of that key see the
                // current link.
                if (PickerType == PickerType.Contact)
                    ACTSessionManager.ACTSession[(string)ResourceStrings.idw(7636)] = GetLinkedContacts();
                else if (PickerType == PickerType.Company)
                    ACTSessionManager.ACTSession[(string)ResourceStrings.idw(7488)] = GetLinkedCompanies();
                else if (PickerType == PickerType.Group)
                    ACTSessionManager.ACTSession[(string)ResourceStrings.idw(7352)] = GetLinkedGroups();
                else if (PickerType == PickerType.Opp)
                    ACTSessionManager.ACTSession[(string)ResourceStrings.idw(7206)] = GetLinkedOpportunities();
                else if (PickerType == PickerType.Activity)
                    ACTSessionManager.ACTSession[(string)ResourceStrings.idw(12570)] = GetLinkedActivity();

                e.Result = "";
            }
            else if (e.Parameter == (string)ResourceStrings.idw(11360))
            {
                try
                {
                    Act.Framework.ActFramework Framework = ACTSessionManager.Framework;
                    // The new activity is a call that starts now and lasts 30 minutes. Its
                    // organizer is the calendar delegate grantor whose accessor is the current
                    // user.
                    var newAct = (ActivityTemplate) Framework.Activities.CreateActivity();
                    newAct.Type = ActHelper.GetActFwk().Activities.GetActivityType(StandardActivityType.Call);
                    newAct.StartTime = DateTime.Now;
                    newAct.EndTime = DateTime.Now + TimeSpan.FromMinutes(30);
                    CalendarDelegateGrantor calGrantor = null;
                    calGrantor = Framework.CalendarDelegates.GetCalendarDelegateGrantorByAccessorId
               (Framework.CurrentUser.ID);
                    newAct.Organizer = calGrantor;
                    ContactList sp_Contacts2 = null;
                    if (lstContactId.Count > 0)
                    {
                        sp_Contacts2 = Framework.Contacts.GetContactsByID(new SortCriteria[0], lstContactId.ToArray());    
                    }
                    else 
                    {
                        sp_Contacts2 = Framework.Contacts.GetContactsByID(new SortCriteria[0], new Guid[]{Framework.CurrentUser.ID});
                    }
                    foreach (Contact c in sp_Contacts2)
                    {
                        newAct.ActivityContacts.Add(c);
                    }
                    // Update saves the template. The saved activity is then fetched back by its
                    // id, and its first instance supplies the ids and time that are returned.
                    newAct.Update();
                    var gid = newAct.ActivityId;
                    Activity act = null;
                    act = Framework.Activities.GetActivityInstancesByActivityId(new Guid[]{gid})[0];
                    // Assigning EditValue links the control to the new activity and redraws its
                    // text.
                    EditValue = act.ActivityId;
                    // The client receives the accessor activity id, a separator, and the
                    // occurrence time formatted with a resource format string.
                    e.Result = act.AccessorActivityId.ToString() + (string)ResourceStrings.idw(12628) + act.OccurTime.ToString((string)ResourceStrings.idw(12634));
                }
                catch (Exception exx)
                {
                    // Any failure in creation or lookup is logged and prompted with the exception
                    // message, and the client gets an empty result.
                    ValroTix.Utilities.Logger.GetInstance.LogAndPromptError(Strings.ucLinkToActivity_btnCreateActivity_Click_There_was_an_error_creating_the_scheduled_activity__ + exx.Message);
                    e.Result = "";
                }
            }
            else
            {
                // "a;b;" yields ["a","b"] and links "a", while "" or ";;" yields no entries and
                // clears the link. Only the first id is kept.
                List<string> tmp = e.Parameter.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries).ToList(); 
                if (tmp.Count != 0)
                    EditValue = tmp[0];
                else
                    EditValue = "";

                e.Result = "";
            }
        }

        /// <summary>
        /// Each of these helpers returns null when nothing is linked. Otherwise it parses EditValue
        /// as a GUID and returns the framework lookup for that single id.
        /// </summary>
        private object GetLinkedActivity()
        {
            if (!string.IsNullOrEmpty(EditValue.ToString()))
                return ActHelper.GetActivityByID(Guid.Parse(EditValue.ToString()));
            return null;
        }

        /// <summary>
        /// Returns the opportunity list from the framework lookup, which may be empty if the id no
        /// longer exists.
        /// </summary>
        private object GetLinkedOpportunities()
        {
            if (!string.IsNullOrEmpty(EditValue.ToString()))
                return ACTSessionManager.Framework.Opportunities.GetOpportunitiesByID(new SortCriteria[0], new Guid[] { Guid.Parse(EditValue.ToString()) });
            return null;
        }

        /// <summary>
        /// Same pattern for groups, with the result stored by the callback under the group key.
        /// </summary>
        private object GetLinkedGroups()
        {
            if (!string.IsNullOrEmpty(EditValue.ToString()))
                return ACTSessionManager.Framework.Groups.GetGroupsByID(new SortCriteria[0], new Guid[] { Guid.Parse(EditValue.ToString()) });
            return null;
        }

        /// <summary>
        /// Same pattern for contacts, with the result stored by the callback under the contact key.
        /// </summary>
        private object GetLinkedContacts()
        {
            if (!string.IsNullOrEmpty(EditValue.ToString()))
                return ACTSessionManager.Framework.Contacts.GetContactsByID(new SortCriteria[0], new Guid[] { Guid.Parse(EditValue.ToString()) });
            return null;
        }

        /// <summary>
        /// Same pattern for companies, with the result stored by the callback under the company
        /// key.
        /// </summary>
        private object GetLinkedCompanies()
        {
            if (!string.IsNullOrEmpty(EditValue.ToString()))
                return ACTSessionManager.Framework.Companies.GetCompaniesByID(new SortCriteria[0], new Guid[] { Guid.Parse(EditValue.ToString()) });
            return null;
        }
    #endregion

        #region UI Events

        protected void Button1_Click(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
