using System.Collections.Generic;
using System.Linq;
using Act.Outlook.API.Services.Integration;
using Act.WebAPI;

namespace DalviDor
{
    /// <summary>
    /// An e-mail address and the name that goes with it
    /// </summary>
    public class EmailAddressEntry
    {
        public string EmailAddress { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// The addresses of the people an activity is for, each once (case ignored)
    /// </summary>
    public class ContactEmailList : List<EmailAddressEntry>
    {
        /// <summary>
        /// Adds an address unless it is empty or in the list already
        /// </summary>
        public new void Add(EmailAddressEntry entry)
        {
            if (!string.IsNullOrEmpty(entry.EmailAddress) && !this.Any(e => string.Equals(e.EmailAddress, entry.EmailAddress, System.StringComparison.OrdinalIgnoreCase)))
                base.Add(entry);
        }

        /// <summary>
        /// Adds the mail's sender and its To and CC recipients
        /// </summary>
        public void AddFromRoot(MailItemData mailItemData)
        {
            Add(new EmailAddressEntry { EmailAddress = mailItemData.Originator.EmailAddress, Name = mailItemData.Originator.DisplayName });
            foreach (var recipient in mailItemData.All)
                Add(new EmailAddressEntry { EmailAddress = recipient.EmailAddress, Name = recipient.DisplayName });
        }

        /// <summary>
        /// Adds the address of the user Outlook runs for
        /// </summary>
        public void AddCurrentUser(IOutlookApplication application)
        {
            var me = application.GetCurrentOutlookUserEmail(Act.Outlook.API.ServiceContainer.Logger);
            Add(new EmailAddressEntry { EmailAddress = me.EmailAddress, Name = me.DisplayName });
        }
    }
}
