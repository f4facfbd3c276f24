// Stand-in for the CRM database server: one in-memory database, filled from the XML data file that a .pad names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Act.Framework.Activities;
using Act.Framework.Database;
using Act.Framework.Histories;
using Act.Framework.Roles;
using Act.Framework.Users;

namespace Act.Framework
{
    /// <summary>
    /// The databases a process knows are the .pad files it has opened and the *.pad files in the folder that the
    /// environment variable ACTHOST_PADS names (else the current folder). Each data file is loaded once per process,
    /// so every framework logged on to one database shares its records. Nothing is written back to the file.
    /// </summary>
    internal sealed class DataStore
    {
        internal const string Contact = "TBL_CONTACT", Company = "TBL_COMPANY", Group = "TBL_GROUP",
            Opportunity = "TBL_OPPORTUNITY", Activity = "TBL_ACTIVITY", History = "TBL_HISTORY", Note = "TBL_NOTE",
            OpportunityProduct = "TBL_OPPORTUNITYPRODUCT", Product = "TBL_PRODUCT";

        private static readonly object Sync = new object();
        private static readonly Dictionary<string, PADFile> Pads = new Dictionary<string, PADFile>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, DataStore> Loaded = new Dictionary<string, DataStore>(StringComparer.OrdinalIgnoreCase);

        internal string Name { get; }
        internal string Host { get; }
        internal PADFile Pad { get; }
        internal Dictionary<string, StoreTable> Tables { get; } = new Dictionary<string, StoreTable>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Links between records, both ways: record id to the ids of the records linked to it.</summary>
        internal Dictionary<Guid, HashSet<Guid>> Links { get; } = new Dictionary<Guid, HashSet<Guid>>();
        internal List<User> Users { get; } = new List<User>();
        internal List<HistoryType> HistoryTypes { get; } = new List<HistoryType>();
        internal List<ActivityType> ActivityTypes { get; } = new List<ActivityType>();
        internal List<ActivityPriority> ActivityPriorities { get; } = new List<ActivityPriority>();
        internal List<Opportunities.Process> Processes { get; } = new List<Opportunities.Process>();
        internal List<PickLists.PickList> PickLists { get; } = new List<PickLists.PickList>();
        internal List<Teams.Team> Teams { get; } = new List<Teams.Team>();
        /// <summary>Associations (relationships) between two records: their ids and the role.</summary>
        internal List<Tuple<Guid, Guid, string>> Associations { get; } = new List<Tuple<Guid, Guid, string>>();
        /// <summary>The activity series templates, as the data file gives them.</summary>
        internal List<XElement> ActivitySeries { get; } = new List<XElement>();
        /// <summary>Preferences by "user\nname"; the user part is empty for the database's own preferences.</summary>
        internal Dictionary<string, string> Preferences { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>The workgroup folder that holds the supplemental files, under the temp folder.</summary>
        internal string WorkgroupFolder => Path.Combine(Path.GetTempPath(), "ActHost", Name + "-workgroup");

        private DataStore(PADFile pad)
        {
            Pad = pad;
            Name = pad.DatabaseName;
            Host = pad.Host;
            AddStandardTables();
            foreach (SystemHistoryType t in Enum.GetValues(typeof(SystemHistoryType)))
                HistoryTypes.Add(new HistoryType(t));
        }

        internal static void Register(PADFile pad)
        {
            lock (Sync) Pads[Key(pad.Host, pad.DatabaseName)] = pad;
        }

        /// <summary>The database a .pad names, loaded from its data file on first use.</summary>
        internal static DataStore Open(PADFile pad)
        {
            lock (Sync)
            {
                DataStore store;
                if (!Loaded.TryGetValue(pad.DataFile, out store))
                {
                    if (!File.Exists(pad.DataFile))
                        throw new MissingDatabaseException("The data file " + pad.DataFile + " of database " + pad.DatabaseName + " does not exist.");
                    store = new DataStore(pad);
                    store.Load(XDocument.Load(pad.DataFile).Root);
                    Loaded[pad.DataFile] = store;
                }
                return store;
            }
        }

        /// <summary>The database of that host and name, from the .pad files known to this process.</summary>
        internal static DataStore Find(string host, string name)
        {
            PADFile pad;
            lock (Sync)
            {
                if (!Pads.ContainsKey(Key(host, name)))
                {
                    string folder = Environment.GetEnvironmentVariable("ACTHOST_PADS");
                    if (string.IsNullOrEmpty(folder)) folder = Directory.GetCurrentDirectory();
                    if (Directory.Exists(folder))
                        foreach (string file in Directory.GetFiles(folder, "*.pad"))
                            new PADFile().OpenPAD(file);
                }
                Pads.TryGetValue(Key(host, name), out pad);
            }
            if (pad == null)
                throw new MissingDatabaseException("No database " + name + " on host " + host + ".");
            return Open(pad);
        }

        private static string Key(string host, string name)
        {
            // A host is often given with its SQL instance ("server\ACT7"); the stand-in matches on the machine part.
            string machine = (host ?? "").Split('\\')[0];
            if (machine == "." || machine == "(local)" || machine == "") machine = "localhost";
            return machine + "\n" + name;
        }

        internal StoreTable Table(string name)
        {
            StoreTable table;
            if (!Tables.TryGetValue(name, out table) && !Tables.TryGetValue("TBL_" + name, out table))
                throw new ArgumentException("No table " + name + " in database " + Name + ".");
            return table;
        }

        /// <summary>The table that holds the record with this id, or null.</summary>
        internal StoreTable TableOf(Guid id)
        {
            return Tables.Values.FirstOrDefault(t => t.Rows.ContainsKey(id));
        }

        internal void Link(Guid a, Guid b)
        {
            if (a == Guid.Empty || b == Guid.Empty) return;
            LinksOf(a).Add(b);
            LinksOf(b).Add(a);
        }

        internal void Unlink(Guid a, Guid b)
        {
            LinksOf(a).Remove(b);
            LinksOf(b).Remove(a);
        }

        internal HashSet<Guid> LinksOf(Guid id)
        {
            HashSet<Guid> set;
            if (!Links.TryGetValue(id, out set)) Links[id] = set = new HashSet<Guid>();
            return set;
        }

        /// <summary>The ids of the records of a table that are linked to the record with this id.</summary>
        internal List<Guid> Linked(Guid id, string table)
        {
            StoreTable t = Table(table);
            return LinksOf(id).Where(t.Rows.ContainsKey).ToList();
        }

        internal string GetPreference(string user, string name)
        {
            string value;
            return Preferences.TryGetValue((user ?? "") + "\n" + name, out value) ? value : null;
        }

        internal void SetPreference(string user, string name, string value)
        {
            Preferences[(user ?? "") + "\n" + name] = value;
        }

        /// <summary>A record id from the data file: a Guid as written, any other text a Guid made from it.</summary>
        internal static Guid IdOf(string text)
        {
            Guid id;
            if (Guid.TryParse(text, out id)) return id;
            using (MD5 md5 = MD5.Create())
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(text)));
        }

