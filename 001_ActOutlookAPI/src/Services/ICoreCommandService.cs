namespace Act.Outlook.API.Services
{
    using System;

    /// <summary>
    /// Core command service interface: the ribbon runs the commands raised by name
    /// </summary>
    public interface ICoreCommandService
    {
        event EventHandler<CoreCommandArgs> OnInvokeCoreCommand;
    }
}
