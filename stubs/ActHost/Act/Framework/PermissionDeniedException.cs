// Stand-in for the CRM SDK's refusal of an operation the user's role does not allow.
using System;

namespace Act.Framework
{
    public class PermissionDeniedException : Exception
    {
        public PermissionDeniedException() : base("Permission denied.") { }

        public PermissionDeniedException(string message) : base(message) { }
    }
}
