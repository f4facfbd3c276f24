// Stand-in for the CRM SDK's log-on error: the database schema's version does not match.
using System;

namespace Act.Framework
{
    public class SchemaVersionMismatchException : Exception
    {
        public SchemaVersionMismatchException(string message) : base(message) { }
    }
}
