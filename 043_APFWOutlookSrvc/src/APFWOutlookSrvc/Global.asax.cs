/*
 * Hooks ASP.NET session and application events. Each new session gets a CustomSessionManager
 * registered in SessionStore under its session ID. When the session ends, that manager's framework
 * is logged off if it is logged on, the session is emptied, and the entry is removed. Application
 * start switches the IMAP service to the machine key store.
 */
using System;
using System.Web;
using System.Web.SessionState;
using Act.Framework;
using Act.Shared;
using Act.Outlook.Service.Interfaces;
using Act.Outlook.Service.Desktop;
using Act.Outlook.Service.Shared;
using System.Security.Cryptography;
using System.Web.Security;
using Act.Security.Cryptography;
using Act.Outlook.Win.Integration;
using Act.Shared.Collections;
using System.Data.SqlClient;

namespace APFWOutlookSrvc
{
   public class Global : System.Web.HttpApplication
   {
      #region Protected Methods
      protected void Session_Start(Object sender, EventArgs e)
      {
         CustomSessionManager sessionMgrHandler = new CustomSessionManager();
         sessionMgrHandler.OutlookSession = Session;

         SessionStore.Add(sessionMgrHandler);
      }

      protected void Session_End(Object sender, EventArgs e)
      {
         // Depends on Session_Start having registered this session ID.
         CustomSessionManager sessionMgrHandler = SessionStore.Get(Session.SessionID);

         ActFramework afw = sessionMgrHandler.Framework;
         if (afw != null)
         {
            if (afw.IsLoggedOn.Equals(true)) afw.LogOff();
         }
         // Drops the session's framework reference before the session itself is cleared.
         sessionMgrHandler.Framework = null;

         Session.Clear();
         Session.RemoveAll();

         // Trick to get GC to clean up
         GC.Collect();

         SessionStore.Remove(Session.SessionID);
      }

      protected void Application_Start(Object sender, EventArgs e)
      {
         IMAPService.UseMachineKeyStore(true);                     
      }
      #endregion Protected Methods
   }
}
