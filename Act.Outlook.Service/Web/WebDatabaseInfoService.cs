using System;

namespace Act.Outlook.Service.Web
{
    /// <summary>The web add-in's database information service, registered with the add-in's services.</summary>
    public class WebDatabaseInfoService
    {
        private readonly IServiceProvider serviceProvider;

        public WebDatabaseInfoService(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }
    }
}
