// Stand-in for the CRM SDK's error in recording a history.
using System;

namespace Act.Framework.Histories
{
    public class HistoryException : Exception
    {
        public HistoryException(string message) : base(message) { }
    }
}
