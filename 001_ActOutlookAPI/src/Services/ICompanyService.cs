namespace Act.Outlook.API.Services
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Act.WebAPI.Contracts;

    /// <summary>
    /// Compnay service interface
    /// </summary>
    public interface ICompanyService
    {
        /// <summary>
        /// Gets or sets list of companies
        /// </summary>
        List<Company> Companies { get; set; }

        /// <summary>
        /// Loads list of companies
        /// </summary>
        /// <returns>task</returns>
        Task<bool> LoadCompanies();
    }
}
