using System;
using System.Collections.Generic;

namespace Act.Outlook.Service.Interfaces
{
    /// <summary>The CRM databases ("address books") the user has set up for Outlook.</summary>
    public interface IOutlookAddressBookService : IDisposable
    {
        List<IDatabaseInfo> AddressBooks { get; }
    }
}
