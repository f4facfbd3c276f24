// Stand-in for the CRM SDK's name parser: splits "First [Middle] Last" or "Last, First"; a single word is a last name.
using System;
using System.Collections.Generic;

namespace Act.Framework.Contacts
{
    public class ContactNameParser
    {
        public enum NamePartType
        {
            FirstName,
            MiddleName,
            LastName
        }

        private readonly Dictionary<NamePartType, string> parts = new Dictionary<NamePartType, string>();

        public void Parse(string name)
        {
            parts.Clear();
            name = (name ?? "").Trim();
            if (name.Length == 0) return;
            int comma = name.IndexOf(',');
            if (comma >= 0)
            {
                parts[NamePartType.LastName] = name.Substring(0, comma).Trim();
                string rest = name.Substring(comma + 1).Trim();
                if (rest.Length > 0) parts[NamePartType.FirstName] = rest;
                return;
            }
            string[] words = name.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            parts[NamePartType.LastName] = words[words.Length - 1];
            if (words.Length > 1) parts[NamePartType.FirstName] = words[0];
            if (words.Length > 2) parts[NamePartType.MiddleName] = string.Join(" ", words, 1, words.Length - 2);
        }

        /// <summary>The part of the last parsed name, or null when it has none.</summary>
        public string this[NamePartType part]
        {
            get
            {
                string value;
                return parts.TryGetValue(part, out value) ? value : null;
            }
        }
    }
}
