/*
 * Email recipient whose equality and hash code depend only on the email address, compared without
 * regard to case, so it can be used as a key in a set or dictionary.
 */
using System;

namespace DalviDor
{
    public class RecipientInfo
    {
        public RecipientInfo()
        {
        }

        public RecipientInfo(string emailAddress, string name)
        {
            // A null emailAddress throws here. Values set through the property keep their case,
            // which is why Equals lowercases both sides again.
            EmailAddress = emailAddress.ToLower();
            DisplayName = name;
        }

        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }

        public override bool Equals(object obj)
        {
            var item = obj as RecipientInfo;
            return item != null && EmailAddress?.ToLower() == item.EmailAddress?.ToLower();
        }

        public bool Equals(RecipientInfo rhs)
        {
            return rhs != null && EmailAddress?.ToLower() == rhs.EmailAddress?.ToLower();
        }

        public override int GetHashCode()
        {
            // A null address hashes like an empty string; equal addresses in different case give
            // the same hash.
            return (EmailAddress ?? string.Empty).ToLower().GetHashCode();
        }
    }
}
