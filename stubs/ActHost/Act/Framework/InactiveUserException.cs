// Stand-in for the CRM SDK's log-on error: the user is marked inactive.
using System;

namespace Act.Framework
{
    public class InactiveUserException : Exception
    {
        public InactiveUserException(string message) : base(message) { }
    }
}
