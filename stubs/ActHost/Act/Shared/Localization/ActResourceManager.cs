// Stand-in for the CRM host's resource manager: reads the named resources of an assembly, as ResourceManager does.
using System.Reflection;
using System.Resources;

namespace Act.Shared.Localization
{
    public class ActResourceManager : ResourceManager
    {
        public ActResourceManager(string baseName, Assembly assembly) : base(baseName, assembly)
        {
        }
    }
}
