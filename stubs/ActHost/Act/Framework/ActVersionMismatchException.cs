// Stand-in for the CRM SDK's log-on error: the database was made by another version of the program.
using System;

namespace Act.Framework
{
    public class ActVersionMismatchException : Exception
    {
        public ActVersionMismatchException(string message) : base(message) { }
    }
}
