/*
 * Static helpers over the Act! framework for the add-in: they find the framework, look up field
 * descriptors by display name, fetch records by ID and turn field values into display strings.
 * Most lookups go through GetActFwk, which reads the running ActApplication and falls back to the
 * framework stored by SetActFwk when that read throws. Display-name matches compare lowercased
 * text, so they ignore case. Many methods catch their own exceptions and return null, an empty
 * string or an empty list, so callers must check for those rather than expect an exception. The
 * rest is WinForms support: bringing the main view forward, disposing control trees, making icons
 * and file names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using Act.Framework.Activities;
using Act.Framework.Companies;
using Act.Framework.MutableEntities;
using Act.Framework.RelationshipHelpers;
using Act.Framework.Security;
using Act.Framework.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.Contacts;
using Act.Framework.Opportunities;
using Act.Framework.Entities;
using Act.Framework.Groups;
using Act.Framework.SupplementalFiles;
using System.Windows.Forms;
using ValroTix.Lang;
using ValroTix.Utilities;
using Act.Framework;
using Act.UI;
using Act.Shared.Collections;
using System.Runtime.CompilerServices;

namespace ValroTix.Shared
{

    public static class ActHelper
    {
        /// <summary>
        /// Framework used by GetActFwk only when reading ActApplication.Instance.ActFramework
        /// throws; it stays null until SetActFwk is called.
        /// </summary>
        static ActFramework fallbackActFramework = null;
        /// <summary>
        /// Serialises GetActFwk so that concurrent callers read the application framework or its
        /// fallback one at a time.
        /// </summary>
        readonly static object syncLock = new object();
        
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetActFwk(ActFramework f)
        {
            // Stored without taking syncLock; GetActFwk reads it inside the lock.
            fallbackActFramework = f;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowMainActView()
        {
            // Any exception below, including a failed cast of the current view or the first
            // control, is swallowed, so a failure leaves the window unchanged rather than raising.
            ActApplication app = Act.UI.ActApplication.Instance;
            try
            {
                if (app.isMDI)
                {
                    ((Form)app.CurrentView).BringToFront();
                }
                else
                {
                    // Outside MDI mode the first control of the application window is taken to be
                    // the panel that hosts views.
                    Panel p = (Panel)app.Controls[0];
                    // Walks backwards so that RemoveAt does not shift the indices of controls not
                    // yet visited.
                    for (int ix = p.Controls.Count - 1; ix >= 0; ix--)
                    {
                        // Controls whose name contains the looked-up text are removed; every other
                        // control is made visible again.
                        if (p.Controls[ix].Name.Contains(e.ResourceTable.no(104)))
                        {
                            p.Controls.RemoveAt(ix);
                            continue;
                        }

                        p.Controls[ix].Visible = true;
                    }
                    // The current view is then docked to fill the panel and brought in front of
                    // the controls just made visible.
                    Form childForm = (Form)app.CurrentView;
                    childForm.Visible = true;
                    childForm.Dock = DockStyle.Fill;
                    p.Controls.Add(childForm);
                    childForm.BringToFront();
                }
            }
            catch
            {

            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetAliasFromDisplayName(string displayName)
        {
            // Replaces every occurrence of one looked-up string with another, deletes a third,
            // then uppercases the result; a null displayName throws here, since there is no catch.
            displayName = displayName.Replace(e.ResourceTable.no(130), e.ResourceTable.no(136));
            displayName = displayName.Replace(e.ResourceTable.no(142), string.Empty);
            return displayName.ToUpper();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Icon GetIconFromImage(Image image)
        {
            try
            {
                // Works on a copy so the caller's image is left as it is; the copy is disposed
                // once the icon handle has been made.
                using (Bitmap b = new Bitmap(image))
                {
                    // SetResolution changes only the DPI stored in the bitmap, not its pixel size.
                    b.SetResolution(16, 16);
                    return Icon.FromHandle(b.GetHicon());
                }

            }
            catch
            {
                
            }
            // Reached when any step throws, including a null image, so callers get null instead of
            // an exception.
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Activity GetActivityByID(Object id)
        {
            try
            {
                // A null id becomes an empty string, and Guid.Parse fails on it; that, like any
                // text that is not a GUID, is caught and gives null.
                Guid i = Guid.Parse(id == null ? "" : id.ToString());
                // An activity ID can map to several instances; the first one not cleared is
                // returned, and null if all are cleared or none exist.
                foreach (Activity x in (GetActFwk().Activities.GetActivityInstancesByActivityId(new System.Guid[] { i })))
                {
                    if (!x.IsCleared)
                    {
                        return x;
                    }
                }
            }
            catch
            {
                
            }
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MutableEntityFieldDescriptor> GetFieldsByTableName(String tableName)
        {
            try
            {
                // Reads ActApplication.Instance directly, so unlike GetActFwk it has no fallback;
                // any failure, such as an unknown table name, gives an empty list.
                ActFramework actFramework = ActApplication.Instance.ActFramework;
                CustomEntityDescriptor entityDescriptor = actFramework.CustomEntities.GetEntityDescriptor(tableName);
                return ((MutableEntityManager)actFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(entityDescriptor)).GetMutableEntityFieldDescriptors().ToList();
            }
            catch { }
            return new List<MutableEntityFieldDescriptor>();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ActFramework GetActFwk()
        {
            // The fallback is used only when reading the application framework throws, including
            // when Instance is null; if ActFramework itself returns null, null is returned.
            lock (syncLock)
            {
                try
                {
                    return ActApplication.Instance.ActFramework;
                }
                catch { return fallbackActFramework; }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ActApplication GetActApp()
        {
            try
            {
                // Any exception while reading the singleton becomes a null return.
                return ActApplication.Instance;
            }
            catch
            {
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MutableEntityFieldDescriptor> GetContactFieldDescriptors()
        {
            // Contacts is cast to MutableEntityManager to reach the generic descriptor list;
            // nothing is caught, so a missing framework throws.
            return ((MutableEntityManager)GetActFwk().Contacts).GetMutableEntityFieldDescriptors().ToList();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MutableEntityFieldDescriptor> GetOpportunityFieldDescriptors()
        {
            return ((MutableEntityManager)GetActFwk().Opportunities).GetMutableEntityFieldDescriptors().ToList();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Object GetCustomFieldValue(String tableName, String fN, CustomSubEntity subEntity)
        {
            // Passes both names, in the given order, to GetCEFDByTableAndFieldName, then formats
            // through GetValue; a failed lookup returns null there, which GetValue turns into an
            // empty string.
            return GetValue(GetCEFDByTableAndFieldName(tableName, fN), subEntity);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetTemplatesFolder()
        {
            string r;
            // Passing true asks the workgroup for the path of this file type; the suffix check
            // below uses the path's last character, so an empty path makes Substring throw.
            r = GetActFwk().SupplementalFileManager.Workgroup.GetTypePath(SupplementalType.MailMergeTemplate, true);
            // The looked-up suffix is appended only when the path does not already end with it, so
            // repeated calls never add it twice.
            if (!r.Substring(r.Length - 1, 1).Equals(e.ResourceTable.no(148)))
            {
                r += e.ResourceTable.no(148);
            }
            return r;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetReportsFolder()
        {
            string r;
            r = GetActFwk().SupplementalFileManager.Workgroup.GetTypePath(SupplementalType.Report, true);
            // Same suffix rule as GetTemplatesFolder, applied to the report path.
            if (!r.Substring(r.Length - 1, 1).Equals(e.ResourceTable.no(148)))
            {
                r += e.ResourceTable.no(148);
            }
            return r;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetLayoutsFolder()
        {
            string r;
            r = GetActFwk().SupplementalFileManager.Workgroup.GetTypePath(SupplementalType.CustomLayout, true);
            // Same suffix rule as GetTemplatesFolder, applied to the layout path.
            if (!r.Substring(r.Length - 1, 1).Equals(e.ResourceTable.no(148)))
            {
                r += e.ResourceTable.no(148);
            }
            return r;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetQueriesFolder()
        {
            string r;
            r = GetActFwk().SupplementalFileManager.Workgroup.GetTypePath(SupplementalType.Query, true);
            // Same suffix rule as GetTemplatesFolder, applied to the query path.
            if (!r.Substring(r.Length - 1, 1).Equals(e.ResourceTable.no(148)))
            {
                r += e.ResourceTable.no(148);
            }
            return r;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MutableEntityFieldDescriptor> GetCustomFieldDescriptors(String tableName)
        {
            try
            {
                // Same lookup as GetFieldsByTableName but through GetActFwk, so the fallback
                // framework is used when the application one cannot be read.
                CustomEntityDescriptor ed = ActHelper.GetActFwk().CustomEntities.GetEntityDescriptor(tableName);
                return ((Act.Framework.MutableEntities.MutableEntityManager)ActHelper.GetActFwk().CustomEntities.GetSubEntityManager<CustomSubEntity>(ed)).GetMutableEntityFieldDescriptors().ToList();
            }
            catch { }
            return new List<MutableEntityFieldDescriptor>();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetContactFieldValue(String columnName, Contact r)
        {
            try
            {
                // Every failure path returns an empty string, including a null record, an unknown
                // column and an exception thrown while reading.
                if (r == null)
                {
                    return "";
                }
                var fd = GetContactFieldDescriptorByName(columnName);
                if (fd == null)
                {
                    return "";
                }
                var rawValue = fd.GetValue(r);
                // Date and DateTime fields drop the time and use the current culture's short date
                // form; other types use ToString.
                if ((fd.ACTFieldType == FieldDataType.Date) || (fd.ACTFieldType == FieldDataType.DateTime))
                {
                    if (rawValue == null)
                    {
                        return "";
                    }
                    DateTime d = (DateTime)rawValue;
                    return d.ToShortDateString();
                }
                else if (rawValue == null)
                {
                    return "";
                }
                else
                {
                    return (rawValue).ToString();
                }
            }
            catch
            {
                return "";
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        static private Act.Framework.Contacts.ContactFieldDescriptor GetContactFieldDescriptorByName(Object columnName)
        {
            // Takes the first contact descriptor whose display name matches regardless of case; a
            // columnName that is not a string throws InvalidCastException, which
            // GetContactFieldValue catches.
            foreach (Act.Framework.Contacts.ContactFieldDescriptor x in GetActFwk().Contacts.GetContactFieldDescriptors())
            {
                if (x.DisplayName.ToLower().Equals(((string)columnName).ToLower()))
                {
                    return x;
                }
            }
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MutableEntityFieldDescriptor GetOppFD(String gn)
        {
            // Scans the opportunity descriptors in the order the manager returns them and stops at
            // the first case-insensitive display-name match.
            Act.Framework.MutableEntities.MutableEntityFieldDescriptor[] arr = ((MutableEntityManager)GetActFwk().Opportunities).GetMutableEntityFieldDescriptors();
            for (int i = 0; i < arr.Length; i++)

            {
                Act.Framework.MutableEntities.MutableEntityFieldDescriptor x = arr[i];
                if (x.DisplayName.ToLower().Equals(gn.ToLower()))
                {
                    return x;
                }
            }

            // A missing field is logged at information level with the requested name appended,
            // then null is returned.
            Logger.GetInstance.Log(e.ResourceTable.no(154) + gn, LogLevel.INFORMATION);

            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Object GetOpportunityFieldValue(String columnName, Opportunity r)
        {
            // Unlike GetContactFieldValue, nothing is caught here, and the return type differs by
            // case: an empty string for a null record or unknown field, null for an empty date, a
            // short-date string for a set date, and otherwise the raw value.
            if (r == null)
            {
                return "";
            }
            var fd = GetOppFD(columnName);
            if (fd == null)
            {
                return "";
            }
            if ((fd.ACTFieldType == FieldDataType.Date) || (fd.ACTFieldType == FieldDataType.DateTime))
            {
                var rawValue = fd.GetValue(r);
                if (rawValue == null)
                {
                    return null;
                }
                else
                    return ((DateTime)rawValue).ToShortDateString();
            }
            return fd.GetValue(r);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Act.Framework.MutableEntities.MutableEntityFieldDescriptor GetContactFieldByDisplayName(String v)
        {
            // Returns the first contact descriptor whose display name equals v when both are
            // lowercased, or null if none matches; a null v throws.
            return ((Act.Framework.Contacts.ContactManager)GetActFwk().Contacts).GetContactFieldDescriptors().Where(delegate (Act.Framework.Contacts.ContactFieldDescriptor x)
           {
               return (x.DisplayName.ToLower() == v.ToLower());
           }).FirstOrDefault();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetRealPhoneFieldName(String x)
        {
            // Drops the last space-separated word and joins the others with the looked-up joiner;
            // for example "Home Phone Ext" gives "Home", the joiner, then "Phone".
            var l = x.Split(' ');
            var phoneFieldName = "";
            for (int i = 0; i < l.Length; i++)
            {
                // The last word is never added, so a one-word name leaves phoneFieldName empty and
                // the input is returned unchanged.
                if (i == l.Length - 1)
                {
                    break;
                }
                phoneFieldName = phoneFieldName + l[i];
                // The joiner is added only between kept words, never after the last kept one.
                if (i + 1 < l.Length - 1)
                {
                    phoneFieldName = phoneFieldName + e.ResourceTable.no(130);
                }
            }
            if (string.IsNullOrEmpty(phoneFieldName))
            {
                return x;
            }
            return phoneFieldName;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MutableEntityFieldDescriptor GetCustomTableFieldByDisplayName(CustomEntityDescriptor entityDescriptor, string fieldDisplayName)
        {
            // Builds the sub-entity manager for the given custom table and returns its first field
            // whose display name matches regardless of case, or null.
            return ((MutableEntityManager)((CustomEntityManager)GetActFwk().CustomEntities).GetSubEntityManager<CustomSubEntity>(entityDescriptor)).GetMutableEntityFieldDescriptors().Where(delegate (MutableEntityFieldDescriptor x)
           {
               return (x.DisplayName.ToLower() == fieldDisplayName.ToLower());
           }).FirstOrDefault();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object GetCompanyFieldByDisplayName(string v)
        {
            // Same case-insensitive first match, over company descriptors; the result is typed as
            // object.
            return ((Act.Framework.Companies.CompanyManager)GetActFwk().Companies).GetCompanyFieldDescriptors().Where(delegate (Act.Framework.Companies.CompanyFieldDescriptor x)
           {
               return (x.DisplayName.ToLower() == v.ToLower());
           }).FirstOrDefault();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object GetGroupFieldByDisplayName(string v)
        {
            // Same case-insensitive first match, over group descriptors.
            return ((Act.Framework.Groups.GroupManager)GetActFwk().Groups).GetGroupFieldDescriptors().Where(delegate (Act.Framework.Groups.GroupFieldDescriptor x)
           {
               return (x.DisplayName.ToLower() == v.ToLower());
           }).FirstOrDefault();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object GetOpportunityFieldByDisplayName(string v)
        {
            // Same case-insensitive first match, over opportunity descriptors.
            return ((Act.Framework.Opportunities.OpportunityManager)GetActFwk().Opportunities).GetOpportunityFieldDescriptors().Where(delegate (Act.Framework.Opportunities.OpportunityFieldDescriptor x)
           {
               return (x.DisplayName.ToLower() == v.ToLower());
           }).FirstOrDefault();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetObjectValue(Object o)
        {
            if (o != null)
            {
                return o.ToString();
            }
            return "";
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CustomSubEntity GetCustomSubEntityByID(Guid localID, String tableName)
        {
            try
            {
                CustomEntityDescriptor customEntityDescriptor = GetActFwk().CustomEntities.GetEntityDescriptor(tableName);
                // Indexing [0] throws when no record has this ID; that is caught below, logged and
                // turned into null.
                return (((CustomEntityManager<CustomSubEntity>)((CustomEntityManager)GetActFwk().CustomEntities).GetSubEntityManager<CustomSubEntity>(customEntityDescriptor)).GetCustomEntitiesByID(new SortCriteria[] { }, new Guid[] { localID })[0]);
            }
            catch (Exception ex)
            {
                Logger.GetInstance.Log(e.ResourceTable.no(216) + ex.Message, LogLevel.INFORMATION);
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetValue(MutableEntityFieldDescriptor fieldDescriptor, Act.Framework.Entities.Entity r)
        {
            if (fieldDescriptor == null)
            {
                return "";
            }
            // The value is read once here only to test for null; each typed branch below reads it
            // again through the descriptor.
            var rawValue = fieldDescriptor.GetValue(r);
            if (rawValue == null)
            {
                return "";
            }
            // Dates use the short date form, Time fields the long time form, and Currency keeps
            // the number of decimals the value was stored with.
            if ((fieldDescriptor.ACTFieldType == FieldDataType.Date) || (fieldDescriptor.ACTFieldType == FieldDataType.DateTime))
            {
                return ((DateTime)fieldDescriptor.GetValue(r)).ToShortDateString();
            }
            else if (fieldDescriptor.ACTFieldType == FieldDataType.Time)
            {
                return ((DateTime)fieldDescriptor.GetValue(r)).ToLongTimeString();
            }
            else if (fieldDescriptor.ACTFieldType == FieldDataType.Currency)
            {
                // A null currency value has already returned an empty string above, so
                // GetValueOrDefault does not supply a zero here.
                var rm = ((decimal?)fieldDescriptor.GetValue(r)).GetValueOrDefault();
                var dps = GetDecimalPlaces(rm);
                // The format string is the looked-up prefix plus the decimal count; for 12.50m the
                // count is 2, so the digit 2 is appended.
                return rm.ToString(e.ResourceTable.no(288) + dps.ToString());
            }
            return (rawValue).ToString();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetDecimalPlaces(decimal x)
        {
            // The fourth element of decimal.GetBits holds the scale in bits 16 to 23; shifting by
            // 16 and masking with 0xFF gives a value from 0 to 28, for example 2 for 12.50m and 0
            // for 12m.
            return (decimal.GetBits(x)[3] >> 16) & 0x00FF;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MutableEntityFieldDescriptor GetCEFDByTableAndFieldName(String t, String m)
        {
            try
            {
                // The entity descriptor is looked up by m, and t is matched against that entity's
                // field display names regardless of case.
                CustomEntityDescriptor ced = GetActFwk().CustomEntities.GetEntityDescriptor(m);
                CustomEntityFieldDescriptor[] arr = ((CustomEntityManager<CustomSubEntity>)((CustomEntityManager)GetActFwk().CustomEntities).GetSubEntityManager<CustomSubEntity>(ced)).GetCustomEntityFieldDescriptors();
                for (int i = 0; i < arr.Length; i++)
                {
                    CustomEntityFieldDescriptor x = arr[i];
                    if (x.DisplayName.ToLower() == t.ToLower())
                    {
                        return x;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with the exception message appended and give null, the same
                // result as finding no match.
                Logger.GetInstance.Log(e.ResourceTable.no(294) + ex.Message);
            }
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EntityList GetRecordListFromObjectList(List<object> o, RecordType r)
        {

            List<Guid> l = new List<Guid>();
            ActApplication ap = ActApplication.Instance;
            // Each element is cast to Entity, so any other object throws InvalidCastException; IDs
            // keep the list's order.
            foreach (Entity x in o)
            {
                l.Add(x.ID);
            }
            if (r == RecordType.Contact)
            {
                // Reads ActApplication.Instance directly, with no fallback framework, and fetches
                // the whole batch in one call with no sort criteria.
                return ap.ActFramework.Contacts.GetContactsByID(new SortCriteria[] { }, l.ToArray());
            }
            else if (r == RecordType.Company)
            {
                return ap.ActFramework.Companies.GetCompaniesByID(new SortCriteria[] { }, l.ToArray());
            }
            else if (r == RecordType.Group)
            {
                return ap.ActFramework.Groups.GetGroupsByID(new SortCriteria[] { }, l.ToArray());
            }
            else if (r == RecordType.Opportunity)
            {
                return ap.ActFramework.Opportunities.GetOpportunitiesByID(new SortCriteria[] { }, l.ToArray());
            }
            // Any record type other than contact, company, group or opportunity ends in this
            // exception.
            throw new Exception(e.ResourceTable.no(358));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MutableEntityFieldDescriptor> GetCompanyFieldDescriptors()
        {
            return ((MutableEntityManager)GetActFwk().Companies).GetMutableEntityFieldDescriptors().ToList();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MutableEntityFieldDescriptor> GetGroupFieldDescriptors()
        {
            return ((MutableEntityManager)GetActFwk().Groups).GetMutableEntityFieldDescriptors().ToList();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetRecordIDAsString(CustomSubEntity record)
        {
            if (record != null)
            {
                return record.ID.ToString();
            }
            return "";
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ContactList GetContactsByIDObject(object cID)
        {
            if (cID == null)
            {
                return null;
            }
            try
            {
                // The ID's text is parsed as a GUID; text that does not parse, or a failing query,
                // is caught and gives null, as does a null ID above.
                return GetActFwk().Contacts.GetContactsByID(new SortCriteria[] { }, new Guid[] { Guid.Parse(cID.ToString()) });
            }
            catch
            {

            }
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GroupList GetGroupsByIDObject(object cID)
        {
            if (cID == null)
            {
                return null;
            }
            try
            {
                // Same parse-and-fetch pattern as GetContactsByIDObject, for groups.
                return GetActFwk().Groups.GetGroupsByID(new SortCriteria[] { }, new Guid[] { Guid.Parse(cID.ToString()) });
            }
            catch
            {

            }
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CompanyList GetCompaniesByIDObject(object cID)
        {
            if (cID == null)
            {
                return null;
            }
            try
            {
                // Same parse-and-fetch pattern as GetContactsByIDObject, for companies.
                return GetActFwk().Companies.GetCompaniesByID(new SortCriteria[] { }, new Guid[] { Guid.Parse(cID.ToString()) });
            }
            catch
            {

            }
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OpportunityList GetOpportunitiesByIDObject(object cID)
        {
            if (cID == null)
            {
                return null;
            }
            try
            {
                // Same parse-and-fetch pattern as GetContactsByIDObject, for opportunities.
                return GetActFwk().Opportunities.GetOpportunitiesByID(new SortCriteria[] { }, new Guid[] { Guid.Parse(cID.ToString()) });
            }
            catch
            {

            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RecursiveDispose(Control x)
        {
            // Empties x depth-first but does not dispose x itself: each pass takes the first child
            // and, if that child has children, empties it first.
            while (x.HasChildren)
            {
                Control z = (Control)x.Controls[0];
                if (z.HasChildren)
                {
                    // After the recursive call the same child has no children left, so the next
                    // pass of the loop disposes it.
                    RecursiveDispose(z);
                    continue;
                }
                try
                {
                    if (z != null)
                    {
                        // Disposing a WinForms control removes it from its parent's Controls
                        // collection, which moves the loop on to the next child.
                        z.Dispose();
                        z = null;
                    }
                    // Pumps pending window messages after each disposal.
                    Application.DoEvents();
                }
                catch { }
            }
        }

        /// <summary>The text an error is shown with: its innermost exception's message.</summary>
        public static string GetErrorMessage(Exception error) => ValroTix.Utilities.Extensions.ExceptionExtensions.TrueMessage(error);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MakeValidFileName(String name, char? replacementChar = '_', bool replaceQuotesAndSlashes = true)
        {
            char[] array = Path.GetInvalidFileNameChars();
            StringBuilder builder = new StringBuilder(name.Length);

            bool hasInvalidChars = false;

            for (int i = 0; i < name.Length; ++i)
            {
                char c = name[i];
                if (array.Contains(c))
                {
                    hasInvalidChars = true;
                    // A null replacementChar gives the null character here, which the check below
                    // treats as meaning the invalid character is removed.
                    char curChar = replacementChar.GetValueOrDefault();
                    if (replaceQuotesAndSlashes)
                    {
                        // With replaceQuotesAndSlashes set, these characters become typographic
                        // lookalikes instead of the replacement, so "a/b" becomes "a⁄b"; with it
                        // off it becomes "a_b", and with it off and a null replacement it becomes
                        // "ab".
                        if (c == '"')
                            curChar = '”';
                        else if (c == '\'')
                            curChar = '’';
                        else if (c == '/')
                            curChar = '⁄';
                    }

                    if (curChar != 0)
                    {
                        builder.Append(curChar);
                    }
                }
                else
                {
                    builder.Append(c);
                }
            }

            // Checked before hasInvalidChars, so an empty name, or one made only of removed
            // characters, returns the looked-up default instead of empty text.
            if (builder.Length == 0)
            {
                return e.ResourceTable.no(136);
            }

            if (!hasInvalidChars)
            {
                // When nothing was replaced the caller's own string is returned instead of the
                // rebuilt one; a null name has already thrown at name.Length.
                return name;
            }

            return builder.ToString();
        }
    }
}
