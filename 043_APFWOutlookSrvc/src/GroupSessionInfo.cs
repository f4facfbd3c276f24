using System;
using System.Web.SessionState;
using Act.Framework;
using Act.Framework.Groups;

/// <summary>
/// This will be hold all Group related session variables.
/// You can do any DB query and assigned the values and can
/// be visible for other process if this object is created.
/// </summary>
public class GroupSessionInfo
{
   #region Private Constants
   const string GROUPLIST = "grouplist";
   #endregion Private Constants

   #region Private Variables
   private HttpSessionState sessionState;
   private ActFramework afw;
   #endregion Private Variables

   #region Constructors(s)
   /// <summary>
   /// Same pattern as CompanySessionInfo: throws on a null session and snapshots the current
   /// framework.
   /// </summary>
   public GroupSessionInfo(System.Web.SessionState.HttpSessionState sessionState, CustomSessionManager sessionMgr)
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
   /// Stored in session state under its own key; returns null until a list has been assigned.
   /// </summary>
   public GroupList GroupList
   {
      get
      {
         if (this.sessionState[GROUPLIST] != null)
         {
            return (GroupList)this.sessionState[GROUPLIST];
         }

         return null;
      }
      set
      {
         this.sessionState[GROUPLIST] = value;
      }
   }
   #endregion Public Properties
}
