namespace Act.Outlook.API.Services
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Act.WebAPI.Contracts;

    /// <summary>
    /// Users service interface
    /// </summary>
    public interface IUserService
    {
        /// <summary>
        /// Gets a list of all users with outlook enabled
        /// </summary>
        List<UserInfo> UserInfos { get; }

        /// <summary>
        /// Gets the current user with outlook enabled
        /// </summary>
        UserInfo CurrentUserInfo { get; }

        /// <summary>
        /// Loads all the outlook enabled users from the primary ACT database
        /// </summary>
        /// <param name="primary">My user name for primary database</param>
        /// <returns>Task</returns>
        Task<bool> LoadUserInfos(string primary);
    }
}
