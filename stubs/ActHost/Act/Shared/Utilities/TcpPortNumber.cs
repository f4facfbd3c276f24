// Stand-in for the CRM host's named local port (Act.Shared.Utilities.TcpPortNumber): the TCP port a local service of this name uses, the same in every process.
namespace Act.Shared.Utilities
{
    public class TcpPortNumber
    {
        public TcpPortNumber(string name)
        {
            // FNV-1a over the name, folded into the dynamic port range, so the service and its clients agree on the port
            // without sharing any state.
            uint hash = 2166136261;
            foreach (char c in name)
            {
                hash ^= c;
                hash *= 16777619;
            }
            Number = 49152 + (int)(hash % 16384);
        }

        public int Number { get; }
    }
}
