/*
 * Backs the plug-in's tab for the current group. On load it localizes the buttons and records the
 * current group's ID and name in session and in static fields. It disables the create and
 * get-leads buttons when the web-to-lead feature is not allowed. Script calls the static page
 * methods: hasCredentials checks for a user token, and GetWebForms asks the contacts service for
 * the group's forms. GetWebForms returns them as HTML option elements and keeps their data in a
 * session list, from which setSelectedIndex copies the chosen entry into staticWFD. CreateWebForm
 * reads the session keys written here, so this load must run first in a session. The static fields
 * are shared by every session in the application.
 */
using Act.Engage;
using Act.Framework.Contacts;
using Act.Framework.Features;
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.ServiceModel;
using Act.Web.Framework;
using Act.Web.Classes.Emarketing;
using System.Collections.Generic;
using Act.Framework.Groups;
using Act.Framework.LinkedRecords.Collections;

namespace LeadCaptureWeb
{
    public partial class LeadCaptureTabPage : Act.Web.Framework.Page
    {
        System.Data.DataTable webFormsDataTable = new System.Data.DataTable();

        static DataSet ds;
        static ArrayList selectList;
        /// <summary>
        /// Set by GetWebForms to the last form it lists and by setSelectedIndex to the chosen one;
        /// one value for all sessions.
        /// </summary>
        public static EngageContacts.WebformData staticWFD;
        /// <summary>
        /// Filled by CreateWebForm.saveWebFormData and cleared on every init of this page.
        /// </summary>
        public static string createFormURI;
        public static string createFormHTML;
        /// <summary>
        /// Static mirrors of the session values set on load; every session overwrites them.
        /// </summary>
        public static string currentGroupID;
        public static string currentGroupName;

        /// <summary>
        /// Clears any previous create-form result each time the tab page is built.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            createFormURI = "";
            createFormHTML = "";
            Load += new EventHandler(LeadCaptureTabPage_Load);
            base.OnInit(e);

            selectList = new ArrayList();
        }//end OnInit

        /// <summary>
        /// localize screen
        /// </summary>
        private void LocalizeMe()
        {
           
            // Only button captions and preview input values are localized here.
            this.btnCreateWebForm.Value = Strings.btnCreateWebForm;
            this.btnGetLeads.Value = Strings.getLeads;
            this.previewFirstName.Value = Strings.firstName;
            this.previewLastName.Value = Strings.lastName;
            this.previewEmail.Value = Strings.email;
            this.previewPhone.Value = Strings.phone;
            this.previewCompany.Value = Strings.company;
            this.btnViewHTML.Value = Strings.viewHTML;

        }

        private void LeadCaptureTabPage_Load(object sender, EventArgs e)
        {
            try
            {
                // Runs inside the try block, so a localization failure is caught along with the
                // rest of the load.
                this.LocalizeMe();
                
                currentGroupID = this.ACTSessionManager.Groups.CurrentGroupID;
                // Static page methods have no page instance, so they read the group ID from this
                // session key.
                Session["LeadCaptureCurrentGroupID"] = currentGroupID;
                // When the feature is not allowed, both buttons are disabled and their class is
                // replaced so that only "disabled" styles them.
                if (this.ACTSessionManager.Framework.Features.IsAllowed(FeatureManager.Emarketing_WebToLead) == false)
                {
                    this.btnCreateWebForm.Disabled = true;
                    this.btnGetLeads.Disabled = true;
                    this.btnCreateWebForm.Attributes.Remove("class");
                    this.btnGetLeads.Attributes.Remove("class");
                    this.btnCreateWebForm.Attributes.Add("class", "disabled");
                    this.btnGetLeads.Attributes.Add("class", "disabled");
                }

                Group g = null;
                Guid[] gArray = new Guid[1];

                // Re-reads the ID just stored; when it is null or not a GUID, the session keeps
                // any group name from an earlier load.
                if (Guid.TryParse(Session["LeadCaptureCurrentGroupID"] as string, out gArray[0]))
                {
                    GroupList gl = this.ACTSessionManager.Framework.Groups.GetGroupsByID(null, gArray);
                    g = gl != null && gl.Count > 0 ? gl[0] : null;
                    if (g != null)
                    {
                        currentGroupName = g.Name;
                        Session["LeadCaptureCurrentGroupName"] = g.Name;
                    }
                }

                if (!IsPostBack)
                {
                  
                   
                }

            }
            catch (Exception exception)
            {
                exception.Message.ToString();
            }
        }

        //end LeadCaptureTabPage_Load

        /// <summary>
        /// Call back to set the selected index
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static void setSelectedIndex(int inx)
        {
            ArrayList sessionList = HttpContext.Current.Session["LeadCaptureSelectList"] as ArrayList;
            // inx is 1-based because option 0 in the GetWebForms list is the gray header; index 1
            // maps to sessionList[0]. This requires GetWebForms to have filled the list in this
            // session.
            staticWFD = sessionList[inx - 1] as EngageContacts.WebformData;
        }//end setSelectedIndex

