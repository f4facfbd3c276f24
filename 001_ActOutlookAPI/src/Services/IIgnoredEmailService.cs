namespace Act.Outlook.API.Services
{
    /// <summary>
    /// Interface for ignored email service instance
    /// </summary>
    public interface IIgnoredEmailService
    {
        /// <summary>
        /// Adds an email address to the ignore list
        /// </summary>
        /// <param name="emailAddress">Email address to be ignored</param>
        void Ignore(string emailAddress);

        /// <summary>
        /// Removes an email address from the ignore list
        /// </summary>
        /// <param name="emailAddress">Email address to be added</param>
        void Unignore(string emailAddress);

        /// <summary>
        /// Determines if an email address, or any email address on an existing contact, is present in the ignore list
        /// </summary>
        /// <param name="emailAddress">Email address to check</param>
        /// <returns>True if found, false otherwise</returns>
        bool IsIgnored(string emailAddress);
    }
}
