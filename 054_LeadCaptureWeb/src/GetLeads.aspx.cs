/*
 * Pulls the leads captured by all of the user's web forms from the contacts service and stores
 * them as local contacts. Each form's leads are added to the group that the form was created for.
 * getLeadContacts is a static page method: for each form ID it pages through GetContactsById and
 * hands every page to saveContactsToDB on a GetLeads instance it creates itself. That method
 * resolves the group from the form's SourceId, reuses a matching existing contact found by
 * getDupContacts or creates a new one, and appends the contacts to the group as static members.
 * The duplicate lookups use the five static criteria columns that OnInit fills.
 */
using Act.Engage;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Features;
using Act.Framework.Core;
using Act.Framework.Groups;
using Act.Framework.Lookups;
using Act.Web.Classes.Emarketing;
using Act.Web.Framework;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Act.Shared.Collections;

namespace LeadCaptureWeb
{
    public partial class GetLeads : Act.Web.Framework.Page
    {
        /// <summary>
        /// Static, so they are shared across sessions; each OnInit rebuilds them and getDupContacts
        /// reads them.
        /// </summary>
        static CriteriaColumn emailCritCol;
        static CriteriaColumn firstNameCritCol;
        static CriteriaColumn lastNameCritCol;
        static CriteriaColumn phoneCritCol;
        static CriteriaColumn companyCritCol;

        /// <summary>
        /// Resolves a lookup column for business email, first name, last name, business phone and
        /// company name, in the order getDupContacts matches them.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //lookups
            emailCritCol = this.ACTSessionManager.Framework.Lookups.GetCriteriaColumn(this.ACTSessionManager.Framework.Contacts.GetMutableEntityFieldDescriptor("TBL_CONTACT.BUSINESS_EMAIL", true));
            firstNameCritCol = this.ACTSessionManager.Framework.Lookups.GetCriteriaColumn(this.ACTSessionManager.Framework.Contacts.GetMutableEntityFieldDescriptor("TBL_CONTACT.FIRSTNAME", true));
            lastNameCritCol = this.ACTSessionManager.Framework.Lookups.GetCriteriaColumn(this.ACTSessionManager.Framework.Contacts.GetMutableEntityFieldDescriptor("TBL_CONTACT.LASTNAME", true));
            phoneCritCol = this.ACTSessionManager.Framework.Lookups.GetCriteriaColumn(this.ACTSessionManager.Framework.Contacts.GetMutableEntityFieldDescriptor("TBL_CONTACT.BUSINESS_PHONE", true));
            companyCritCol = this.ACTSessionManager.Framework.Lookups.GetCriteriaColumn(this.ACTSessionManager.Framework.Contacts.GetMutableEntityFieldDescriptor("TBL_CONTACT.COMPANYNAME", true));


            this.Load += new EventHandler(GetLeads_Load);
            base.OnInit(e);
        }

