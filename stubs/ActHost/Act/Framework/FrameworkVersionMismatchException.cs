// Stand-in for the CRM SDK's log-on error: the SDK's version does not match the database.
using System;

namespace Act.Framework
{
    public class FrameworkVersionMismatchException : Exception
    {
        public FrameworkVersionMismatchException(string message) : base(message) { }
    }
}