        private void AddStandardTables()
        {
            StoreTable t = AddTable(Contact, "Contact");
            t.AddColumn("FULLNAME", "Contact", FieldDataType.Character);
            t.AddColumn("FIRSTNAME", "First Name", FieldDataType.Character);
            t.AddColumn("LASTNAME", "Last Name", FieldDataType.Character);
            t.AddColumn("COMPANYNAME", "Company", FieldDataType.Character);
            t.AddColumn("BUSINESS_EMAIL", "E-mail", FieldDataType.Email);
            t.AddColumn("BUSINESS_PHONE", "Phone", FieldDataType.Phone);
            AddDates(t);
            t = AddTable(Company, "Company");
            t.AddColumn("NAME", "Company", FieldDataType.Character);
            AddDates(t);
            t = AddTable(Group, "Group");
            t.AddColumn("NAME", "Group", FieldDataType.Character);
            t.AddColumn("DESCRIPTION", "Description", FieldDataType.Character);
            AddDates(t);
            t = AddTable(Opportunity, "Opportunity");
            t.AddColumn("NAME", "Opportunity Name", FieldDataType.Character);
            t.AddColumn("STATUS", "Status", FieldDataType.Character);
            t.AddColumn("PROBABILITY", "Probability", FieldDataType.Number);
            t.AddColumn("PRODUCTTOTAL", "Product Total", FieldDataType.Currency);
            t.AddColumn("PROCESSNAME", "Process", FieldDataType.Character);
            t.AddColumn("STAGENAME", "Stage", FieldDataType.Character);
            t.AddColumn("MANAGER", "Record Manager", FieldDataType.Character);
            AddDates(t);
            t = AddTable(Activity, "Activity");
            t.AddColumn("REGARDING", "Regarding", FieldDataType.Character);
            t.AddColumn("STARTTIME", "Start Time", FieldDataType.DateTime);
            t.AddColumn("ENDTIME", "End Time", FieldDataType.DateTime);
            t.AddColumn("ACTIVITYTYPEID", "Activity Type", FieldDataType.Number);
            t.AddColumn("DETAILS", "Details", FieldDataType.Memo);
            t.AddColumn("ISCLEARED", "Cleared", FieldDataType.YesNo);
            t.AddColumn("ORGANIZEUSERID", "Scheduled By", FieldDataType.Character);
            AddDates(t);
            t = AddTable(History, "History");
            t.AddColumn("REGARDING", "Regarding", FieldDataType.Character);
            t.AddColumn("STARTTIME", "Date", FieldDataType.DateTime);
            t.AddColumn("ENDTIME", "End Time", FieldDataType.DateTime);
            t.AddColumn("HISTORYTYPEID", "Type", FieldDataType.Number);
            t.AddColumn("DETAILS", "Details", FieldDataType.Memo);
            t.AddColumn("ISPRIVATE", "Private", FieldDataType.YesNo);
            AddDates(t);
            t = AddTable(Note, "Note");
            t.AddColumn("NOTETEXT", "Regarding", FieldDataType.Memo);
            t.AddColumn("NOTEDATE", "Date", FieldDataType.DateTime);
            t.AddColumn("NOTETYPEID", "Type", FieldDataType.Number);
            t.AddColumn("ISPRIVATE", "Private", FieldDataType.YesNo);
            AddDates(t);
            t = AddTable(Product, "Product");
            t.AddColumn("NAME", "Name", FieldDataType.Character);
            t.AddColumn("ITEMNUMBER", "Item Number", FieldDataType.Character);
            t.AddColumn("PRICE", "Price", FieldDataType.Currency);
            t.AddColumn("COST", "Cost", FieldDataType.Currency);
            AddDates(t);
            t = AddTable(OpportunityProduct, "Product");
            t.AddColumn("NAME", "Name", FieldDataType.Character);
            t.AddColumn("QUANTITY", "Quantity", FieldDataType.Decimal);
            t.AddColumn("PRICE", "Price", FieldDataType.Currency);
            t.AddColumn("DISCOUNT", "Discount", FieldDataType.Decimal);
            t.AddColumn("COST", "Cost", FieldDataType.Currency);
            AddDates(t);
        }

