// Stand-in for the CRM SDK's currency of a database: its symbol and name, from a culture.
using System.Globalization;

namespace Act.Framework.Multilanguage
{
    public class Currency
    {
        internal Currency(CultureInfo culture)
        {
            Symbol = culture.NumberFormat.CurrencySymbol;
            Name = culture.IsNeutralCulture || culture.Equals(CultureInfo.InvariantCulture) ? "" : new RegionInfo(culture.Name).ISOCurrencySymbol;
        }

        public string Symbol { get; }
        public string Name { get; }
    }
}
