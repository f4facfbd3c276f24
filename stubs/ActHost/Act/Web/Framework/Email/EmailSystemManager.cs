// Stand-in for the CRM web program's e-mail set-up: the e-mail system of each session (made on first use).
using System.Runtime.CompilerServices;

namespace Act.Web.Framework.Email
{
    public static class EmailSystemManager
    {
        private static readonly ConditionalWeakTable<ACTSessionManager, EmailSystem> Systems = new ConditionalWeakTable<ACTSessionManager, EmailSystem>();

        public static EmailSystem GetConfiguredEmailSystem(ACTSessionManager sessionManager) => Systems.GetValue(sessionManager, s => new EmailSystem());
    }
}
