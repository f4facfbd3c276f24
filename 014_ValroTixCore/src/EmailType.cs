using System;

namespace ValroTix.Core
{
    // Type of email
    public enum EmailType
    {
        SMTP,
        Microsoft,
        Google,
    }
}
