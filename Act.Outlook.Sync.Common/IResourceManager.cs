using System.Resources;

namespace Act.Outlook.Sync.Common
{
    /// <summary>The texts of a sync service provider.</summary>
    public interface IResourceManager
    {
        ResourceManager ResourceManager { get; }
    }
}
