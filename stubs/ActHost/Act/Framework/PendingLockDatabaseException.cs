// Stand-in for the CRM SDK's log-on error: the database is about to be locked.
using System;

namespace Act.Framework
{
    public class PendingLockDatabaseException : Exception
    {
        public PendingLockDatabaseException(string message) : base(message) { }
    }
}
