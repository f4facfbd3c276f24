namespace Act.Outlook.API.Services
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Act.WebAPI.Contracts;

    /// <summary>
    /// Group service interface
    /// </summary>
    public interface IGroupService
    {
        /// <summary>
        /// Cache of groups
        /// </summary>
        List<Group> Groups { get; set; }

        /// <summary>
        /// Loads the groups asynchronously
        /// </summary>
        /// <param name="token">cancellation token</param>
        /// <returns>Task<bool> true if successful</returns>
        Task<bool> LoadGroups(CancellationToken token);

        /// <summary>
        /// Gets a list of contacts for a group
        /// </summary>
        /// <param name="groupId">group id</param>
        /// <param name="page">page to return</param>
        /// <param name="pageSize">page size to return</param>
        /// <returns>list of contacts</returns>
        Task<List<Contact>> ContactsGetAsync(string groupId, int page, int pageSize);
    }
}
