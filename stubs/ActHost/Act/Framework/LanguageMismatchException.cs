// Stand-in for the CRM SDK's log-on error: the database was made for another language.
using System;

namespace Act.Framework
{
    public class LanguageMismatchException : Exception
    {
        public LanguageMismatchException(string message) : base(message) { }
    }
}
