namespace Act.Outlook.Service.Interfaces
{
    /// <summary>A configuration that can be set to debug: errors are then shown in full.</summary>
    public interface IConfigDebug
    {
        bool IsDebug { get; }
    }
}
