using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;

using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;

namespace APFWOutlookSrvc
{
    /// <summary>
    /// The contact and activity web methods of the history service: the Outlook add-in's dialogs find the contacts of an
    /// e-mail's addresses, create contacts for unknown senders, and create an activity from an e-mail through them.
    /// </summary>
    public partial class APFWHistoryService
    {
        /// <summary>
        /// Creates a contact from the request's fields (those the database has; the others are skipped). Contacts that
        /// match its name or e-mail address are returned in DupeContacts. IDStatus is empty when the contact was
        /// created, otherwise the error.
        /// </summary>
        /// <returns>The new contact's ID, or Guid.Empty.</returns>
        [WebMethod(EnableSession = true)]
        public Guid CreateContact(ref CreateContactRequest request, string info)
        {
            try
            {
                this.SetupWebMethodFramework(info);

                if ((ActFramework.Contacts.ContactPermission & ContactPermission.Create) != ContactPermission.Create)
                {
                    throw new PermissionDeniedException();
                }

                ActFramework.Contacts.ContactNameParser.Parse(request.FullName);
                string firstName = string.IsNullOrEmpty(request.FirstName) ? ActFramework.Contacts.ContactNameParser[ContactNameParser.NamePartType.FirstName] : request.FirstName;
                string lastName = string.IsNullOrEmpty(request.LastName) ? ActFramework.Contacts.ContactNameParser[ContactNameParser.NamePartType.LastName] : request.LastName;

                ContactList dupes = LookupSelectedContacts(ActFramework, new OutlookContact[] { new OutlookContact { Name = request.FullName ?? string.Empty, EmailAddress = request.bEmail ?? string.Empty } });
                request.DupeContacts = ToOutlookContacts(dupes);

                Contact contact = ActFramework.Contacts.CreateContact();
                SetContactFieldDescriptor(contact, "TBL_CONTACT.FULLNAME", request.FullName);
                SetContactFieldDescriptor(contact, FIRSTNAME, firstName);
                SetContactFieldDescriptor(contact, LASTNAME, lastName);
                SetContactFieldDescriptor(contact, BUSINESS_EMAIL_STRING, request.bEmail);
                SetContactFieldDescriptor(contact, COMPANYNAME, request.bCompany);
                SetContactFieldDescriptor(contact, "TBL_CONTACT.JOBTITLE", request.bJobTitle);
                SetContactFieldDescriptor(contact, "TBL_CONTACT.BUSINESS_PHONE", request.bPhone);
                SetContactFieldDescriptor(contact, "TBL_CONTACT.BUSINESS_PHONE_EXT", request.bPhoneExt);
                SetContactFieldDescriptor(contact, "TBL_CONTACT.MOBILE_PHONE", request.bMobile);
                SetContactFieldDescriptor(contact, "TBL_CONTACT.BUSINESS_FAX", request.bFax);
                SetContactFieldDescriptor(contact, "TBL_CONTACT.WEBSITE", request.bWeb);
                SetContactFieldDescriptor(contact, "TBL_CONTACT.BUSINESS_LINE1", request.bLine1);
                SetContactFieldDescriptor(contact, "TBL_CONTACT.BUSINESS_LINE2", request.bLine2);
                SetContactFieldDescriptor(contact, "TBL_CONTACT.BUSINESS_LINE3", request.bLine3);
                SetContactFieldDescriptor(contact, "TBL_CONTACT.BUSINESS_CITY", request.bCity);
                SetContactFieldDescriptor(contact, "TBL_CONTACT.BUSINESS_STATE", request.bState);
                SetContactFieldDescriptor(contact, "TBL_CONTACT.BUSINESS_POSTALCODE", request.bZip);
                SetContactFieldDescriptor(contact, "TBL_CONTACT.BUSINESS_COUNTRY", request.bCountry);
                SetContactFieldDescriptor(contact, "TBL_CONTACT.ISPRIVATE", request.Private);
                contact.Update();

                request.ID = contact.ID;
                request.IDStatus = string.Empty;
            }
            catch (Exception e)
            {
                request.ID = Guid.Empty;
                request.IDStatus = GetMessageForException(e);
            }
            return request.ID;
        }

