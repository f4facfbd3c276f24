// Stand-in for the CRM SDK's contact permissions of the logged-on user.
using System;

namespace Act.Framework.Contacts
{
    [Flags]
    public enum ContactPermission
    {
        None = 0,
        Read = 1,
        Create = 2,
        Edit = 4,
        Delete = 8
    }
}
