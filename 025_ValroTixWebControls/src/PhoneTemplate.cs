using Act.Framework;

namespace ValroTix.Web.Controls
{
    /// <summary>A phone field of a main record type, by name, as the schema import makes it.</summary>
    internal class PhoneTemplate
    {
        public PhoneTemplate(string name, RecordType recordType)
        {
            Name = name;
            RecordType = recordType;
        }

        public string Name { get; private set; }
        public RecordType RecordType { get; private set; }
    }
}
