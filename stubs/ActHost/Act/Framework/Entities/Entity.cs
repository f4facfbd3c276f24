// Stand-in for the CRM SDK's record: an id and its field values, kept in memory by column name.
using System;
using System.Collections.Generic;

namespace Act.Framework.Entities
{
    public abstract class Entity : Act.Shared.Collections.IData
    {
        internal Dictionary<string, object> Values { get; set; } = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public Guid ID { get; internal set; }

        internal object Get(string column)
        {
            object value;
            return Values.TryGetValue(column, out value) ? value : null;
        }

        internal void Set(string column, object value)
        {
            Values[column] = value;
        }

        internal string GetString(string column)
        {
            return Get(column)?.ToString() ?? "";
        }

        /// <summary>The record's name (FULLNAME, else NAME, else REGARDING), as lists show it.</summary>
        public override string ToString() => (Get("FULLNAME") ?? Get("NAME") ?? Get("REGARDING"))?.ToString() ?? base.ToString();

        internal DateTime GetDate(string column)
        {
            object value = Get(column);
            return value is DateTime ? (DateTime)value : DateTime.MinValue;
        }
    }
}
