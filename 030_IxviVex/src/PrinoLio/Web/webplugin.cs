/*
 * Adjusts the web session's menu when the plugin starts, and only for a Danish UI culture. It
 * reads a per-database, per-user secure preference, rebuilds the top-level Reports group, and may
 * add a Reports entry under Extensions. It then adds SELRIRO entries under Settings, under the
 * Extensions reports item and in a SELRIRO group of their own.
 */
using System;
using System.Threading;
using Act.Framework;
using Act.Shared.Collections;
using Act.Web.Framework;
using Act.Web.Framework.Core;
using PrinoLio.Web.Resources;

namespace PrinoLio.Web
{
    internal class webplugin : IWebPlugin
    {
        void IWebPlugin.Init(ACTSessionManager session)
        {
            try
            {
                try
                {
                    // The plugin adds nothing unless the UI culture's two-letter name equals "da",
                    // compared ignoring case. If reading the culture throws, the empty catch lets
                    // setup continue.
                    var isDanish = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("da",
                        StringComparison.CurrentCultureIgnoreCase);

                    if (!isDanish) return;
                }
                catch
                { }

                var hasreport = false;

                // The key is the Extensions group name followed by "/database/userID". If the
                // value is missing or not a boolean, TryParse leaves hasreport false, so the
                // Extensions Reports entry is added.
                bool.TryParse(session.Framework.Preferences.GetSecurePreference(string.Format(PreferencesKeys.Group.Extensions + "/{0}/{1}", session.Framework.CurrentDatabase, session.Framework.CurrentUser.ID)), out hasreport);

                try
                {
                    // Any existing Reports group is removed before it is added again. An empty
                    // catch absorbs any exception from the lookup.
                    var report = session.Menu.Items[PreferencesKeys.Group.Reports];
                    if (report != null)
                        session.Menu.Items.Remove(PreferencesKeys.Group.Reports);
                }
                catch
                { }

                session.Menu.AddJavascriptInclude("~/_plugins/actweb/scripts/Reporting/reportinggroup.js");
                session.Menu.Items.Add(PreferencesKeys.Group.Reports, Shared.RS.Reports._Reports, ActionType.None, string.Empty, true);

                if (!hasreport)
                    session.Menu.Items[PreferencesKeys.Group.Extensions].Items.Add(PreferencesKeys.Group.Reports, Shared.RS.Reports._Reports, ActionType.Javascript, string.Empty, true);

                session.Menu.Items[PreferencesKeys.Group.Settings].Items.Add(SELRIROPreferences.Group.SELRIRO, SELRIRO.SELRIRO.TITLE, ActionType.Javascript, "selriro", true);

                session.Menu.Items[PreferencesKeys.MenuItem.Extensions.Reports].Items.Add(SELRIROPreferences.Group.SELRIRO, SELRIRO.SELRIRO.TITLE, ActionType.Javascript, ReportIDs.Report_SELRIRO, true);

                // These lookups use the same key as the SELRIRO entries added just above, so they
                // must stay after those adds.
                session.Menu.Items[SELRIROPreferences.Group.SELRIRO].Items.Add(SELRIROPreferences.MenuItem.Sync, RS.SELRIRO_Sync, ActionType.Javascript, "Sync", true);
                session.Menu.Items[SELRIROPreferences.Group.SELRIRO].Items.Add(SELRIROPreferences.MenuItem.Help, RS.SELRIRO_Help, ActionType.Javascript, "Help", true);
            }
            catch (Exception ex)
            {
                // Errors are written to the event log, with the Extensions group name as the
                // source, and are not rethrown. Menu changes made before the failure stay in
                // place.
                System.Diagnostics.EventLog.WriteEntry(PreferencesKeys.Group.Extensions, "PrinoLio 5.0.3.6_SELRIRO_2015_SpecialVariant(Denmark), .Net 4.0 (WebPlugin) - " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }
    }
}
