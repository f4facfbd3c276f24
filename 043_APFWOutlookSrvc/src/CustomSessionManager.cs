using System;
using System.Web;
using System.Web.SessionState;
using Act.Framework;
using Act.Outlook.Service.Interfaces;

/// <summary>
/// This is to be used by the all session object to get/put any 
/// session variables.
/// </summary>
public class CustomSessionManager
{
   #region Private Constants
   /// <summary>
   /// Session key under which the logged-on framework object is kept; ClearSessionValues and
   /// Session_End read it back from here.
   /// </summary>
   const string FRAMEWORK = "framework";
   const string DATABASEINFO = "databaseInfo";
   #endregion Private Constants

   #region Private Variable
   private HttpSessionState outlookSession = null;

   private CompanySessionInfo companySessionInfo = null;
   private GroupSessionInfo groupSessionInfo = null;
   #endregion Private Variable

   #region Constructor(s)
   public CustomSessionManager()
   {
   }
   #endregion Constructor(s)

   #region Public Properties
   /// <summary>
   /// Must be set before any other member is used, since every property reads or writes through
   /// this session.
   /// </summary>
   public HttpSessionState OutlookSession
   {
      get
      {
         return this.outlookSession;
      }

      set
      {
         this.outlookSession = value;
      }
   }

   /// <summary>
   /// Created lazily on first access and cached for the life of this manager, so it binds to
   /// whichever session is set at that moment.
   /// </summary>
   public CompanySessionInfo CompanyInfo
   {
      get
      {
         if (this.companySessionInfo == null)
         {
            this.companySessionInfo = new CompanySessionInfo(this.outlookSession, this);
         }

         return this.companySessionInfo;
      }
   }

   public GroupSessionInfo GroupInfo
   {
      get
      {
         if (this.groupSessionInfo == null)
         {
            this.groupSessionInfo = new GroupSessionInfo(this.outlookSession, this);
         }

         return this.groupSessionInfo;
      }
   }

   /// <summary>
   /// Returns null when nothing has been stored yet, so callers must check before using the
   /// framework.
   /// </summary>
   public ActFramework Framework
   {
      get
      {
         if (this.outlookSession[FRAMEWORK] != null)
         {
            return (ActFramework)this.outlookSession[FRAMEWORK];
         }

         return null;
      }
      set
      {
         this.outlookSession[FRAMEWORK] = value;
      }
   }

   public IDatabaseInfo CurrentDatabase
   {
      get
      {
         if (this.outlookSession[DATABASEINFO] != null)
         {
            return (IDatabaseInfo)this.outlookSession[DATABASEINFO];
         }

         return null;
      }
      set
      {
         this.outlookSession[DATABASEINFO] = value;
      }
   }

   /// <summary>
   /// This will perform get/set on the frammework
   /// </summary>
   public Act.Framework.Contacts.ContactList CurrentLookup
   {
      // Reads through Framework, so this throws if no framework has been stored in the session.
      get
      {
         if (this.Framework.CurrentLookupContactList != null)
         {
            return (Act.Framework.Contacts.ContactList)this.Framework.CurrentLookupContactList;
         }
         return null;
      }
      set
      {
         this.Framework.CurrentLookupContactList = value;
      }
   }
   #endregion Public Properties

   #region Public Methods

   /// <summary>
   /// Clears the lookup, when there is a framework, before the framework is disposed, because the
   /// setter needs a live framework. The framework is only logged off, disposed and dropped when it
   /// is logged on; otherwise it stays until the session is cleared.
   /// </summary>
   public void ClearSessionValues()
   {
      this.CurrentDatabase = null;

      if (this.Framework != null)
      {
         this.CurrentLookup = null;
         if (this.Framework.IsLoggedOn.Equals(true))
         {
            this.Framework.LogOff();
            this.Framework.Dispose();
            this.Framework = null;
         }
      }
      // Removes every session key, including company and group lists kept by the info objects.
      this.OutlookSession.Clear();
   }
   #endregion Public Methods
}
