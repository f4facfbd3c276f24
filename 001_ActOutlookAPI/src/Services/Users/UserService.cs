using Act.WebAPI;
using Act.WebAPI.Contracts;
using Act.WebAPI.Repository;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Act.Outlook.API.Services.Users
{
    /// <summary>
    /// This service downloads a user info list and sets the current user based on
    /// info in the registry.
    /// </summary>
    public class UserService : IUserService
    {
        #region Private member variables

        private ILogSupport _logSupport;
        private IApiClient _apiClient;

        #endregion

        #region Public properties

        /// <summary>
        /// List of user info(s)
        /// </summary>
        public List<UserInfo> UserInfos { get; private set; } = new List<UserInfo>();

        /// <summary>
        /// Current user info
        /// </summary>
        public UserInfo CurrentUserInfo { get; private set; } = new UserInfo();

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="apiClient"></param>
        /// <param name="log"></param>
        public UserService(IApiClient apiClient, ILogSupport log)
        {
            _apiClient = apiClient;
            _logSupport = log;
        }

        #region Public methods

        /// <summary>
        /// Typename
        /// </summary>
        private string TypeName => GetType().Name;

        /// <summary>
        /// Loads users
        /// </summary>
        /// <returns></returns>
        public async Task<bool> LoadUserInfos(string primary)
        {
            var success = false;
            _logSupport.BeginMethod(TypeName, nameof(LoadUserInfos));
            try
            {
                // Because of ConfigureAwait(false), the rest of the method, including the registry
                // read and setting CurrentUserInfo, may run on a thread-pool thread.
                var response = await _apiClient.UsersGetAsync(CancellationToken.None).ConfigureAwait(false);
                // UserInfos is replaced only on success. On failure the previous list, empty at
                // start, is kept.
                UserInfos = response.Result.ToList();
                success = true;
            }
            catch (System.Exception ex)
            {
                // Errors are logged and swallowed. The caller sees failure only through the false
                // return.
                _logSupport.LogError(ex, nameof(LoadUserInfos));
            }

            // get the registry for the user.
            var currentUserName =
                Utilities.HKCUSOFTWARE_KeyValue($@"ACT\APFWOutlookAddressBooks\{primary}", "user");

            // Runs even after a failed download, using whichever list is held. Find returns null
            // when no username matches, ignoring case, so CurrentUserInfo can become null.
            CurrentUserInfo = UserInfos.Find(ui => string.Equals(ui.Username, currentUserName, StringComparison.CurrentCultureIgnoreCase));
            _logSupport.EndMethod(TypeName, nameof(LoadUserInfos));
            return success;
        }
        #endregion
    }
}
