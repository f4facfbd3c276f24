using System;
using Act.Outlook.Service.Interfaces;

namespace Act.Outlook.Service.Shared
{
    /// <summary>An address book entry that was asked for is not set up.</summary>
    public class AddressBookEntryNotFoundException : Exception
    {
        public AddressBookEntryNotFoundException(IDatabaseInfo addressBook)
            : base("The address book entry was not found.")
        {
            AdrressBook = addressBook;
        }

        public IDatabaseInfo AdrressBook { get; }
    }
}
