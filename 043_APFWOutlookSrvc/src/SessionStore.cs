/*
 * A process-wide static table that maps session IDs to their CustomSessionManager. Adds and
 * removes lock the table's SyncRoot. A second add for an ID already present is ignored, so the
 * first manager stays in place.
 */
using System.Collections;

public class SessionStore
{
   #region Public Methods

   public static void Add(CustomSessionManager sessionManager)
   {
      lock (store.SyncRoot)
      {
         if (store.ContainsKey(sessionManager.OutlookSession.SessionID) == false)
         {
            store.Add(sessionManager.OutlookSession.SessionID, sessionManager);
         }
      }
   }

   public static CustomSessionManager Get(string SessionID)
   {
      // An unknown ID yields null from the Hashtable indexer.
      return (CustomSessionManager)store[SessionID];
   }

   public static void Remove(string SessionID)
   {
      lock (store.SyncRoot)
      {
         store.Remove(SessionID);
      }
   }
   #endregion Public Methods

   #region Private Variable
   static Hashtable store = new Hashtable();
   #endregion
}
