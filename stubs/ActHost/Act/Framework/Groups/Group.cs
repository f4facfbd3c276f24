// Stand-in for the CRM SDK's group record: a named set of contacts.
using Act.Framework.MutableEntities;

namespace Act.Framework.Groups
{
    public class Group : MutableEntity
    {
        public string Name { get { return GetString("NAME"); } set { Set("NAME", value); } }
    }
}
