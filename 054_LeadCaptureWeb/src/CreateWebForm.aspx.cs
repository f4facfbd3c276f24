/*
 * Backs the page where a user defines a new web form. On every load it fills the labels, buttons
 * and preview inputs with localized strings. A script-called page method sends the form definition
 * to the remote contacts service. saveWebFormData takes the form's source from the group ID that
 * LeadCaptureTabPage's load stored in session, so that page must have loaded first in the session.
 * The method writes the returned URI and embeddable HTML into static fields on LeadCaptureTabPage,
 * which every session in the application shares. It answers with a success token, a mapped error
 * message with an optional suggestion, or "No Oauth".
 */
using Act.Engage;
using Act.Framework.Features;
using Act.Web.Classes.Emarketing;
using Act.Web.Framework;
using System;
using System.ServiceModel;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace LeadCaptureWeb
{
    public partial class CreateWebForm : Act.Web.Framework.Page
    {
        /// <summary>
        /// Subscribes the load handler, then lets the base framework page run its own
        /// initialization.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            Load += new EventHandler(CreateWebForm_Load);
            base.OnInit(e);
        }

        private void CreateWebForm_Load(object sender, EventArgs e)
        {
            // Runs outside the try block and on postbacks too, so text is reset on every request
            // and a failure here is not caught below.
            this.LocalizeMe();
            
            try
            {
                if (!IsPostBack)
                {
                    
                }
            }
            catch (Exception exception)
            {
                exception.Message.ToString();
            }
        }

        /// <summary>
        /// localize screen
        /// </summary>
        private void LocalizeMe()
        {
            // InnerText on the generic controls is HTML-encoded, while Literal.Text is written to
            // the page as is.
            this.infoLabel.InnerText = Strings.createFormLabel;
            this.fsDetails.Text = Strings.fsDetails;
            this.txtBasic.Text = Strings.basic;
            this.txtExtended.Text = Strings.extended;
            this.lblTitle.InnerText = Strings.lblTitle;
            this.lblText.InnerText = Strings.lblText;
            this.lblButton.InnerText = Strings.lblButton;
            this.fsPreview.Text = Strings.fsPreview;
            this.lblTitlePreview.InnerText = Strings.lblTitlePreview;
            this.lblTextPreview.InnerText = Strings.lblTextPreview;
            // The preview inputs get the field names as their values, so the preview shows each
            // field's label inside the box.
            this.txtFirstname.Value= Strings.firstName;
            this.txtLastName.Value = Strings.lastName;
            this.txtEmail.Value= Strings.email;
            this.txtPhone.Value = Strings.phone;
            this.txtCompany.Value = Strings.company;
            this.btnPreview.Value = Strings.btnPreview;
            this.btnOK.Value= Strings.ok;
            this.btnCancel.Value = Strings.cancel;
            this.frmTitle.Text = Strings.CreateFormTitle;
        }

        /// <summary>
        /// Get the current/active group name
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static string getCurrentGroup()
        {
            // Returns null when the tab page never stored a name in this session, for example when
            // the current group ID could not be resolved to a group.
            return System.Web.HttpContext.Current.Session["LeadCaptureCurrentGroupName"] as string;
        }

        /// <summary>
        /// create web form button clicked
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static string saveWebFormData(string button, string title, string description, string type)
        {
            // The user token is required because the contacts client's OAuth behavior attaches it
            // to every request.
            if (ACTSPE20Plugin_Base.AccountOAuth != null)
            {
                try
                {
                    using (EngageContacts.ContactsClient cClient = leadCapture.GetContactsClient())
                    {
                        //create webform request
                        EngageContacts.CreateWebformRequest createWebFormReq = new EngageContacts.CreateWebformRequest();
                        // Only the exact, case-sensitive string "basic" gives a Basic form;
                        // anything else, null included, gives Advanced.
                        if (type == "basic") //basic
                            createWebFormReq.formType = EngageContacts.WebformType.Basic;
                        else //advanced
                            createWebFormReq.formType = EngageContacts.WebformType.Advanced;
                        createWebFormReq.button = button;
                        // Appends the server's current local time in its culture's format, so
                        // forms with the same title still get different names.
                        createWebFormReq.name = title + DateTime.Now.ToString();
                        createWebFormReq.title = title;
                        createWebFormReq.description = description;
                        // Null when the session has no group ID; the source ID links the form to
                        // the group, which GetWebForms and GetLeads later rely on.
                        createWebFormReq.sourceId = System.Web.HttpContext.Current.Session["LeadCaptureCurrentGroupID"] as string; //groupID is guid

                        //create webform
                        EngageContacts.CreateWebformResponse createWebFormResp = cClient.CreateWebform(createWebFormReq);
                        // These statics are shared by all sessions, so the last form created by
                        // anyone is what the tab page reads.
                        LeadCaptureTabPage.createFormURI = createWebFormResp.uri;
                        LeadCaptureTabPage.createFormHTML = createWebFormResp.embedableHtml;

                        return "createWebFormSuccess";
                    }
                }
                catch (FaultException<EngageContacts.ContactsFault> ex)
                {
                    string suggestion = null;
                    // Service faults carry an error code, which ErrorHandler maps to a message; a
                    // non-empty suggestion is appended after ", ".
                    string message = ErrorHandler.RaiseErrorMessage(ex.Detail.errorCode, out suggestion);
                    if (suggestion == null || suggestion == String.Empty)
                        return message;
                    else
                        return message + ", " + suggestion;
                }
                catch (EndpointNotFoundException ex)
                {
                    string suggestion = null;
                    // When the service cannot be reached there is no fault detail, so the
                    // exception text is mapped instead.
                    string message = ErrorHandler.RaiseErrorMessage(ex.Message, out suggestion);

                    if (suggestion == null || suggestion == String.Empty)
                        return message;
                    else
                        return message + ", " + suggestion;
                }
                catch (Exception ex)
                {
                    string suggestion = null;
                    string message = ErrorHandler.RaiseErrorMessage(ex.Message, out suggestion);

                    if (suggestion == null || suggestion == String.Empty)
                        return message;
                    else
                        return message + ", " + suggestion;
                }
            }
            else
            {
                // Returned without contacting the service.
                return "No Oauth";
            }

        }//end saveWebFormData

    }//end CreateWebForm

}
