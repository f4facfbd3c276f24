// Stand-in for the CRM SDK's helper that readies a cipher object before use: it makes one when none is given.
namespace Act.Security.Cryptography
{
    public static class DebugHelper
    {
        public static void InitDebugSession(ref Security security)
        {
            if (security == null) security = new Security();
        }
    }
}
