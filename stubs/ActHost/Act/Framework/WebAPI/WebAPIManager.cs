// Stand-in for the CRM SDK's web API settings of the database: the address of its web API (the database preference Act.API.Url).
namespace Act.Framework.WebAPI
{
    public class WebAPIManager
    {
        private readonly ActFramework framework;

        internal WebAPIManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public string WebAPIURL => framework.Store.GetPreference(null, "Act.API.Url");
    }
}
