// Stand-in for the CRM SDK's product line of an opportunity (a record of TBL_OPPORTUNITYPRODUCT linked to the opportunity).
using System;
using Act.Framework.CustomEntities;

namespace Act.Framework.Opportunities
{
    public class OpportunityProduct : CustomEntity
    {
        public string Name { get { return GetString("NAME"); } set { Set("NAME", value); } }
        public string ItemNumber { get { return GetString("ITEMNUMBER"); } set { Set("ITEMNUMBER", value); } }
        public decimal Quantity { get { return Number("QUANTITY"); } set { Set("QUANTITY", value); } }
        public decimal Price { get { return Number("PRICE"); } set { Set("PRICE", value); } }
        /// <summary>The discount in percent of the price.</summary>
        public decimal Discount { get { return Number("DISCOUNT"); } set { Set("DISCOUNT", value); } }
        public decimal Cost { get { return Number("COST"); } set { Set("COST", value); } }
        public decimal DiscountPrice => Price * (100 - Discount) / 100;
        public decimal Total => DiscountPrice * Quantity;

        private decimal Number(string column) => Convert.ToDecimal(Get(column) ?? 0m);
    }
}
