// Stand-in for the CRM SDK's log-on error: the licence's total user count is reached.
using System;

namespace Act.Framework
{
    public class CumulativeUserCountException : Exception
    {
        public CumulativeUserCountException(string message) : base(message) { }
    }
}
