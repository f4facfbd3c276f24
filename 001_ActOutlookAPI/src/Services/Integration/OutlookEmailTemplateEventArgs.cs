namespace Act.Outlook.API.Services.Integration
{
    using System;

    /// <summary>
    /// Asks for the body of the e-mail at hand, to be kept as a template; handlers fill EmailTemplate
    /// </summary>
    public class OutlookEmailTemplateEventArgs : EventArgs
    {
        public string EmailTemplate { get; set; }
    }
}
