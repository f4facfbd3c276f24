namespace Act.Outlook.API.Services.Integration
{
    using System;

    /// <summary>
    /// Asks for a new e-mail to this address
    /// </summary>
    public class OutlookCreateEmailEventArgs : EventArgs
    {
        public string EmailAddress { get; set; }
    }
}
