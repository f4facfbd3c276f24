/*
 * Recolors or reassigns activities using the rows of dataTable, which pair a CONFIG_CODE with an
 * integer CONFIG_VALUE. ProcessActivities builds a type-Guid-to-color index, resolves each
 * uncleared activity's type through reflection with several fallbacks, and sets the mapped color.
 * The click handler goes the other way: it matches each activity's color to a row, reads that
 * row's code as a user name, and sets that user's calendar delegate grantor. Both paths reset and
 * then count into the shared processedCount, call Update per changed activity and SaveActivities
 * once after the loop.
 */
using System;
using System.Windows.Forms;

using Act.Framework;
using Act.Framework.Activities;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using Act.Framework.CalendarDelegates;
using Act.Framework.Users;

namespace ColorCoordinator {
    public partial class FormMain : Form {
        private void ProcessActivities()
        {
            // The index is rebuilt on every run so it reflects the current table rows, and the
            // counter is reset so the closing message counts only this run.
            indexById = BuildIdIndex();
            processedCount = 0;
            foreach (Activity item in activities)
            {
                // Cleared activities are neither changed nor counted.
                if (item.IsCleared)
                {
                    continue;
                }
                ProcessActivity(item);
            }

            activityPlugin.SaveActivities();
            ShowStatus();
        }

        private void ProcessActivity(Activity item)
        {
            Guid typeId;
            if (!TryFindActivityGuid(item, out typeId))
            {
                return;
            }

            int sourceColor;
            // Only types with a table row are recolored. For example, a value of -16776961
            // (0xFF0000FF) becomes an opaque blue through Color.FromArgb.
            if (indexById.TryGetValue(typeId, out sourceColor))
            {
                item.Color = Color.FromArgb(sourceColor);
                item.Update();
                processedCount++;
            }
        }

        private Dictionary<string, int> BuildNameIndex()
        {
            var mappings = new Dictionary<string, int>();
            foreach (DataRow row in dataTable.Rows)
            {
                var status = row["CONFIG_CODE"].ToString();
                var color = Parser.GetIntValue(row["CONFIG_VALUE"]);
                // When several rows share a code, the first row wins and later ones are ignored.
                if (!mappings.ContainsKey(status))
                {
                    mappings.Add(status, color);
                }
            }
            return mappings;
        }

        private Dictionary<Guid, int> BuildIdIndex()
        {
            var mappings = new Dictionary<Guid, int>();

            foreach (DataRow row in dataTable.Rows)
            {
                Guid activityTypeCode;
                // Rows whose code does not parse as a Guid are skipped, so the same table can also
                // hold rows keyed by other text.
                if (!Guid.TryParse(row["CONFIG_CODE"].ToString(), out activityTypeCode))
                {
                    continue;
                }
                var color = Parser.GetIntValue(row["CONFIG_VALUE"]);
                if (!mappings.ContainsKey(activityTypeCode))
                {
                    mappings.Add(activityTypeCode, color);
                }
            }
            return mappings;
        }

