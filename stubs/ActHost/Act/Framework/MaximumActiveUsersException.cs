// Stand-in for the CRM SDK's log-on error: the licence's number of users logged on at once is reached.
using System;

namespace Act.Framework
{
    public class MaximumActiveUsersException : Exception
    {
        public MaximumActiveUsersException(string message) : base(message) { }
    }
}
