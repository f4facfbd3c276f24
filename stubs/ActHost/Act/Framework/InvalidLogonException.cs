// Stand-in for the CRM SDK's logon error: the user name or password does not match a user of the database.
using System;

namespace Act.Framework
{
    public class InvalidLogonException : Exception
    {
        public InvalidLogonException(string message) : base(message) { }
    }
}
