namespace Act.Outlook.Service.Interfaces
{
    /// <summary>Where the add-in writes what it does and the errors it meets.</summary>
    public interface ILoggingService
    {
        void Log(string message);
    }
}
