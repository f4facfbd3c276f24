// Stand-in for the CRM SDK's link type of a link field: the kind of record (contact, company, group, opportunity) it
// links to, known by a fixed ID.
using System;

namespace Act.Framework.Database
{
    public class LinkType
    {
        public static readonly LinkType TypeContactLink = new LinkType(new Guid("00000000-0000-0000-0000-000000000001"));
        public static readonly LinkType TypeCompanyLink = new LinkType(new Guid("00000000-0000-0000-0000-000000000002"));
        public static readonly LinkType TypeGroupLink = new LinkType(new Guid("00000000-0000-0000-0000-000000000003"));
        public static readonly LinkType TypeOpportunityLink = new LinkType(new Guid("00000000-0000-0000-0000-000000000004"));

        private LinkType(Guid guid) { Guid = guid; }

        public Guid Guid { get; }

        /// <summary>The link type of links to a kind of record, by its table's name (Contacts, Companies …); null for others.</summary>
        public static LinkType ForTable(string tableName)
        {
            switch ((tableName ?? "").ToUpperInvariant())
            {
                case "CONTACT": case "CONTACTS": return TypeContactLink;
                case "COMPANY": case "COMPANIES": return TypeCompanyLink;
                case "GROUP": case "GROUPS": return TypeGroupLink;
                case "OPPORTUNITY": case "OPPORTUNITIES": return TypeOpportunityLink;
                default: return null;
            }
        }
    }
}
