// Stand-in for the VSTO runtime's cached-data host (DataHost of an add-in): the calls the generated add-in code makes; no host here provides one.
namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    public interface CachedDataHost
    {
        bool IsCacheInitialized { get; }

        void FillCachedData(object hostItem);

        void StartCaching(object hostItem, string memberName);

        void StopCaching(object hostItem, string memberName);

        bool IsCached(object hostItem, string memberName);

        bool NeedsFill(object hostItem, string memberName);
    }
}
