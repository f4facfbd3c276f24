// Stand-in for the CRM web program's page helpers: a key that is new on each call (for start-up scripts).
using System;

namespace Act.Web
{
    public static class ASPxUtils
    {
        public static string GenerateUniqueId() => "id" + Guid.NewGuid().ToString("N");
    }
}
