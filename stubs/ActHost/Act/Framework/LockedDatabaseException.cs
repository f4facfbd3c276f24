// Stand-in for the CRM SDK's log-on error: the database is locked by its administrator.
using System;

namespace Act.Framework
{
    public class LockedDatabaseException : Exception
    {
        public LockedDatabaseException(string message) : base(message) { }
    }
}
