namespace Act.Outlook.UI.ViewModels
{
    using System.Collections.Generic;
    using Act.WebAPI.Contracts;

    /// <summary>
    /// What was done for one e-mail: its label, the outcome and the contacts it was recorded for
    /// </summary>
    public class CreateAction
    {
        public CreateAction(CreateStatus status, string subject, List<Contact> contacts)
        {
            Status = status;
            Subject = subject;
            Contacts = contacts ?? new List<Contact>();
        }

        public CreateStatus Status { get; }

        public string Subject { get; }

        public List<Contact> Contacts { get; }
    }
}
