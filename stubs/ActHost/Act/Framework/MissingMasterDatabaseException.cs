// Stand-in for the CRM SDK's log-on error: the master database of a remote database is missing.
using System;

namespace Act.Framework
{
    public class MissingMasterDatabaseException : Exception
    {
        public MissingMasterDatabaseException(string message) : base(message) { }
    }
}
