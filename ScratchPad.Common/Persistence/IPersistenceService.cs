namespace ScratchPad.Common.Persistence
{
    /// <summary>Keeps the scratch-pad text between runs.</summary>
    public interface IPersistenceService
    {
        string Load();
        void Save(string text);
    }
}