        private void GetLeads_Load(object sender, EventArgs e)
        {
            // Sets the progress text shown while leads are being fetched.
            lbltext.InnerText = Strings.getLeadsPgrsText;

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
        /// Get contacts from web forms
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static string getLeadContacts()
        {
            // Without a user token the method returns "noCreds" and makes no service call.
            if (ACTSPE20Plugin_Base.AccountOAuth != null)
            {
                try
                {
                    using (EngageContacts.ContactsClient cClient = leadCapture.GetContactsClient())
                    {
                        // get web forms
                        EngageContacts.WebFormIdList webformIdList = cClient.GetUserWebformIdList();
                        // A user with no web forms gets a localized message instead of the empty
                        // success string.
                        if (webformIdList.Count == 0)
                            return Strings.noWebForms;

                        // saveContactsToDB is an instance method that uses the page's session
                        // manager, so this static method builds a page object to call it.
                        GetLeads gl = new GetLeads();
                        foreach (Guid wfid in webformIdList)
                        {
                            //get webform for this webformid
                            EngageContacts.WebformData wfd = cClient.GetUserWebform(wfid);

                            EngageContacts.GetContactsByIdRequest getRequest = new EngageContacts.GetContactsByIdRequest();
                            // Asks for the leads captured by this form rather than by some other
                            // kind of ID.
                            getRequest.IdType = "WebformId";
                            getRequest.Id = wfid;

                            // Pages start at 1.
                            getRequest.PageNumber = 1;
                            EngageContacts.GetContactsByIdResponse resp = cClient.GetContactsById(getRequest);
                            gl.saveContactsToDB(resp.ContactData, wfd);

                            // With MaxPage 3, page 1 is saved here, then the loop requests and
                            // saves pages 2 and 3, and stops when CurrentPage reaches 3.
                            if (resp.MaxPage > resp.CurrentPage) // there ar more than one page of results
                            {
                                do
                                {
                                    getRequest.PageNumber = resp.CurrentPage + 1;
                                    resp = cClient.GetContactsById(getRequest);
                                    gl.saveContactsToDB(resp.ContactData, wfd);

                                } while (resp.MaxPage > resp.CurrentPage);

                            }//end if more than one page
                        }//end for each webformid

                    }//end using contacts client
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
                catch (Exception)
                {
                    // Any other failure returns "error"; contacts and group members saved from
                    // earlier pages remain stored.
                    return "error";
                }
            }
            else
            {
                return "noCreds";
            }

            // Reached only after every form and page was processed, so an empty string means
            // success.
            return "";
        }//end getLeadContacts

        /// <summary>
        /// save contact data from webform
        /// </summary>
        private void saveContactsToDB(EngageContacts.ContactData[] contactData, EngageContacts.WebformData wfd)
        {
            int startTickMs = Environment.TickCount;

            // Collects the IDs of both reused and newly created contacts for this page of leads.
            List<Guid> contactIDList = new List<Guid>();


            //save group (need group name)
            Group g = getGroup(wfd.SourceId);

            // When SourceId is not a GUID or names no existing group, the whole page of leads is
            // skipped and no contacts are created.
            if (g != null)
            {

                //process each contact
                foreach (EngageContacts.ContactData cd in contactData)
                {
                    //get dup contacts

                    ContactList dupContacts = getDupContacts(cd);
                    // When several contacts match, only the first one returned is added to the
                    // group.
                    if (dupContacts.Count > 0) {

                        contactIDList.Add(dupContacts[0].ID);

                    } else // does not exist
                    {

                        // create contact instance
                        Act.Framework.Contacts.Contact c = this.ACTSessionManager.Framework.Contacts.CreateContact();
                        // Joins the two names with a space, so "Ann" and "Lee" becomes "Ann Lee".
                        c.FullName = cd.firstName + " " + cd.lastName;
                        c.Fields["TBL_CONTACT.BUSINESS_EMAIL", true] = cd.emailAddress;
                        c.Fields["TBL_CONTACT.BUSINESS_PHONE", true] = cd.workPhone;
                        // Records which web form the lead came from by storing the form's title.
                        c.Fields["TBL_CONTACT.REFERREDBY", true] = wfd.title;
                        
                        // save entity
                        c.Company = cd.company;
                        // Saves the new contact before its ID is collected for the group.
                        c.Update();

                        // add to contact ID list
                        contactIDList.Add(c.ID);
                    }//end if/else

                } //end for each contact


                // Reloads the collected IDs as a ContactList, which AppendStaticContacts takes.
                ContactList cl = this.ACTSessionManager.Framework.Contacts.GetContactsByID(null, contactIDList.ToArray());

                // When the page held no leads the group is left untouched.
                if (cl != null && cl.Count > 0)
                {
                    //save group
                    g.AppendStaticContacts(cl);
                    // Saves the appended members.
                    g.Update();
                }

            } //end if g != null

        }//end saveContactsToDB


        /// <summary>
        /// Wraps the ID in a one-element array because GetGroupsByID takes an array. Returns null
        /// for a null or non-GUID string, or when no group has that ID.
        /// </summary>
        private Group getGroup(string groupid)
        {
            Group g = null;
            Guid[] gArray = new Guid[1];

            if (Guid.TryParse(groupid, out gArray[0]))
            {
                 GroupList gl = this.ACTSessionManager.Framework.Groups.GetGroupsByID(null, gArray);
                g = gl != null && gl.Count > 0 ? gl[0] : null;
            }

            return g;
        }//end getGroup

        /// <summary>
        /// Adds an equality criterion for each non-empty field, in the order email, first name,
        /// last name, phone, company. Each criterion gets AND when a later field is also non-empty
        /// and Null when it is the last one, so the criteria chain into a single conjunction.
        /// Example: with only email and company set, email gets AND because company follows, and
        /// company gets Null, so the lookup matches contacts whose email and company both equal the
        /// lead's values.
        /// </summary>
        ContactList getDupContacts(EngageContacts.ContactData cd)
        {

            //get dup criteria
            List<Criteria> cr = new List<Criteria>();

            // compare with email field
            if (cd.emailAddress != String.Empty)
            {
                LogicalOperator lop = LogicalOperator.AND;
                if (cd.firstName == String.Empty &&
                    cd.lastName == String.Empty &&
                    cd.workPhone == String.Empty &&
                    cd.company == String.Empty)
                    lop = LogicalOperator.Null;
                cr.Add(new Criteria(lop, 0, 0, emailCritCol, Act.Framework.Lookups.OperatorEnum.EqualTo, cd.emailAddress));
            }

            // compare with first name field
            if (cd.firstName != String.Empty)
            {
                LogicalOperator lop = LogicalOperator.AND;
                if (cd.lastName == String.Empty &&
                    cd.workPhone == String.Empty &&
                    cd.company == String.Empty)
                    lop = LogicalOperator.Null;
                cr.Add(new Criteria(lop, 0, 0, firstNameCritCol, Act.Framework.Lookups.OperatorEnum.EqualTo, cd.firstName));
            }

            // compare with last name field
            if (cd.lastName != String.Empty)
            {
                LogicalOperator lop = LogicalOperator.AND;
                if (cd.workPhone == String.Empty &&
                    cd.company == String.Empty)
                    lop = LogicalOperator.Null;
                cr.Add(new Criteria(lop, 0, 0, lastNameCritCol, Act.Framework.Lookups.OperatorEnum.EqualTo, cd.lastName));
            }

            // compare with phone field
            if (cd.workPhone != String.Empty)
            {
                LogicalOperator lop = LogicalOperator.AND;
                if (cd.company == String.Empty)
                    lop = LogicalOperator.Null;
                cr.Add(new Criteria(lop, 0, 0, phoneCritCol, Act.Framework.Lookups.OperatorEnum.EqualTo, cd.workPhone));
            }

            // compare with company field
            if (cd.company != String.Empty)
            {
                cr.Add(new Criteria(LogicalOperator.Null, 0, 0, companyCritCol, Act.Framework.Lookups.OperatorEnum.EqualTo, cd.company));
            }

            // Runs the criteria as a fresh contact lookup and returns the matching contacts.
            return this.ACTSessionManager.Framework.Lookups.LookupContactsReplace(cr.ToArray(), true, true).GetContacts(null);
        }
    }//end getLeads
}
