// Stand-in for the CRM SDK's log-on error: the master user of the database is not recognised.
using System;

namespace Act.Framework
{
    public class SuspiciousMasterUserException : Exception
    {
        public SuspiciousMasterUserException(string message) : base(message) { }
    }
}
