namespace ScratchPad
{
    /// <summary>Shows the program's connection settings (the window's Properties command).</summary>
    public interface IConfigureScratchPad
    {
        bool Configure();
    }
}
