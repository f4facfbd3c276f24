namespace Act.Outlook.API.Services
{
    using System;

    /// <summary>
    /// Holds the handlers of the core commands (the ribbon's)
    /// </summary>
    public class CoreCommandService : ICoreCommandService
    {
        public event EventHandler<CoreCommandArgs> OnInvokeCoreCommand;
    }
}
