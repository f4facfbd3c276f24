using System;

namespace Act.Outlook.Service.Shared
{
    /// <summary>No contact was found (or made) to record an e-mail to.</summary>
    public class NoContactsFoundException : Exception
    {
        public NoContactsFoundException(string message) : base(message)
        {
        }
    }
}