        private bool TryFindActivityGuid(Activity activity, out Guid id)
        {
            id = Guid.Empty;
            if (activity == null)
            {
                return false;
            }

            // Property names are tried in order and the first non-null value wins. After this the
            // search falls back from the type's Guid, to its name, to a Guid on the activity
            // itself, and finally to a numeric type number.
            object type = GetPropertyValue(activity, "ActivityType") ?? GetPropertyValue(activity, "Type");

            if (type != null)
            {
                object typeId = GetPropertyValue(type, "ActivityTypeId") ?? GetPropertyValue(type, "Id");
                if (TryConvertToGuid(typeId, out id))
                {
                    return true;
                }

                string typeName = Convert.ToString(GetPropertyValue(type, "Name"));
                if (string.IsNullOrEmpty(typeName))
                {
                    // Without a Name property, the type object's ToString text is used as the name
                    // to match.
                    typeName = type.ToString();
                }

                foreach (ActivityType activityType in activityTypes)
                {
                    // The name comparison ignores case, and the first matching entry in
                    // activityTypes supplies the Guid.
                    if (!string.Equals(activityType.Name, typeName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        continue;
                    }
                    id = activityType.ID;
                    return true;
                }
            }

            object method = GetPropertyValue(activity, "ActivityTypeId") ?? GetPropertyValue(activity, "TypeId");
            if (TryConvertToGuid(method, out id))
            {
                return true;
            }

            object number = GetPropertyValue(activity, "ActivityTypeNumber") ?? GetPropertyValue(activity, "TypeNumber");
            int typeNumber;
            if (number == null || !int.TryParse(number.ToString(), out typeNumber))
            {
                return false;
            }

            foreach (ActivityType activityType in activityTypes)
            {
                // This compares the integer Id with the number, but returns the Guid ID of the
                // match.
                if (activityType.Id != typeNumber)
                {
                    continue;
                }
                id = activityType.ID;
                return true;
            }
            return false;
        }
        
        private static object GetPropertyValue(object target, object name)
        {
            try
            {
                // A non-string name becomes null here. Any exception, such as a null target or a
                // failing getter, is caught and returns null, so callers treat a failing lookup
                // the same as a missing property.
                var property = target.GetType().GetProperty(name as string, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                return property == null ? null : property.GetValue(target, null);
            }
            catch
            {
                return null;
            }
        }

        private static bool TryConvertToGuid(object type, out Guid id)
        {
            if (type is Guid)
            {
                id = (Guid)type;
                // An empty Guid counts as failure, so TryFindActivityGuid moves on to its next
                // fallback.
                return id != Guid.Empty;
            }

            id = Guid.Empty;
            if (type == null)
            {
                return false;
            }

            // Any other value, such as a string, is parsed from its ToString text.
            return Guid.TryParse(type.ToString(), out id) && id != Guid.Empty;
        }

        private void ShowStatus()
        {
            // The message depends on the count: zero and one each have their own text, and larger
            // counts are appended to a third text.
            if (processedCount == 0)
            {
                MessageBox.Show(Strings.OK_Message_Fix, activityPlugin.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (processedCount != 1)
            {
                MessageBox.Show(Strings.OK_Message_FixWithCount + processedCount, activityPlugin.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            MessageBox.Show(Strings.OK_Message_FixWithSingle, activityPlugin.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void OnUpdateScheduledForClick(object sender, EventArgs e)
        {
            if (activities == null || activities.Count == 0)
            {
                MessageBox.Show(Strings.OK_Message_NoActivityFound, activityPlugin.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Granting runs only in the ByUser display mode, where the table's codes are read as
            // user names.
            if (displayMode != DisplayMode.ByUser)
            {
                MessageBox.Show(Strings.OK_Message_NoColorMappingsFound, activityPlugin.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            activityIndexes = BuildNameIndex();
            processedCount = 0;
            foreach (Activity item in activities)
            {
                if (item.IsCleared)
                {
                    continue;
                }
                GrantDelegate(item);
            }

            activityPlugin.SaveActivities();

            if (processedCount == 0)
            {
                MessageBox.Show(Strings.OK_Message_Grant, activityPlugin.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (processedCount == 1)
            {
                MessageBox.Show(Strings.OK_Message_GrantWithSingle, activityPlugin.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            MessageBox.Show(Strings.OK_Message_GrantWithCount + processedCount, activityPlugin.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void GrantDelegate(Activity activity)
        {
            try
            {
                DataRow match = null;
                foreach (DataRow row in dataTable.Rows)
                {
                    // The first row whose value equals the activity's full ARGB, alpha included,
                    // is the match.
                    if (Parser.GetIntValue(row["CONFIG_VALUE"]) != activity.Color.ToArgb())
                    {
                        continue;
                    }
                    match = row;
                    break;
                }

                if (match == null)
                {
                    return;
                }

                string userName = match["CONFIG_CODE"].ToString();
                User user;
                // A row whose name has no entry in usersByName leaves the activity untouched.
                if (!usersByName.TryGetValue(userName, out user))
                {
                    return;
                }

                // Any exception in this method is swallowed, so a failed grant leaves the activity
                // unchanged and uncounted without stopping the loop.
                CalendarDelegateGrantor grantor = framework.CalendarDelegates.GetGrantor(user.ID);
                activity.Grantor = grantor;
                activity.Update();
                processedCount++;
            }
            catch
            {
            }
        }

        private static string GetColorName(int color)
        {
            // Several known colors can share one ARGB value, so the name returned is that of the
            // first match in enum order. If nothing matches, the fixed text "UNKNOWN_COLOR" is
            // returned.
            foreach (KnownColor value in Enum.GetValues(typeof(KnownColor)))
            {
                var target = Color.FromKnownColor(value);
                if (target.ToArgb() != color)
                {
                    continue;
                }

                if (target.IsNamedColor)
                {
                    return target.Name;
                }
            }
            return "UNKNOWN_COLOR";
        }
    }
}
