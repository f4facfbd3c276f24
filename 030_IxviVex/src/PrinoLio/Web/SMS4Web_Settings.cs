/*
 * Groups the API key, secret, URL, host, database name and login for one service; the empty
 * constructor leaves every property null.
 */
namespace PrinoLio.Web
{
    public class SMS4Web_Settings
    {
        public string apiKey { get; set; }

        public string apiSecret { get; set; }

        public string apiUrl { get; set; }

        public string apiHost { get; set; }

        public string apiDbName { get; set; }

        public string apiUsername { get; set; }

        public string apiPassword { get; set; }

        public SMS4Web_Settings()
        {
        }
    }
}
