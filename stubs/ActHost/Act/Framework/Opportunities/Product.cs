// Stand-in for the CRM SDK's product of the product list (a record of TBL_PRODUCT: NAME, ITEMNUMBER, PRICE, COST).
using Act.Framework.CustomEntities;

namespace Act.Framework.Opportunities
{
    public class Product : CustomEntity
    {
        public string Name { get { return GetString("NAME"); } set { Set("NAME", value); } }
        public string ItemNumber { get { return GetString("ITEMNUMBER"); } set { Set("ITEMNUMBER", value); } }
    }
}
