namespace Act.Outlook.UI.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Act.WebAPI;
    using Act.WebAPI.Contracts;

    /// <summary>
    /// The outcomes of recording a set of e-mails, and the summary shown to the user
    /// </summary>
    public class CreateActionList : List<CreateAction>
    {
        public void Add(CreateStatus status, string subject, List<Contact> contacts)
        {
            Add(new CreateAction(status, subject, contacts));
        }

        /// <summary>
        /// One line per e-mail, e.g. "Success: Ann Lee (Hello) - Ann Lee, Bob Day"; the contacts are named only for a
        /// recorded history.
        /// </summary>
        public string GetNotificationMessage(ILogSupport log)
        {
            var lines = this.Select(a => a.Status == CreateStatus.Success
                ? $"{a.Status}: {a.Subject} - {string.Join(", ", a.Contacts.Select(c => c.FullName))}"
                : $"{a.Status}: {a.Subject}").ToList();
            log?.LogDebug($"GetNotificationMessage * {lines.Count} e-mails, {this.Count(a => a.Status == CreateStatus.Success)} recorded");
            return string.Join(Environment.NewLine, lines);
        }
    }
}
