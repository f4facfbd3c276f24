using System.Collections.Generic;

namespace Act.Framework.DirectoryServices.Authorization.Models
{
    /// <summary>
    /// The PrivilegePrincipal
    /// </summary>
    public class PrivilegePrincipal
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the computer.
        /// </summary>
        /// <value>
        /// The computer.
        /// </value>
        public string Computer { get; set; }
        /// <summary>
        /// Gets or sets the database.
        /// </summary>
        /// <value>
        /// The database.
        /// </value>
        public string Database { get; set; }
        /// <summary>
        /// Gets or sets the role Id.
        /// </summary>
        /// <value>
        /// The role Id.
        /// </value>
        internal int RoleId { get; set; }
        /// <summary>
        /// Gets or sets the role.
        /// </summary>
        /// <value>
        /// The role.
        /// </value>
        public string Role { get; set; }
        /// <summary>
        /// Gets or sets the permission.
        /// </summary>
        /// <value>
        /// The permission.
        /// </value>
        public List<Permission> Permission { get; set; }


        /// <summary>
        /// Returns the computer and database
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Matches the key used to merge groups, built from upper-cased server and database
            // names.
            return $"{Computer}.{Database}";
        }
    }

}
