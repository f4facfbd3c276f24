// Stand-in for the CRM SDK's opportunity record.
using Act.Framework.MutableEntities;

namespace Act.Framework.Opportunities
{
    public class Opportunity : MutableEntity
    {
        public string Name { get { return GetString("NAME"); } set { Set("NAME", value); } }
    }
}
