using System;
using System.Web.SessionState;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.ComponentModel;
using Act.Framework.Contacts;

/// <summary>
/// This will be hold all company related session variables.
/// You can do any DB query and assigned the values and can
/// be visible for other process if this object is created. 
/// </summary>
public class CompanySessionInfo
{
   #region Private Constants
   const string COMPANYLIST = "companylist";
 
   #endregion Private Constants

   #region Private Variables
   private HttpSessionState sessionState;
   private ActFramework afw;
   #endregion Private Variables

   #region Constructors(s)
   /// <summary>
   /// Captures the framework at construction time, so a framework stored later is not seen by this
   /// instance.
   /// </summary>
   public CompanySessionInfo(System.Web.SessionState.HttpSessionState sessionState, CustomSessionManager sessionMgr)
   {
      if (sessionState == null)
      {
         throw new NullReferenceException("sessionState can't be null");
      }

      this.sessionState = sessionState;

      this.afw = sessionMgr.Framework;
   } 
   #endregion Constructors(s)

   #region Public Properties

   /// <summary>
   /// The list lives in session state, not in this object, so any CompanySessionInfo over the same
   /// session sees the same value; null when unset.
   /// </summary>
   public CompanyList CompanyList
   {
      get
      {
         if (this.sessionState[COMPANYLIST] != null)
         {
            return (CompanyList)this.sessionState[COMPANYLIST];
         }

         return null;
      }
      set
      {
         this.sessionState[COMPANYLIST] = value;
      }
   }
   #endregion Public Properties
}
