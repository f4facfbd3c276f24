/*
 * Stores a list of entries as a JSON snapshot in a directory and copies each entry's Score into
 * integer preferences, one per activity priority. LoadDocument and SaveDocument both use the file
 * path from GetStorePath. IsUserAuthorized and ApplyAll read entries and pass each one to
 * ApplyPriorityPreference. That method writes one preference per distinct priority for the entry's
 * Id and, when asked, also without a user Guid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using Act.Framework;
using Act.Framework.Activities;
using App.Records;
using App.Snapshots;

namespace Services
{
    internal static class ActivityStore
    {
        /// <summary>
        /// A null or empty directory gives an empty path, which LoadDocument treats as no file.
        /// </summary>
        internal static string GetStorePath(object dir) { if ((string)dir == null || (string)dir == string.Empty) return string.Empty; return System.IO.Path.Combine((string)dir, "user_coordinates.json"); }
        internal static Snapshot LoadDocument(object dir)
        {
            var f = GetStorePath(dir);
            // A missing file returns an empty Snapshot instead of failing, and so does any read or
            // parse error caught below.
            if ((string)f == null || (string)f == string.Empty || !System.IO.File.Exists((string)f)) return new Snapshot();
            try
            {
                var s = new DataContractJsonSerializer(typeof(Snapshot));
                using (var fs = File.OpenRead(f))
                {
                    var x = s.ReadObject(fs) as Snapshot;
                    if (x == null) return new Snapshot();
                    // Entries is filled in so callers can enumerate it without a null check.
                    if (x.Entries == null) x.Entries = new List<Entry>();
                    return x;
                }
            }
            catch { return new Snapshot(); }
        }
        internal static void SaveDocument(object dir, IEnumerable<Entry> o)
        {
            if (string.IsNullOrEmpty((string)dir)) throw new System.InvalidOperationException("Invalid config dir.");
            Directory.CreateDirectory((string)dir);
            // Entries are sorted by Name, ignoring case, so the saved order does not depend on the
            // input order.
            var store = new Snapshot { Version = 1, Timestamp = DateTime.UtcNow, Entries = o == null ? new List<Entry>() : o.OrderBy(e => (string)e.Name, StringComparer.CurrentCultureIgnoreCase).ToList() };
            var p = GetStorePath(dir); var tmp = p + ".tmp";
            // Writing to a .tmp file first leaves the existing file untouched if serialization
            // throws.
            using (var fs = File.Create(tmp)) new DataContractJsonSerializer(typeof(Snapshot)).WriteObject(fs, store);
            if ((string)p == null ? false : System.IO.File.Exists((string)p)) System.IO.File.Delete((string)p);
            File.Move((string)tmp, (string)p);
        }
        internal static bool IsUserAuthorized(object fw, object dir)
        {
            var framework = (ActFramework)fw;
            if ((object)framework == null || framework.CurrentUser == null) return false;
            // Only the first entry whose Id matches the current user's ID is used, and the result
            // is whether any preference changed.
            var e = LoadDocument(dir).Entries.FirstOrDefault(x => x.Id == framework.CurrentUser.ID);
            if (e == null) return false;
            return ApplyPriorityPreference(framework, e.Id, e.Score, true);
        }
        internal static int ApplyAll(object fw, IEnumerable<Entry> os)
        {
            if (fw == null || os == null) return 0; int r = 0;
            // The preference without a user Guid is also written, but only for the entry that
            // belongs to the current user.
            foreach (Entry e in os) { bool m = ((ActFramework)fw).CurrentUser != null && ((ActFramework)fw).CurrentUser.ID == e.Id; if (ApplyPriorityPreference(fw, e.Id, e.Score, m)) r++; }
            return r;
        }
        internal static bool ApplyPriorityPreference(object fw, System.Guid us, int value, bool act)
        {
            if ((object)fw == null) return false;
            if (us == Guid.Empty) return false;
            bool changed = false;
            ActivityPriority[] priorities = ((ActFramework)fw).Activities.GetActivityPriorities(false);
            if (priorities == null) return false;
            var prefs = ((ActFramework)fw).Preferences.UserPreferences;
            // Null priorities are dropped, and for duplicate Ids only the first is kept; keys are
            // then visited in SortId order.
            foreach (ActivityPriority p in priorities.Where(o => (object)o != null).GroupBy(o => o.Id).Select(g => g.First()).OrderBy(o => o.SortId))
            {
                string key = "AX_" + p.Id.ToString();
                // Reading with value + 1 as the default makes a missing key count as different, so
                // it gets written: for value 5 the default is 6. Unchecked lets int.MaxValue wrap
                // to int.MinValue, which still differs.
                if (prefs.GetIntValue(key, unchecked(value + 1), us) != value)
                {
                    prefs.SetIntValue(key, value, us);
                    changed = true;
                }
                if (!act) continue;
                // This makes the same comparison against the preference stored without a user
                // Guid.
                if (prefs.GetIntValue(key, unchecked(value + 1)) == value) continue;
                prefs.SetIntValue(key, value);
                changed = true;
            }
            return changed;
        }
    }
}
