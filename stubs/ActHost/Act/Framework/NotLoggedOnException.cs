// Stand-in for the CRM SDK's error for a call that needs a logged-on framework.
using System;

namespace Act.Framework
{
    public class NotLoggedOnException : Exception
    {
        public NotLoggedOnException() : base("The framework is not logged on to a database.") { }
    }
}
