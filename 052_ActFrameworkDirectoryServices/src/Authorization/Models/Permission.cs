using System;

using EnumsNET;

using Act.Framework.DirectoryServices.ComponentModel;
using Act.Framework.DirectoryServices.Models;

namespace Act.Framework.DirectoryServices.Authorization.Models
{
    /// <summary>
    /// Permissions 
    /// A permission to perform an operation within the module
    /// </summary>
    public class Permission
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Permission"/> class.
        /// </summary>
        /// <param name="accessControlRules">The access control rules.</param>
        internal Permission(AccessControlRules accessControlRules)
        {
            // Every flag produced must carry an AccessDescriptor attribute, or reading Id here
            // fails with a null reference.
            var accessDescriptorAttribute = accessControlRules.GetAttributes().Get<AccessDescriptorAttribute>();
            Id = accessDescriptorAttribute.Id;
            Name = accessControlRules.GetName();
            Label = accessDescriptorAttribute.Label;
            // The flag's integer value is used to compare permissions when merging in
            // GroupSecurable.
            FlagId = (int)accessControlRules;
        }

        /// <summary>
        /// Gets or sets the GUID.
        /// </summary>
        /// <value>
        /// The Uid.
        /// </value>
        public Guid Id { get; set; }
        /// <summary>
        /// Gets or sets the FlagId.
        /// </summary>
        /// <value>
        /// The access mask is the bit flag.
        /// </value>
        public long FlagId { get; set; }
        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>
        /// The label.
        /// </value>
        public string Label { get; set; }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Returns the label
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns null when the descriptor carries no label.
            return Label;
        }
    }
}
