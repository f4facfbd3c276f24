// Stand-in for the CRM SDK's company record.
using Act.Framework.MutableEntities;

namespace Act.Framework.Companies
{
    public class Company : MutableEntity
    {
        public string Name { get { return GetString("NAME"); } set { Set("NAME", value); } }
    }
}
