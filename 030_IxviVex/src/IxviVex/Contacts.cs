/*
 * Wraps contact-record access for an Act framework library: resolving contact field descriptors,
 * building lookup criteria from one value, many values or a date range, building sort arrays,
 * splitting names, generating the next numeric ID and cloning a contact. Most lookups build a
 * Criteria array, pass it to actfwk.Lookups.LookupContactsReplace and then call GetContacts with a
 * SortCriteria array, which defaults to SortBy_ContactName when no sort field name is given. Field
 * names are turned into descriptors through the inherited getFieldDescriptor or through
 * actfwk.Contacts. Nothing is cached, so every property and lookup queries the framework again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;

using Act.Shared;
using Act.Shared.Collections;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using Act.Framework.Lookups;

using IxviVex; 

namespace IxviVex
{
	public class Contacts : MutableEntities
	{
		public static string MenuURN = "1168";
	
	    /// <summary>
	    /// Passing RecordType.Contact to the base makes the inherited helpers such as
	    /// getFieldDescriptor and getField_String work on contact fields.
	    /// </summary>
	    public Contacts(ActLibrary actLibrary) : base(actLibrary, RecordType.Contact)
		{
		
        }
		
	    public ContactFieldDescriptor GetContactFieldDescriptor(string fieldName)
	    {
	        // The cast throws if the descriptor found is not a ContactFieldDescriptor; a null
	        // result passes through as null.
	        return (ContactFieldDescriptor)getFieldDescriptor(fieldName);
	    }
	    /// <summary>
	    /// Resolved again on every read; the same holds for fdCompanyName and fdEmail.
	    /// </summary>
	    public ContactFieldDescriptor fdContactName {
	        get {
	            return this.GetContactFieldDescriptor("Name");
            }
        }
        
	    public ContactFieldDescriptor fdCompanyName {
	        get {
	            return this.GetContactFieldDescriptor("CompanyName");
            }
        }
	    public ContactFieldDescriptor fdEmail {
	        get {
	            return this.GetContactFieldDescriptor("Email");
            }
        }


        /// <summary>
        /// Get contact field descriptor by name.  Or throw exception.
        /// </summary>
        public ContactFieldDescriptor GetSecondaryContactFieldDescriptor(String fieldName)
        {
            // Matches on DisplayName, not on the internal field name, ignoring case with invariant
            // culture, and returns the first match; a null fieldName fails on the Equals call.
            foreach ( ContactFieldDescriptor item in 
                                    actfwk.Contacts.GetSecondaryContactFieldDescriptors() )
            {
                if ( fieldName.Equals( item.DisplayName, 
                                       StringComparison.InvariantCultureIgnoreCase ) ) {
                    return item;
                }
            }
            throw new Exception( String.Format( 
                "Contact field '{0}' does not exist as Secondary field.", 
                fieldName));
        }
		
		/// <summary>
		/// Get Contact.FullName with Given Names, or something sensible.
		/// </summary>
		public string Get_GivenNames(Contact c) {
            
            // Returns an empty string when FullName is null, empty or whitespace.
            bool AddedFirstName = ! String.IsNullOrWhiteSpace(c.FullName);
            
            if ( ! AddedFirstName ) {
                return "";
            }
                       
            if ( ! String.IsNullOrWhiteSpace(c.LastName) ){
                
                // Assumes FullName ends with LastName: only the length of LastName is used, and
                // the suffix itself is never compared. Example: FullName "Mary Ann Smith" (14
                // chars) and LastName "Smith" (5) keep the first 9 chars, "Mary Ann ", which trims
                // to "Mary Ann".
                if(c.FullName != c.LastName)
                {
                    return c.FullName.Substring(0, c.FullName.Length - c.LastName.Length).Trim();
                }
                else
                { return ""; }
            }

            else
            {
                // With no last name the whole FullName is returned as stored, untrimmed.
                return c.FullName;
            }

        }
		



        /// <summary>
        /// Try to find the middle name by searching the Contact Record:  
        /// full name and last name for any portion missing from first = middle names.
        /// </summary>
		public string GetMiddleName(Contact c){
			
			string noMiddleName = "";
			string middleName;
			bool addedFirstName;
			bool addedLastName;
			
			// Only null or empty is caught here, so a whitespace-only FullName goes on and ends up
			// trimmed to an empty string.
			if(String.IsNullOrEmpty(c.FullName)){
				middleName=noMiddleName;
				return middleName;
			}
			
			middleName = c.FullName;
			
			addedFirstName = !String.IsNullOrEmpty(c.FirstName);
			if(addedFirstName == true)
			{
				// Assumes FullName starts with FirstName; the prefix is cut by length only.
				// Example: "John Paul Smith" with FirstName "John" leaves " Paul Smith".
				middleName = middleName.Substring(c.FirstName.Length);
			}
			
			addedLastName = !String.IsNullOrEmpty(c.LastName);
			if(addedLastName == true)
			{
				// Assumes the remainder ends with LastName. Continuing the example, cutting 5
				// chars from " Paul Smith" leaves " Paul ", which trims to "Paul".
				middleName = middleName.Substring(0, middleName.Length-c.LastName.Length);
			}

			// When first and last name together cover the whole FullName, nothing is left and an
			// empty string is returned.
			if(String.IsNullOrEmpty(middleName)){
			    middleName=noMiddleName;					
			}
			else {
				middleName = middleName.Trim();
			}
			
			return middleName;
		}


		        
        /// <summary>
        /// Fetches every contact sorted descending on the named field and takes the first value
        /// that parses as an int, so the result depends on how the framework orders that field; if
        /// it sorts as text, "9" comes before "10".
        /// </summary>
        public string nextID(String _FieldName, int _Default, int _PaddingCount, Char _PaddingCharacter) {
            ContactList cons = actfwk.Contacts.GetContacts(
                                       new SortCriteria[]{new SortCriteria(getFieldDescriptor(_FieldName), ListSortDirection.Descending)});
            // If there are no contacts or no value parses, _Default is used, so the result is
            // _Default + 1.
            int no = _Default;
            if (cons != null && cons.Count > 0) {
                foreach (Contact con in cons) {
                    try {
                        // A failure while reading a field on one contact is swallowed and the next
                        // contact is tried.
                        String no_as_string = getField_String(con, _FieldName);
                        int parsed;
                        if (int.TryParse(no_as_string, out parsed)) {
                            no = parsed;
                            break;
                        }
                    } catch { }
                }
            }
            int nextno = no + 1;
            // Example: a top parsed value of 42 with padding 4 and '0' gives "0043"; PadLeft never
            // shortens, so longer numbers are returned unchanged.
            return nextno.ToString().PadLeft(_PaddingCount, _PaddingCharacter);
        }
        /// <summary>
        /// Get the first Contact linked to an Activity.
        /// </summary>
        public Contact GetContact(Act.Framework.Activities.Activity _Activity) {

            // Contacts come back sorted by name, so the "first" contact is the first by that
            // order; null when the activity has none.
            ContactList cons = actfwk.Activities.ActivityContactsAsContactList(_Activity, SortBy_ContactName);
            if ( cons != null && cons.Count > 0) return (Contact)cons[0];

            return null;
        }
		
		public Act.Framework.Companies.Company GetLinkedCompany(Act.Framework.Contacts.Contact c){
            
            // Guid.Empty means the contact has no company link, so no lookup is tried.
            bool conHasCompany = c.CompanyID != Guid.Empty;

            if (conHasCompany) {
                try{
                    // Any exception, including indexing an empty result, is swallowed and null is
                    // returned.
                    return c.GetLinkedCompany()[0];
                } catch {
                
                }
            }
            
            return null;
        }     

		
        public ContactList GetContacts(ContactFieldDescriptor searchField, object searchValue, OperatorEnum searchOperation = OperatorEnum.ItemIsEqualTo, SortCriteria[] sortCriterias = null, bool includeUsers = true) {
            // Builds a single criterion on the field; sortCriterias may be null and is passed
            // straight to GetContacts.
            return this.actfwk.Lookups.LookupContactsReplace(new Criteria[] {
                                new Criteria(LogicalOperator.And, 0, 0,
                                       GetCriteriaColumn(searchField),
                                       searchOperation, searchValue) }, true, includeUsers).GetContacts(sortCriterias);
        }        
        public ContactList GetContacts(ContactFieldDescriptor searchField, object[] searchValues, OperatorEnum searchOperation = OperatorEnum.ItemIsEqualTo, SortCriteria[] sortCriterias = null, bool includeUsers = true) {
            List<Criteria> cs = new List<Criteria>();
            CriteriaColumn col = GetCriteriaColumn(searchField);
            foreach (object searchValue in searchValues) {
                // Each value becomes an Or criterion on the same column, so a contact matching any
                // one value is returned.
                cs.Add(new Criteria(LogicalOperator.Or, 0, 0, col, searchOperation, searchValue));
            }
            // ensure last criteria has logicaloperator of 'and'
            if (cs.Count > 0) {
                // The last criterion gets And. Example: values {"A","B"} give the operators Or,
                // And. An empty values array returns null rather than an empty list.
                cs[cs.Count - 1].LogicalOperator = LogicalOperator.And;
                return this.actfwk.Lookups.LookupContactsReplace(cs.ToArray(), true, includeUsers).GetContacts(sortCriterias);
            }
            return null;
        }

        public Contact GetContact(ContactFieldDescriptor searchField, object searchValue, OperatorEnum searchOperation = OperatorEnum.ItemIsEqualTo, SortCriteria[] sortCriterias = null, bool includeUsers = true) {
            // A null or blank string value returns null without querying.
            if (searchValue == null || (searchValue is string && String.IsNullOrWhiteSpace((string)searchValue)))
                return null;
            // includeUsers is passed on to the lookup.
            ContactList cons = GetContacts(searchField, searchValue, searchOperation, sortCriterias, includeUsers);
            if (cons != null && cons.Count > 0) 
                    return (Contact)cons[0];
            return null;
        }
        public Contact GetContactBy_Id(Guid contactId) {
            ContactList cons = actfwk.Contacts.GetContactsByID(null, contactId);
            // Returns the first contact with that ID, or null when none is found.
            if (cons != null && cons.Count > 0) return (Contact)cons[0];
            return null;
        }
        public Contact GetContactBy_Id(String idStr) {
            // new Guid throws on a null or badly formatted string.
            return GetContactBy_Id(new Guid(idStr));
        }

        public ContactList lookupContacts(string fieldName, object fieldValue, OperatorEnum operater =
               OperatorEnum.ItemIsEqualTo, String sortByFieldName = null) {
            // Resolves the descriptor by name and delegates; the lookup returns null if that
            // descriptor is null.
            return lookupContacts(
                this.GetContactFieldDescriptor(fieldName),
                fieldValue, operater,
                sortByFieldName);
        }
        public ContactList lookupContacts(ContactFieldDescriptor fd, object fieldValue, 
                OperatorEnum operater = OperatorEnum.ItemIsEqualTo, string sortByFieldName = null)
        {
            // A null descriptor gives null rather than an empty list.
            if ( fd != null )
            {
                var contacts =
                     this.actfwk.Lookups.LookupContactsReplace(
                        new Criteria[] {
                                new Criteria(LogicalOperator.And, 0, 0,
                                       this.actfwk.Lookups.GetCriteriaColumn(fd),
                                       operater, fieldValue) },
                        true,
                        true).GetContacts(sortByFieldName == null ? 
                                            SortBy_ContactName :
                                        new SortCriteria[] {
                             new SortCriteria(getFieldDescriptor(sortByFieldName), ListSortDirection.Ascending),
                                     });
                return contacts;
            }
            return null;
        }
        public ContactList lookupContacts_DateRange(
                                    string fieldName,
                                    DateTime? fromDate, DateTime? toDate,
                                    string sortByFieldName = null) { 
            return lookupContacts_DateRange(GetContactFieldDescriptor(fieldName), 
                                            fromDate, toDate, sortByFieldName);
        }
        public ContactList lookupContacts_DateRange(
                                  ContactFieldDescriptor fd,
                                  DateTime? fromDate, DateTime? toDate, 
                                  string sortByFieldName = null)
        {
            if (fd != null)
            {
                CriteriaColumn column = this.actfwk.Lookups.GetCriteriaColumn(fd);
                Criteria[] cs = null;

                // Only a start date: one After criterion.
                if (fromDate.HasValue && !toDate.HasValue)
                    cs = new Criteria[] { 
                                new Criteria( LogicalOperator.End, 0, 0,
                                       column, OperatorEnum.After, 
                                       fromDate.Value.ToString())
                        };
                else if (!fromDate.HasValue && toDate.HasValue)
                    cs = new Criteria[] { 
                                    new Criteria( LogicalOperator.And, 0, 0,
                                           column, OperatorEnum.Before, 
                                           toDate.Value.ToString()) };
                else if (fromDate.HasValue && toDate.HasValue)
                {
                    // Only the calendar dates are compared, but the equality criterion receives
                    // the full fromDate value, time included, as a string.
                    if (fromDate.Value.Date == toDate.Value.Date)
                        cs = new Criteria[] { 
                                        new Criteria( LogicalOperator.And, 0, 0,
                                               column, OperatorEnum.ItemIsEqualTo,
                                               fromDate.Value.ToString()) };
                    else
						//date range query
						cs = new Criteria[]{
								new Criteria(LogicalOperator.End, 0, 0, column, OperatorEnum.After, fromDate.Value.ToString()),
								new Criteria(LogicalOperator.And, 0, 0, column, OperatorEnum.Before, toDate.Value.ToString())
						};								
                }

                // When neither date is given cs stays null and the method returns null.
                if (cs != null)
                {
                    SortCriteria[] sortBy;
                    if ( sortByFieldName != null) {
                        sortBy = new SortCriteria[] { 
                             new SortCriteria(getFieldDescriptor(sortByFieldName), ListSortDirection.Ascending),
                                    }; 
                    } else {
                        sortBy = SortBy_ContactName;
                    }
                    return actfwk.Lookups.LookupContactsReplace(cs, true, true)
                                           .GetContacts( sortBy );
                }
            };
            return null;
        }

        public ContactList lookupContactsBy_CompanyContact(String companyName, String contactName, 
                                String sortByFieldName = null) {

            ContactFieldDescriptor conFD = this.fdContactName;
            ContactFieldDescriptor fieldDescComp = this.fdCompanyName;

            if ( conFD != null ) {
                if ( fieldDescComp != null )
                    {
                        // Both the company name and the contact name must equal the given values
                        // exactly.
                        Criteria[] criteria = new Criteria[] {
                                new Criteria(LogicalOperator.End, 0, 0, 
                                    actfwk.Lookups.GetCriteriaColumn(fieldDescComp), 
                                        OperatorEnum.ItemIsEqualTo, companyName),                                
                                new Criteria(LogicalOperator.And, 0, 0, 
                                    actfwk.Lookups.GetCriteriaColumn(conFD), 
                                        OperatorEnum.ItemIsEqualTo, contactName) 
                                    };

                    SortCriteria[] sortbys;
                    // Same sort choice as in lookupContacts: by name unless a field name is given,
                    // which is sorted ascending.
                    if (sortByFieldName == null) {
                          sortbys = SortBy_ContactName;
                    } else {                       
                        sortbys = new SortCriteria[] {
                               new SortCriteria(
                                  getFieldDescriptor(sortByFieldName), 
                                  ListSortDirection.Ascending),
                        };
                    }

                    ContactList contacts = actfwk.Lookups.LookupContactsReplace(criteria, true, true)
                                        .GetContacts(sortbys);
                    int cnt = contacts.Count;

                    return contacts;
                }
            }
            // Returns null if either name descriptor cannot be resolved.
            return null;
        }

        /// <summary>
        /// Retrieve contacts created after specific date.
        /// </summary>
        public ContactList lookupContacts_CreatedAfter(DateTime createDate) {
								
            // No upper bound, so the date-range lookup uses a single After criterion on the
            // created date; results are sorted on the field named "Company".
            return lookupContacts_DateRange(
                                        (string)"_date_created", 
                                        createDate, 
                                        null, "Company");
        }
        
        public ContactList lookupContacts_EditedAfter(DateTime editDate) { 
            // Same as lookupContacts_CreatedAfter but on the edit date.
            return lookupContacts_DateRange(
                                        (string)"_edit_date", 
                                        editDate, 
                                        null,
                                        (string)"Company");
        }

        /// <summary>
        /// Create sort criteria array on given contact field descriptor.  
        /// Display name assumed.
        /// </summary>
        public SortCriteria[] SortBy_ContactName { 
            get {
                // A new array is built on each read, so callers may change it without affecting
                // later calls.
                return new SortCriteria[]{
                  new SortCriteria(
                    this.actfwk.Contacts.GetContactFieldDescriptor("Name", true), 
                    ListSortDirection.Ascending),
                };
            }
        }
        public SortCriteria[] SortBy_FirstNameSurname { 
            get {                
                // Sorts by first name, with last name breaking ties.
                return new SortCriteria[]{
                  new SortCriteria(
                    actfwk.Contacts.GetContactFieldDescriptor("FirstName", true),
                    ListSortDirection.Ascending),
                  new SortCriteria(
                    actfwk.Contacts.GetContactFieldDescriptor("LastName", true), 
                    ListSortDirection.Ascending)
                };
            }
        }
        public SortCriteria[] SortBy_FirstName        { get { 
                return new SortCriteria[]{
                  new SortCriteria(
                    actfwk.Contacts.GetContactFieldDescriptor("FirstName", true), 
                    ListSortDirection.Ascending),
                }; 
            }
        }
        public SortCriteria[] SortBy_Company          { get { 
                return new SortCriteria[]{
                  new SortCriteria(
                    actfwk.Contacts.GetContactFieldDescriptor("CompanyName", true), 
                    ListSortDirection.Ascending),
                };
            }
        }
        /// <summary>
        /// These date sorts use the internal field names through getFieldDescriptor instead of
        /// actfwk.Contacts.
        /// </summary>
        public SortCriteria[] SortBy_CreateDate       { get { 
                return new SortCriteria[]{
                  new SortCriteria(
                    getFieldDescriptor("_date_created"), 
                    ListSortDirection.Ascending),
                }; 
            }
        }
        public SortCriteria[] SortBy_EditDate         { get { 
                return new SortCriteria[]{
                  new SortCriteria(
                    getFieldDescriptor("_edit_date"), 
                    ListSortDirection.Ascending),
                }; 
            }
        }
        public SortCriteria[] SortBy_EditDate_Descending { get { 
                return new SortCriteria[]{
                  new SortCriteria(
                    getFieldDescriptor("_edit_date"), 
                    ListSortDirection.Descending),}; 
            }
        }

        /// <summary>
        /// Clone Contact Record.
        /// </summary>
        public Contact duplicateContact(Contact _Source) { 
            // The new contact stays unsaved until Update is called below.
            Contact a = actfwk.Contacts.CreateContact();

            ContactFieldDescriptor[] fds = this.actfwk.Contacts.GetContactFieldDescriptors();

            foreach (ContactFieldDescriptor fd in fds)  {
                // Read-only fields are skipped, since their values cannot be set on the new
                // record.
                if (fd.IsReadOnly == false) {
                    if (fd.Name != "CompanyName") {
                        bool isPhoneField = (fd.ACTFieldType == Act.Framework.Database.FieldDataType.Phone);
                        // Phone fields are copied through their phone descriptor first, then again
                        // through the general descriptor on the next step.
                        if (isPhoneField)
                        {
                            Act.Framework.Phones.PhoneNumberFieldDescriptor phoneFd =
                                actfwk.PhoneManager.GetPhoneNumberFieldDescriptor(fd.Name);

                            phoneFd.SetValue(a, phoneFd.GetValue(_Source));
                        }
                        fd.SetValue(a, fd.GetValue(_Source));
                    }
                    else {
                        // On the CompanyName descriptor's turn FullName is copied instead; the
                        // company itself is linked below through the company link.
                        a.FullName = _Source.FullName;
                    }
                }
            }
            if (_Source.CompanyID != Guid.Empty) {
                // The company link is copied only when the source has a company ID.
                a.SetCompanyLink( this.actfwk.Contacts.GetLinkedCompany(_Source));
            }
            // For a limited-access record the access type is set and the record saved before
            // SetAccessors gives the current user access.
            if (a.IsLimitedAccess()) {
                // set privacy for it
                Guid[] guids = new Guid[] { actfwk.CurrentUser.ID };
                Act.Framework.MutableEntities.Accessor[] accessors = this.actfwk.Contacts.GetAccessors(guids);
                a.AccessType = AccessType.Limited;
                a.Update();
                actfwk.Contacts.SetAccessors(a, accessors);
            }
            // The final Update saves all copied fields; the returned contact is the saved new
            // record.
            a.Update();
            return a;
        }
	
		public bool IsUserMyRecord(Contact CONTACT)
        {
            ContactList uList = ac.actfwk.Contacts.GetContactsUsers(null);

            // True when the given contact is among the contacts returned by GetContactsUsers, by
            // whatever equality ContactList.Contains uses.
            return uList.Contains(CONTACT);
        
        }



	}

}
