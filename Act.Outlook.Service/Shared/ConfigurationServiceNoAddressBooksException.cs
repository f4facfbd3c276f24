using System;

namespace Act.Outlook.Service.Shared
{
    /// <summary>The add-in has no database set up to record to.</summary>
    public class ConfigurationServiceNoAddressBooksException : Exception
    {
        public ConfigurationServiceNoAddressBooksException() : base("No CRM database is set up for Outlook.")
        {
        }
    }
}
