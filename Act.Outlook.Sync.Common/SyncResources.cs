using System.Resources;

namespace Act.Outlook.Sync.Common
{
    /// <summary>The sync engine's texts (Strings.resx).</summary>
    public class SyncResources : IResourceManager
    {
        private static readonly ResourceManager Strings = new ResourceManager("Act.Outlook.Sync.Common.Strings", typeof(SyncResources).Assembly);

        public ResourceManager ResourceManager => Strings;

        public static string Get(string name) => Strings.GetString(name);
    }
}
