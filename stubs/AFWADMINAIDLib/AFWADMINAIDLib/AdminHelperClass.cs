// Stand-in for the web admin tool's COM helper (interop AFWADMINAIDLib): the callers create it and hand it on, but call none of its members; the folder rights themselves are set with System.Security.AccessControl by the callers.
namespace AFWADMINAIDLib
{
    public class AdminHelperClass
    {
    }
}
