// Stand-in for the CRM SDK's data-layer error: the database could not be reached or read.
using System;

namespace Act.Data
{
    public class DatabaseAccessException : Exception
    {
        public DatabaseAccessException(string message) : base(message) { }
    }
}