        private StoreTable AddTable(string name, string displayName)
        {
            StoreTable table = new StoreTable(name, displayName);
            Tables[table.Name] = table;
            return table;
        }

        private static void AddDates(StoreTable t)
        {
            t.AddColumn("CREATEDATE", "Create Date", FieldDataType.DateTime, true);
            t.AddColumn("EDITDATE", "Edit Date", FieldDataType.DateTime, true);
        }

        /// <summary>Reads the data file (see the README's format note): upper-case attributes are column values, lower-case ones ids and links.</summary>
        private void Load(XElement root)
        {
            foreach (XElement e in root.Elements())
            {
                string kind = e.Name.LocalName;
                switch (kind)
                {
                    case "Table":
                        StoreTable table;
                        string name = ((string)e.Attribute("name")).ToUpperInvariant();
                        if (!name.StartsWith("TBL_")) name = "TBL_" + name;
                        if (!Tables.TryGetValue(name, out table))
                        {
                            table = AddTable(name, (string)e.Attribute("display"));
                            table.Custom = true;
                            table.ParentTable = (string)e.Attribute("parent");
                            AddDates(table);
                        }
                        foreach (XElement f in e.Elements("Field"))
                            table.AddColumn((string)f.Attribute("column"), (string)f.Attribute("name"),
                                f.Attribute("type") == null ? FieldDataType.Character : (FieldDataType)Enum.Parse(typeof(FieldDataType), (string)f.Attribute("type"), true),
                                (bool?)f.Attribute("readonly") ?? false);
                        break;
                    case "User":
                        // A user's id is that of its own contact record ("My Record") when it has one.
                        Guid contact = e.Attribute("contact") == null ? Guid.Empty : IdOf((string)e.Attribute("contact"));
                        Users.Add(new User((string)e.Attribute("name"), (string)e.Attribute("password") ?? "",
                            Role.Get((string)e.Attribute("role") ?? "Standard"), contact)
                            { ID = contact != Guid.Empty ? contact : IdOf((string)e.Attribute("id") ?? (string)e.Attribute("name")) });
                        break;
                    case "Role":
                        // <Role name="Manager" features="Database_Maintenance …"/>: features the role holds.
                        Role.Get((string)e.Attribute("name")).Features.UnionWith(((string)e.Attribute("features") ?? "").Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries));
                        break;
                    case "HistoryType":
                        HistoryTypes.Add(new HistoryType((int)e.Attribute("id"), (string)e.Attribute("name")));
                        break;
                    case "ActivityType":
                        ActivityTypes.Add(new ActivityType((int)e.Attribute("id"), (string)e.Attribute("name")));
                        break;
                    case "ActivityPriority":
                        ActivityPriorities.Add(new ActivityPriority((int)e.Attribute("id"), (string)e.Attribute("name"), (int?)e.Attribute("sort") ?? (int)e.Attribute("id")));
                        break;
                    case "Process":
                        // An opportunity process and its stages, in order: <Process name="Sales" stages="Lead;Won"/>.
                        Processes.Add(new Opportunities.Process((string)e.Attribute("name"), ((string)e.Attribute("stages") ?? "").Split(';')));
                        break;
                    case "PickList":
                        // <PickList id="…" name="Industry" items="Retail;Services"/>
                        PickLists.Add(new PickLists.PickList(IdOf((string)e.Attribute("id") ?? (string)e.Attribute("name")), (string)e.Attribute("name"), ((string)e.Attribute("items") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)));
                        break;
                    case "Team":
                        // <Team name="Sales" users="Chris Pat"/>
                        Teams.Add(new Teams.Team((string)e.Attribute("name"), ((string)e.Attribute("users") ?? "").Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries)));
                        break;
                    case "Association":
                        // <Association one="c1" two="c2" role="Spouse"/>
                        Associations.Add(Tuple.Create(IdOf((string)e.Attribute("one")), IdOf((string)e.Attribute("two")), (string)e.Attribute("role")));
                        break;
                    case "ActivitySeries":
                        ActivitySeries.Add(e);
                        break;
                    case "Preference":
                        SetPreference((string)e.Attribute("user"), (string)e.Attribute("name"), (string)e.Attribute("value"));
                        break;
                    default:
                        LoadRecord(kind == "Record" ? (string)e.Attribute("table") : kind, e);
                        break;
                }
            }
        }

        private void LoadRecord(string tableName, XElement e)
        {
            StoreTable table = Table(tableName.ToUpperInvariant());
            Guid id = e.Attribute("id") == null ? Guid.NewGuid() : IdOf((string)e.Attribute("id"));
            var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (XAttribute a in e.Attributes())
            {
                string name = a.Name.LocalName;
                if (name == name.ToUpperInvariant())
                {
                    StoreColumn column = table.FindColumn(name) ?? table.AddColumn(name, null, FieldDataType.Character);
                    values[column.Name] = Parse(a.Value, column.Type);
                }
                else if (name == "type")
                {
                    int typeId;
                    if (!int.TryParse(a.Value, out typeId))
                        typeId = table.Name == Activity
                            ? ActivityTypes.First(t => t.Name == a.Value).ActivityTypeId
                            : HistoryTypes.First(t => t.Name == a.Value).HistoryTypeId;
                    values[table.Name == Activity ? "ACTIVITYTYPEID" : "HISTORYTYPEID"] = typeId;
                }
                else if (name != "id" && name != "table")
                {
                    // company, contacts, groups, opportunities, companies …: the ids of linked records.
                    foreach (string other in a.Value.Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                        Link(id, IdOf(other));
                }
            }
            if (!values.ContainsKey("CREATEDATE")) values["CREATEDATE"] = DateTime.Now;
            if (!values.ContainsKey("EDITDATE")) values["EDITDATE"] = values["CREATEDATE"];
            table.Save(id, values);
        }

        internal static object Parse(string text, FieldDataType type)
        {
            switch (type)
            {
                case FieldDataType.Date:
                case FieldDataType.DateTime:
                case FieldDataType.Time:
                case FieldDataType.AnnualEvent:
                    return DateTime.Parse(text, CultureInfo.InvariantCulture);
                case FieldDataType.Number:
                case FieldDataType.Decimal:
                case FieldDataType.Currency:
                    return decimal.Parse(text, CultureInfo.InvariantCulture);
                case FieldDataType.YesNo:
                    return bool.Parse(text);
                default:
                    return text;
            }
        }
    }
}
