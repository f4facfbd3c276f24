// Stand-in for the CRM SDK's log-on error: the database server's version is not supported.
using System;

namespace Act.Framework
{
    public class SQLVersionException : Exception
    {
        public SQLVersionException(string message) : base(message) { }
    }
}
