namespace Act.Outlook.API.Services.Integration
{
    using Act.WebAPI;
    using DalviDor;
    using Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// The add-in's wrapper of the Outlook application, as the services see it
    /// </summary>
    public interface IOutlookApplication
    {
        /// <summary>
        /// Gets the Outlook application
        /// </summary>
        Application Application { get; }

        /// <summary>
        /// Gets the address of the user Outlook runs for
        /// </summary>
        RecipientInfo GetCurrentOutlookUserEmail(ILogSupport log);
    }
}
