// Stand-in for the CRM SDK's web link of a record: a named URL whose [FIELD] placeholders are filled from the record.
using System;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using Act.Framework.MutableEntities;

namespace Act.Framework
{
    public class MutableEntityURL
    {
        private static readonly Regex Placeholder = new Regex(@"\[([^\]]+)\]");

        internal MutableEntityURL(string name, string sourceUrl)
        {
            Name = name;
            SourceURL = sourceUrl;
        }

        public string Name { get; }
        public string SourceURL { get; }
        /// <summary>The record the link is resolved for.</summary>
        public MutableEntity MutableEntity { get; set; }

        /// <summary>Writes each placeholder that names a field by its display name with the field's column name.</summary>
        public static string ReplaceFieldAliasWithFieldNames(MutableEntityFieldDescriptor[] fields, string url)
        {
            return Placeholder.Replace(url, m =>
            {
                MutableEntityFieldDescriptor f = fields.FirstOrDefault(d => string.Equals(d.DisplayName, m.Groups[1].Value, StringComparison.OrdinalIgnoreCase));
                return f == null ? m.Value : "[" + f.ColumnName + "]";
            });
        }

        /// <summary>The field names of the placeholders, in order.</summary>
        public static ArrayList ExtractFieldsFromString(string url)
        {
            return new ArrayList(Placeholder.Matches(url).Cast<Match>().Select(m => m.Groups[1].Value).ToArray());
        }

        /// <summary>The text of a field of the record; "MY.FIELD" names the field without its prefix.</summary>
        public static string GetFieldValue(MutableEntity record, string field)
        {
            if (record == null) return null;
            if (field.StartsWith("MY.", StringComparison.OrdinalIgnoreCase)) field = field.Substring(3);
            MutableEntityFieldDescriptor f = record.Manager.GetMutableEntityFieldDescriptor(field);
            return f == null ? null : Convert.ToString(f.GetValue(record));
        }

        /// <summary>The URL with each placeholder replaced by the field's value ("MY." fields from the user's own record), spaces by spaceText.</summary>
        public static string GetResolvedURL(MutableEntity record, string url, string displayUrl, string spaceText)
        {
            MutableEntity mine = record.Manager.Framework.Contacts.GetMyRecord();
            return Placeholder.Replace(url, m =>
                (GetFieldValue(m.Groups[1].Value.StartsWith("MY.", StringComparison.OrdinalIgnoreCase) ? mine : record, m.Groups[1].Value) ?? "").Replace(" ", spaceText));
        }
    }
}
