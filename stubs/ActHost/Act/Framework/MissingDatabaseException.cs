// Stand-in for the CRM SDK's logon error: no database of that host and name is known.
using System;

namespace Act.Framework
{
    public class MissingDatabaseException : Exception
    {
        public MissingDatabaseException(string message) : base(message) { }
    }
}
