// Stand-in for the CRM SDK's log-on error: the database server has no log-in for the program.
using System;

namespace Act.Framework
{
    public class SQLMissingLoginException : Exception
    {
        public SQLMissingLoginException(string message) : base(message) { }
    }
}
