using System.Collections.Generic;
using Act.WebAPI;
using Microsoft.Office.Interop.Outlook;

namespace DalviDor
{
    /// <summary>
    /// Helpers for Outlook's address entries
    /// </summary>
    public static class OutlookSupportMethods
    {
        /// <summary>
        /// The SMTP addresses an address entry stands for: an Exchange user's primary address, else the entry's own
        /// address. Empty when there is no entry or no address.
        /// </summary>
        public static List<RecipientInfo> DeconstructAddressEntry(AddressEntry addressEntry, ILogSupport log)
        {
            var result = new List<RecipientInfo>();
            if (addressEntry == null)
                return result;

            string address = addressEntry.Type == "EX" ? addressEntry.GetExchangeUser()?.PrimarySmtpAddress : addressEntry.Address;
            log?.LogDebug($"DeconstructAddressEntry * {addressEntry.Type} {address}");
            if (!string.IsNullOrEmpty(address))
                result.Add(new RecipientInfo(address, addressEntry.Name));
            return result;
        }
    }
}
