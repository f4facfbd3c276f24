// Stand-in for the CRM SDK's phone manager: reads phone numbers from text and finds phone fields.
using System.Linq;
using Act.Framework.Database;
using Act.Framework.MutableEntities;

namespace Act.Framework.Phones
{
    public class PhoneManager
    {
        private readonly ActFramework framework;

        internal PhoneManager(ActFramework framework)
        {
            this.framework = framework;
        }

        /// <summary>The phone number a text gives for a record (the stand-in reads the text the same way for every record).</summary>
        public PhoneNumber GetPhoneNumberFromString(string text, MutableEntity record) => PhoneNumber.Parse(text);

        /// <summary>The countries the program knows, with their dialling codes and number masks.</summary>
        private static readonly string[][] Countries =
        {
            new[] { "Australia", "61", "(##) ####-####" }, new[] { "New Zealand", "64", "(##) ###-####" },
            new[] { "United Kingdom", "44", "#### ### ####" }, new[] { "United States", "1", "(###) ###-####" },
            new[] { "Canada", "1", "(###) ###-####" }, new[] { "France", "33", "## ## ## ## ##" },
            new[] { "Denmark", "45", "## ## ## ##" }, new[] { "Germany", "49", "#### #######" }, new[] { "Ireland", "353", "## ### ####" }
        };

        /// <summary>The country's dialling code, or 0 for a country the program does not know.</summary>
        public int GetCountryCodeFromCountry(string country) =>
            int.Parse(Countries.FirstOrDefault(c => string.Equals(c[0], country, System.StringComparison.OrdinalIgnoreCase))?[1] ?? "0");

        /// <summary>The first country with that dialling code, or "".</summary>
        public string GetCountryFromCountryCode(int code) => Countries.FirstOrDefault(c => c[1] == code.ToString())?[0] ?? "";

        public Mask GetDefaultMask(string country, bool option) =>
            new Mask(Countries.FirstOrDefault(c => string.Equals(c[0], country, System.StringComparison.OrdinalIgnoreCase))?[2] ?? "");

        /// <summary>The record's country (its COUNTRY field), or "".</summary>
        public string CountryNameFromEntity(MutableEntity record) => (record.Get("COUNTRY") ?? "").ToString();

        /// <summary>The phone field of that name (TABLE.COLUMN or a contact column), or null if it is not a phone field.</summary>
        public PhoneNumberFieldDescriptor GetPhoneNumberFieldDescriptor(string name)
        {
            int dot = name.IndexOf('.');
            StoreTable table = framework.Store.Tables.Values.FirstOrDefault(t => dot > 0 && t.Name == name.Substring(0, dot).ToUpperInvariant())
                ?? framework.Store.Table(DataStore.Contact);
            StoreColumn column = table.FindColumn(name);
            return column == null || column.Type != FieldDataType.Phone ? null : new PhoneNumberFieldDescriptor(column);
        }
    }
}