        [WebMethod(EnableSession = true)]
        public static string hasCredentials()
        {
            // Returns an empty string when a user token exists and "noCreds" otherwise, without
            // calling the service.
            if (ACTSPE20Plugin_Base.AccountOAuth != null)
            {
                return "";
            }
            else
            {
                return "noCreds";
            }
        }//end hasCredentials


        /// <summary>
        /// Build the option list of web forms for the current group
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static string GetWebForms()
        {
           
            try
            {
                EventWriter.WriteEvent("Enter GetWebForms()", System.Diagnostics.EventLogEntryType.Information, 0, "GetWebForms");
                // Returns "logonFail" before the session list is replaced, so an earlier list
                // stays in place.
                if (ACTSPE20Plugin_Base.AccountOAuth == null)
                {
                    
                    return "logonFail";
                }
                StringBuilder sb = new StringBuilder();
                Boolean hasRows = false;
                // The new list is stored in session before any service call, so a failure after
                // this point leaves it empty or partly filled.
                ArrayList sessionList = new ArrayList();
                HttpContext.Current.Session["LeadCaptureSelectList"] = sessionList;


                //begin appending to option list
                sb.Append("<option value='");
                sb.Append("");
                sb.Append("' style='background-color: gray;'>");
                sb.Append(Strings.webforms);
                sb.Append("</option>");

                //get web forms for this groupID
                using (EngageContacts.ContactsClient cClient = leadCapture.GetContactsClient())
                {
                    EngageContacts.GetWebformIdsForSourceIdRequest getWebformIdsRequest = new EngageContacts.GetWebformIdsForSourceIdRequest();
                    // The group ID saved on load becomes the source ID; CreateWebForm stores the
                    // same ID as each form's source.
                    getWebformIdsRequest.SourceId = HttpContext.Current.Session["LeadCaptureCurrentGroupID"] as string;
                    // Each option's value is title, description, button and form type joined by
                    // commas and HTML-encoded, and its text is the title. For example, a Basic
                    // form titled "Signup" with description "Join" and button "Go" gets the value
                    // "Signup,Join,Go,Basic".
                    System.Guid[] wfldList = cClient.GetWebformIdsForSourceId(getWebformIdsRequest);

                    //for each wfid, build an option
                    foreach (Guid wfid in wfldList)
                    {
                        //get webform for this webformid
                        EngageContacts.WebformData wfd = cClient.GetUserWebform(wfid);
                        //get Type
                        String webFormType = wfd.formType.ToString();

                        //append start tag
                        sb.Append("<option value='");
                        //append value title,description,button,type in that order
                        sb.Append(HttpUtility.HtmlEncode(wfd.title + "," + wfd.description + "," + wfd.button + "," + webFormType));


                        //append middle tag
                        sb.Append("'>");
                        //append text
                        sb.Append(HttpUtility.HtmlEncode(wfd.title));
                        //append end tag
                        sb.Append("</option>");

                        // Adding the form's data right after its option keeps option i+1 matched
                        // to sessionList[i].
                        hasRows = true;

                        //put in selectList
                        sessionList.Add(wfd);
                        // Overwritten on each pass, so it ends up holding the last form in the
                        // list.
                        staticWFD = wfd;

                    }//end foreach wf

                }//end using

                // A group without forms returns "noWebForms" and discards the header markup.
                if (!hasRows)
                    return "noWebForms";
                else
                    return sb.ToString();
        }
        catch (FaultException<EngageContacts.ContactsFault> ex)
            {
                string suggestion = null;
                // Maps the fault's error code to a message and appends a non-empty suggestion
                // after ", ".
                string message = ErrorHandler.RaiseErrorMessage(ex.Detail.errorCode, out suggestion);
                if (suggestion == null || suggestion == String.Empty)
                    return message;
                else
                    return message + ", " + suggestion;
            }
            catch (EndpointNotFoundException ex)
            {
                string suggestion = null;
                // An unreachable service has no fault detail, so the exception text is mapped
                // instead.
                string message = ErrorHandler.RaiseErrorMessage(ex.Message, out suggestion);

                if (suggestion == null || suggestion == String.Empty)
                    return message;
                else
                    return message + ", " + suggestion;
            }
            catch (Exception ex)
            {
                // Only this branch writes the exception to the event log before mapping its
                // message.
                EventWriter.WriteEvent(ex, "Leads");

                string suggestion = null;
                string message = ErrorHandler.RaiseErrorMessage(ex.Message, out suggestion);

                if (suggestion == null || suggestion == String.Empty)
                    return message;
                else
                    return message + ", " + suggestion;
            }
        }//end GetWebForms

        protected void btnRefresh_Click(object sender, EventArgs e)
        {

        }
    }//end LeadCaptureTabPage
}
