using System;

namespace Act.Framework.DirectoryServices.ComponentModel
{
    /// <inheritdoc />
    /// <summary>
    /// The Access Default Descriptor
    /// Holds the Id for the member it is used on
    /// </summary>
    /// <seealso cref="T:System.Attribute" />
    [AttributeUsage(AttributeTargets.All)]
    public class AccessDefaultDescriptorAttribute : Attribute
    {
        /// <inheritdoc />
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Act.Framework.DirectoryServices.ComponentModel.AccessDefaultDescriptorAttribute" /> class.
        /// </summary>
        public AccessDefaultDescriptorAttribute()
        {
        }

        /// <inheritdoc />
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Act.Framework.DirectoryServices.ComponentModel.AccessDefaultDescriptorAttribute" /> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        public AccessDefaultDescriptorAttribute(string id)
        {
            // The string must be in a format Guid accepts; anything else throws FormatException
            // when the attribute is read, not at compile time. The parameterless constructor
            // leaves Id as Guid.Empty.
            Id = new Guid(id);
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public Guid Id { get; }
    }
}
