// Stand-in for one custom document property (Microsoft.Office.Core.DocumentProperty): a named value kept with a document.
namespace Microsoft.Office.Core
{
    public class DocumentProperty
    {
        public DocumentProperty(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; set; }
    }
}
