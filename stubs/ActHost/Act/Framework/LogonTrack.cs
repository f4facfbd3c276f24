// Stand-in for the CRM SDK's logon kinds: who is logging on (an interactive user or a service).
namespace Act.Framework
{
    public enum LogonTrack
    {
        Default,
        Service
    }
}
