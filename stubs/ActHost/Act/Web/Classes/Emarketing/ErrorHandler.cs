// Stand-in for the CRM host's e-marketing error texts: the host's table of messages and suggestions per error code is
// not there, so a code or message is answered as it is, with no suggestion.
namespace Act.Web.Classes.Emarketing
{
    public static class ErrorHandler
    {
        public static string RaiseErrorMessage(string error, out string suggestion)
        {
            suggestion = null;
            return error;
        }
    }
}
