using System;

namespace Act.Framework.DirectoryServices.ComponentModel
{
    /// <inheritdoc />
    /// <summary>
    /// The Access Descriptor
    /// Holds the Id and Label for the member it is used on
    /// </summary>
    /// <seealso cref="T:System.Attribute" />
    [AttributeUsage(AttributeTargets.All)]
    public class AccessDescriptorAttribute : Attribute
    {
        /// <inheritdoc />
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Act.Framework.DirectoryServices.ComponentModel.AccessDescriptorAttribute" /> class.
        /// </summary>
        public AccessDescriptorAttribute()
        {
        }

        /// <inheritdoc />
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Act.Framework.DirectoryServices.ComponentModel.AccessDescriptorAttribute" /> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="label">The label.</param>
        public AccessDescriptorAttribute(string id, string label = null)
        {
            // Malformed id strings throw FormatException when the attribute is instantiated by
            // reflection, for example from Permission's constructor.
            Id = new Guid(id);
            // Label may stay null; Permission copies it as is and returns it from ToString.
            Label = label;
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public Guid Id { get; }

        /// <summary>
        /// Gets the label.
        /// </summary>
        /// <value>
        /// The label.
        /// </value>
        public string Label { get; }
    }
}
