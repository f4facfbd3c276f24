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
