// Stand-in for the CRM SDK's product manager: the product list and the manager of opportunities' product lines.
using System;
using System.Linq;
using Act.Framework.CustomEntities;

namespace Act.Framework.Opportunities
{
    public class ProductManager : CustomEntityManager<Product>
    {
        internal ProductManager(ActFramework framework) : base(framework, DataStore.Product) { }

        public CustomEntityManager<OpportunityProduct> OpportunityProductManager => new CustomEntityManager<OpportunityProduct>(Framework, DataStore.OpportunityProduct);

        /// <summary>The product of that name (case ignored), or null.</summary>
        public Product GetProductByName(string name) => Fetch<Product>(null, null).FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));

        public Product GetProductByItemNumber(string itemNumber) => Fetch<Product>(null, null).FirstOrDefault(p => p.ItemNumber == itemNumber);
    }
}
