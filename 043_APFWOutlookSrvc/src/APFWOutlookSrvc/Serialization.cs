/*
 * Plain data classes with public fields that carry companies, contacts, groups and recipients in a
 * flat form, together with request objects that pair sort settings with result arrays and totals.
 * Internal constructors copy the needed values from framework entities. Public parameterless
 * constructors leave the defaults, so strings start empty and IDs start as Guid.Empty.
 */
using System;
using Act.Framework;
using Act.Framework.Entities;
using Act.Framework.Sets.Criteria;
using Act.Framework.ComponentModel;
using Act.Framework.MutableEntities;
using Act.Framework.EntityAttachments;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.Groups;
using Act.Framework.PluginEntities;
using Act.Framework.PluginFields;
using Act.Shared;
using Act.Shared.Collections;
using Act.Outlook.Service.Interfaces;
using Act.Outlook.Service.Shared;
using Act.Shared.Serialization;

namespace APFWOutlookSrvc
{
   #region OutlookCompany Class
   public class OutlookCompany
   {
      #region Public Members

      public string Name = String.Empty;
      public Guid ID = Guid.Empty;

      #endregion Public Members

      #region Constructors

      public OutlookCompany()
      {
      }

      /// <summary>
      /// Copies only the ID and name; no other company data is carried.
      /// </summary>
      internal OutlookCompany(Company c)
      {
         this.ID = c.ID;
         this.Name = c.Name;
      }

      #endregion // Constructors

      #region ToString

      public override string ToString()
      {
         return this.Name;
      }

      /// <summary>
      /// Equality is by ID alone, so two default-constructed instances, both with Guid.Empty,
      /// compare equal.
      /// </summary>
      public override bool Equals(object obj)
      {
         if (obj == null) return false;
         OutlookCompany item = obj as OutlookCompany;
         if (item == null) return false;
         return item.ID == this.ID;
      }

      public override int GetHashCode()
      {
         return base.GetHashCode();
      }

      #endregion // ToString
   }
   #endregion // OutlookCompany Class

   #region CompanyRequest Class

   public class CompanyRequest
   {
      #region Public Members
      public System.ComponentModel.ListSortDirection SortOrder;
      /// <summary>
      /// Left unset, this defaults to Contact, the first enum member.
      /// </summary>
      public ColumnLookupSortType SortColumn;

      public OutlookCompany[] Companies;
      /// <summary>
      /// Starts at zero until a result count is assigned.
      /// </summary>
      public int Total = 0;
      #endregion Public Members

   }
   #endregion  // CompanyRequest Class

   #region Contact Classes

   #region OutlookContact CLass
   public class OutlookContact
   {
      #region Public Members
      public string LastName = String.Empty;
      public string FirstName = String.Empty;
      public string EmailAddress = string.Empty;
      public bool IsUser;
      public string Company = string.Empty;
      public string Name = string.Empty;
      public Guid ID = Guid.Empty;
      public string[] EmailAddressList;

      #endregion Public Members

      #region Constructors

      public OutlookContact()
      {
      }

      /// <summary>
      /// The business email comes from a single field descriptor, while EmailAddressList holds one
      /// slot per descriptor in emailFieldList, in the same order.
      /// </summary>
      internal OutlookContact(Contact c, MutableEntityFieldDescriptor businessEmailField, DBFieldDescriptor[] emailFieldList)
      {
         this.LastName = c.LastName;
         this.FirstName = c.FirstName;
         this.Company = c.Company;
         // The as cast yields null when the field value is not a string.
         this.EmailAddress = businessEmailField.GetValue(c) as string;
         this.ID = c.ID;
         // True only for contacts whose type is User.
         this.IsUser = c.ContactType == ContactType.User;
         this.Name = c.ToString();
         // With no descriptor list the array is empty rather than null, so callers can read Length
         // safely.
         if (emailFieldList == null)
         {
            EmailAddressList = new string[0];
         }
         else
         {
            EmailAddressList = new string[emailFieldList.Length];
            for (int i = 0; i < emailFieldList.Length; i++)
            {
               EmailAddressList[i] = (emailFieldList[i]).GetValue(c) as string;
               // Null or empty values become empty strings; three fields where the second is unset
               // give {"a@x", "", "c@x"}.
               if (string.IsNullOrEmpty(EmailAddressList[i]))
               {
                  EmailAddressList[i] = string.Empty;
               }

            }
         }
      }
      #endregion // Constructors

   }
   #endregion // OutlookContact Class

