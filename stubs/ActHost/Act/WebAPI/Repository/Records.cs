// Stand-in for the CRM web API server's mapping between the in-memory database's records (stubs/ActHost) and the web
// API contracts: contacts, histories, activities, and the OData-style filters on contact fields.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;
using Act.WebAPI.Contracts;
using Act.WebAPI.Exceptions;
using FwContact = Act.Framework.Contacts.Contact;

namespace Act.WebAPI.Repository
{
    internal static class Records
    {
        /// <summary>Contact contract properties and the columns that hold them.</summary>
        private static readonly Dictionary<string, string> ContactColumns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "fullName", "FULLNAME" }, { "firstName", "FIRSTNAME" }, { "lastName", "LASTNAME" }, { "company", "COMPANYNAME" },
            { "emailAddress", "BUSINESS_EMAIL" }, { "businessPhone", "BUSINESS_PHONE" },
        };

        private static readonly Regex Clause = new Regex(@"^\s*tolower\((\w+)\)\s+eq\s+'((?:[^']|'')*)'\s*$");

        internal static string Text(Entity e, string column) => e.Get(column)?.ToString();

        internal static Contracts.Contact ToContract(ActFramework framework, FwContact c) => new Contracts.Contact
        {
            Id = c.ID.ToString(),
            FullName = Text(c, "FULLNAME"),
            FirstName = Text(c, "FIRSTNAME"),
            LastName = Text(c, "LASTNAME"),
            Company = Text(c, "COMPANYNAME"),
            EmailAddress = Text(c, "BUSINESS_EMAIL"),
            BusinessPhone = Text(c, "BUSINESS_PHONE"),
            IsUser = framework.Store.Users.Any(u => u.ContactID == c.ID),
        };

        /// <summary>A new contact with the contract's values; the full name is made from first and last name when it is missing.</summary>
        internal static FwContact NewContact(ActFramework framework, Contracts.Contact contact)
        {
            FwContact c = framework.Contacts.CreateContact();
            Patch(c, contact);
            if (string.IsNullOrEmpty(Text(c, "FULLNAME")))
            {
                c.Set("FULLNAME", $"{contact.FirstName} {contact.LastName}".Trim());
                c.Update();
            }
            return c;
        }

        /// <summary>Writes the contract's values that are set (not null) to the contact and saves it.</summary>
        internal static void Patch(FwContact c, Contracts.Contact contact)
        {
            var values = new Dictionary<string, string>
            {
                { "FULLNAME", contact.FullName }, { "FIRSTNAME", contact.FirstName }, { "LASTNAME", contact.LastName },
                { "COMPANYNAME", contact.Company }, { "BUSINESS_EMAIL", contact.EmailAddress }, { "BUSINESS_PHONE", contact.BusinessPhone },
            };
            foreach (var v in values.Where(v => v.Value != null)) c.Set(v.Key, v.Value);
            c.Update();
        }

        /// <summary>The contact table's e-mail fields, named as filters name them.</summary>
        internal static List<Field> EmailFields(ActFramework framework) =>
            Fields(framework).Where(f => Column(framework, f.name).IndexOf("EMAIL", StringComparison.OrdinalIgnoreCase) >= 0).ToList();

        internal static List<Field> Fields(ActFramework framework) =>
            framework.Store.Table(DataStore.Contact).Columns.Select(col => new Field
            {
                name = ContactColumns.FirstOrDefault(p => p.Value == col.Name).Key ?? col.Name.ToLowerInvariant(),
                displayName = col.DisplayName,
            }).ToList();

        /// <summary>
        /// Whether a contact passes a filter of clauses "tolower(field) eq 'value'" joined by "or" (a field is a contract
        /// property or a column); an empty filter passes all, another form is a bad request (400).
        /// </summary>
        internal static bool Passes(ActFramework framework, FwContact c, string filter)
        {
            if (string.IsNullOrWhiteSpace(filter)) return true;
            foreach (string clause in Regex.Split(filter, @"\s+or\s+"))
            {
                Match m = Clause.Match(clause);
                if (!m.Success) throw new WebApiException(400, "Bad request: filter '" + filter + "' is not understood.");
                if (string.Equals(Text(c, Column(framework, m.Groups[1].Value)), m.Groups[2].Value.Replace("''", "'"), StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        private static string Column(ActFramework framework, string field)
        {
            string column;
            if (ContactColumns.TryGetValue(field, out column)) return column;
            return framework.Store.Table(DataStore.Contact).FindColumn(field)?.Name ?? field;
        }

        /// <summary>The records of a manager's table that are linked to the record with that id.</summary>
        internal static List<T> Linked<T>(MutableEntityManager manager, string id) where T : MutableEntity =>
            manager.Fetch<T>(manager.Store.Linked(WebApiServer.Id(id), manager.TableName), null);

        internal static Contracts.History ToContract(Framework.Histories.History h) => new Contracts.History
        {
            Id = h.ID.ToString(),
            Regarding = Text(h, "REGARDING"),
            Details = Text(h, "DETAILS"),
            StartTime = Offset(h.StartTime),
            EndTime = Offset(h.EndTime),
            HistoryTypeID = h.HistoryTypeID,
            IsPrivate = h.IsPrivate,
            Contacts = h.GetContacts().Items.Select(c => new EmbeddedContact { Id = c.ID.ToString(), DisplayName = c.ToString() }).ToList(),
        };

        internal static ActivityOccurrence ToContract(Activity a) => new ActivityOccurrence
        {
            Id = a.ID.ToString(),
            Subject = Text(a, "REGARDING"),
            Details = Text(a, "DETAILS"),
            Location = Text(a, "LOCATION"),
            StartTime = Offset(a.StartTime),
            EndTime = a.Get("ENDTIME") == null ? (DateTimeOffset?)null : Offset(a.EndTime),
            IsTimeless = Convert.ToBoolean(a.Get("ISTIMELESS") ?? false),
            ActivityTypeId = a.ActivityTypeId,
            ActivityTypeName = a.ActivityType?.Name,
            ActivityPriorityName = Text(a, "PRIORITY"),
            IsCleared = a.IsCleared,
            ExternalId = Text(a, "EXTERNALID"),
            Contacts = a.GetContacts().Items.Select(c => new EmbeddedActivityContact { Id = c.ID.ToString(), DisplayName = c.ToString() }).ToList(),
        };

        /// <summary>Writes the occurrence's values to the activity, links it to the occurrence's contacts instead of its own, and saves it.</summary>
        internal static void Save(Activity a, ActivityOccurrence o)
        {
            a.Set("REGARDING", o.Subject);
            a.Set("DETAILS", o.Details);
            a.Set("LOCATION", o.Location);
            a.Set("STARTTIME", Local(o.StartTime));
            a.Set("ENDTIME", o.EndTime.HasValue ? Local(o.EndTime.Value) : (object)null);
            a.Set("ISTIMELESS", o.IsTimeless);
            a.Set("ACTIVITYTYPEID", o.ActivityTypeId);
            a.Set("PRIORITY", o.ActivityPriorityName);
            a.Set("ISCLEARED", o.IsCleared);
            a.Set("EXTERNALID", o.ExternalId);
            Relink(a, DataStore.Contact, (o.Contacts ?? new List<EmbeddedActivityContact>()).Select(c => c.Id));
            a.Update();
        }

        /// <summary>Links the record to the records with these ids of one table instead of its current ones.</summary>
        internal static void Relink(MutableEntity record, string table, IEnumerable<string> ids)
        {
            DataStore store = record.Manager.Store;
            foreach (Guid other in store.Linked(record.ID, table)) store.Unlink(record.ID, other);
            foreach (string id in ids) store.Link(record.ID, WebApiServer.Id(id));
        }

        internal static DateTime Local(DateTimeOffset time) => time == default(DateTimeOffset) ? DateTime.MinValue : time.LocalDateTime;

        internal static DateTimeOffset Offset(DateTime time) => time == DateTime.MinValue ? default(DateTimeOffset) : new DateTimeOffset(time);
    }
}
