/*
 * Fixed password and reporting address that Program uses when it registers a 3scale account.
 */
namespace RegenerateBearerKey
{
    class Constants
    {
        internal const string ThreeScaleDefaultPassword = "1234";
        internal const string ThreeScaleReportingURL = "https://su1.3scale.net/transactions/authrep.xml?";
    }
}