        /// <summary>
        /// Finds the contacts of the given e-mail addresses and names (by business e-mail, or by first and last name).
        /// </summary>
        /// <returns>Null if successful, otherwise the error.</returns>
        [WebMethod(EnableSession = true)]
        public string GetSelectedContacts(ref ContactsRequest request, OutlookContact[] contacts, string info)
        {
            try
            {
                this.SetupWebMethodFramework(info);

                request.Contacts = (contacts == null || contacts.Length == 0) ? new OutlookContact[0] : ToOutlookContacts(LookupSelectedContacts(ActFramework, contacts));
                request.TotalContacts = request.Contacts.Length;
            }
            catch (Exception e)
            {
                return GetMessageForException(e);
            }
            return null;
        }

        /// <summary>
        /// The contacts that have the e-mail address in any of their e-mail fields; with none and useMyRecord, the
        /// user's own record.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public OutlookContact[] GetContactsByEmail(string emailAddress, bool useMyRecord, string info)
        {
            this.SetupWebMethodFramework(info);

            List<Guid> found = new List<Guid>();
            ContactList contacts = ActFramework.Contacts.GetContactsByID(null, new Guid[0]);
            if (!string.IsNullOrEmpty(emailAddress) && ContactFound(ActFramework, new Act.Outlook.Service.Interfaces.RecipientInfo(emailAddress, string.Empty), ref found))
            {
                contacts = ActFramework.Contacts.GetContactsByID(null, found.ToArray());
            }
            else if (useMyRecord)
            {
                contacts = ActFramework.Contacts.GetContactsByID(null, new Guid[] { ActFramework.CurrentUser.ID });
            }
            return ToOutlookContacts(contacts);
        }

        /// <summary>The names of the database's activity types.</summary>
        [WebMethod(EnableSession = true)]
        public string[] GetActivityTypes(string info)
        {
            this.SetupWebMethodFramework(info);
            return ActFramework.Activities.GetActivityTypes().Select(t => t.Name).ToArray();
        }

        /// <summary>
        /// Schedules an activity of the named type for the contacts, for the logged-on user.
        /// </summary>
        /// <returns>The new activity's ID, or the error.</returns>
        [WebMethod(EnableSession = true)]
        public string CreateActivity(Guid[] contacts, string activityType, DateTime start, DateTime end, string regarding, string details, string info)
        {
            try
            {
                this.SetupWebMethodFramework(info);

                ActivityType type = ActFramework.Activities.GetActivityType(activityType);
                if (type == null)
                {
                    throw new ArgumentException(activityType, "activityType");
                }
                ActivityTemplate activity = ActFramework.Activities.CreateActivity(type, start, end, ActFramework.CurrentUser.ID);
                activity.Regarding = regarding;
                activity.Details = details;
                activity.SetContacts(ActFramework.Contacts.GetContactsByID(null, contacts ?? new Guid[0]));
                activity.Update();
                return activity.ID.ToString();
            }
            catch (Exception e)
            {
                return GetMessageForException(e);
            }
        }

        private OutlookContact[] ToOutlookContacts(ContactList contacts)
        {
            if (contacts == null)
            {
                return new OutlookContact[0];
            }
            MutableEntityFieldDescriptor email = ActFramework.Contacts.GetContactFieldDescriptor(BUSINESS_EMAIL_STRING, true);
            OutlookContact[] result = new OutlookContact[contacts.Count];
            for (int i = 0; i < contacts.Count; i++)
            {
                result[i] = new OutlookContact(contacts[i], email, (Act.Framework.ComponentModel.DBFieldDescriptor[])null);
            }
            return result;
        }
    }
}