   #region ContactsRequest Class

   public class ContactsRequest
   {
      #region Public Members
      public string SearchString;
      public ColumnLookupSortType LookupType;
      /// <summary>
      /// Together with BatchSize, these two fields select a window of results; TotalContacts holds
      /// the full count.
      /// </summary>
      public int StartPostition;
      public int BatchSize;

      public System.ComponentModel.ListSortDirection SortOrder;
      public ColumnLookupSortType SortColumn;

      public OutlookContact[] Contacts;
      public int TotalContacts = 0;

      #endregion Public Members

   }

   #endregion // ContactsRequest Class

   #region CreateContactRequest Class
   public class CreateContactRequest
   {
      #region Public Members

      public string FullName;
      public string FirstName;
      public string LastName;
      public string bEmail;
      public string bCity;
      public string bPhone;
      public string bPhoneExt;
      public string bJobTitle;
      public string bZip;
      public string bState;
      public string bLine1;
      public string bLine2;
      public string bLine3;
      public string bCompany;
      public string bMobile;
      public string bFax;
      public string bWeb;
      public string bCountry;
      public bool Private;
      public string IDStatus;
      /// <summary>
      /// Holds possible duplicates of the contact described by the other fields.
      /// </summary>
      public OutlookContact[] DupeContacts;
      public Guid ID;

      #endregion Public Members


   }
   #endregion // CreateContactRequest Class
   #endregion  // Contact Classes

   #region GroupRequest Classes

   #region OutlookGroup class
   public class OutlookGroup
   {

      #region Public Members

      public string Name = String.Empty;
      public Guid ID = Guid.Empty;
      #endregion Public Members

      #region Constructors

      public OutlookGroup()
      {
      }

      /// <summary>
      /// The group name comes from the group's ToString rather than a name field.
      /// </summary>
      internal OutlookGroup(Group c)
      {
         this.ID = c.ID;
         this.Name = c.ToString();
      }

      #endregion // Constructors

      #region ToString

      public override string ToString()
      {
         // Formatting through "{0}" turns a null Name into an empty string instead of returning
         // null.
         return string.Format("{0}", this.Name);
      }

      /// <summary>
      /// Like OutlookCompany, equality compares IDs only.
      /// </summary>
      public override bool Equals(object obj)
      {
         if (obj == null) return false;
         OutlookGroup item = obj as OutlookGroup;
         if (item == null) return false;
         return item.ID == this.ID;
      }

      public override int GetHashCode()
      {
         return base.GetHashCode();
      }

      #endregion // ToString
   }
   #endregion // OutlookGroup Class

   #region GroupRequest Class
   public class GroupRequest
   {
      #region Public Members
      public System.ComponentModel.ListSortDirection SortOrder;
      public ColumnLookupSortType SortColumn;

      public OutlookGroup[] Groups;
      public int Total = 0;
      #endregion Public Members

   }
   #endregion  // GroupRequest Class
   #endregion  // GroupRequest Classes


   #region OutlookRecipient Class
   public class OutlookRecipient
   {
      #region Public Members

      public string EmailAddress = String.Empty;
      public string Company = string.Empty;
      public string Name = string.Empty;
      #endregion Publis Members

      #region Constructors

      public OutlookRecipient()
      {
      }

      /// <summary>
      /// Company stays empty here, since only the email address and name are given.
      /// </summary>
      internal OutlookRecipient(string email, string name)
      {
         this.EmailAddress = email;
         this.Name = name;
      }
      #endregion // Constructors
   }
   #endregion // OutlookRecipient Class
   #region CompanyColumnLookupSortType Enum
   /// <summary>
   /// Contact is 0 and Company is 1, so fields of this type that are never assigned read as
   /// Contact.
   /// </summary>
   public enum ColumnLookupSortType
   {
      Contact,
      Company
   }

   #endregion 

}
