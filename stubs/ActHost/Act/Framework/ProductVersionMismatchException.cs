// Stand-in for the CRM SDK's log-on error: the database was made by another product version.
using System;

namespace Act.Framework
{
    public class ProductVersionMismatchException : Exception
    {
        public ProductVersionMismatchException(string message) : base(message) { }
    }
}
