/*
 * Loads the full company list from the web API into a public list held by the service.
 */
using Act.WebAPI;
using Act.WebAPI.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Act.Outlook.API.Services.Companies
{
    public class CompanyService : ICompanyService
    {
        private readonly ILogSupport _logSupport;
        private readonly Act.WebAPI.Repository.IApiClient _client;
        private const string TypeName = "CompanyService";

        public List<Company> Companies { get; set; } = new List<Company>();

        public CompanyService(Act.WebAPI.Repository.IApiClient client, ILogSupport logSupport)
        {
            _logSupport = logSupport;
            _client = client;
        }
        public async Task<bool> LoadCompanies()
        {
            bool success = false;
            _logSupport.BeginMethod(TypeName, "LoadCompanies");
            try
            {
                // On success the list is replaced as a whole. If the request throws, the error is
                // logged, the previous list stays as it was and false is returned.
                var results = _client.CompaniesGetAsync(default);
                Companies = (await results).Result.ToList();
                success = true;
            }
            catch (Exception e)
            {
                _logSupport.LogError(e, "LoadCompanies");
            }

            _logSupport.EndMethod(TypeName, "LoadCompanies");
            return success;
        }
    }
}
