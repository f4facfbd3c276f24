using System;
using System.DirectoryServices.AccountManagement;
using System.Linq;

using Act.Framework.DirectoryServices.Authorization.Models;

namespace Act.Framework.DirectoryServices.Authorization.Services
{
    /// <summary>
    /// The Directory Services 
    /// Gets an Active Directory Groups for the current company user
    /// </summary>
    /// <seealso cref="System.IDisposable" />
    public class DirectoryServices : IDisposable
    {
        /// <summary>
        /// The principal context
        /// </summary>
        private readonly PrincipalContext principalContext;
        /// <summary>
        /// The group securable
        /// </summary>
        private readonly GroupSecurable groupSecurable;

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryServices" /> class.
        /// </summary>
        /// <exception cref="UnauthorizedAccessException"></exception>
        public DirectoryServices()
        {
            // Binds to the current domain; this context is kept for later server checks and
            // released in Dispose.
            principalContext = new PrincipalContext(ContextType.Domain);
            using (var userPrincipal = UserPrincipal.FindByIdentity(principalContext, IdentityType.SamAccountName, 
                UserPrincipal.Current.SamAccountName))
            {
                // A user with no domain account cannot be mapped to any group, so construction
                // fails instead of yielding an empty privilege list.
                if (userPrincipal == null)
                {
                    throw new UnauthorizedAccessException();
                }

                Func<Principal, string> selectName = group => group.Name;
                // Only groups whose names start with the case-sensitive prefix "ACT." go on; the
                // first dotted segment is then ignored by parsing.
                Func<string, bool> filterAct = group => group.StartsWith("ACT.");
                Func<string, string> orderByName = name => name;
                // Sorted by name so the merge in GroupSecurable sees groups in a stable order.
                var groups = userPrincipal.GetGroups().Select(selectName).Where(filterAct).OrderBy(orderByName).ToArray();

                // The server check is passed as a delegate so each parsed server name is looked up
                // through this same context.
                groupSecurable = new GroupSecurable(userPrincipal.SamAccountName, groups, ValidateServer);
            }
        }

        /// <summary>
        /// Validates the server.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <returns>True if the server exists</returns>
        private bool ValidateServer(string server)
        {
            // Called once per group; a name with no matching computer account filters that group
            // out.
            var computerPrincipal = ComputerPrincipal.FindByIdentity(principalContext, server);
            return computerPrincipal != null;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        ///   <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the context needs releasing; the user principal is already disposed after
                // construction.
                principalContext.Dispose();
            }
        }

        /// <summary>
        /// Gets the current user securable.
        /// </summary>
        /// <value>
        /// The act user.
        /// </value>
        public GroupSecurable ActUser => groupSecurable;
    }
}
