using Act.WebAPI.Contracts;

using System.Collections.Generic;
using System.Linq;

namespace Act.Outlook.API.Services
{
    /// <summary>
    /// Helpers for managing contacts
    /// </summary>
    public static class ContactSupport
    {
        /// <summary>
        /// Convert a list of contact objects into contact activity objects
        /// </summary>
        /// <param name="contacts"></param>
        /// <returns></returns>
        public static ICollection<EmbeddedActivityContact> ToActivityContacts(
            this List<Contact> contacts)
        {
            // spin through the contacts and add them as attached contacts to the history record.
            var actContacts = from c in contacts
                              select new EmbeddedActivityContact { Id = c.Id, DisplayName = c.FullName };

            // ToList runs the query now, so the result is a snapshot and later changes to the
            // source list do not show in it.
            return actContacts.ToList();
        }
    }
}
