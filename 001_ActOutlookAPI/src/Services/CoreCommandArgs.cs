namespace Act.Outlook.API.Services
{
    using System;

    /// <summary>
    /// Names the core command to run, e.g. "quickattach"
    /// </summary>
    public class CoreCommandArgs : EventArgs
    {
        public CoreCommandArgs(string commandName)
        {
            CommandName = commandName;
        }

        public string CommandName { get; }
    }
}
