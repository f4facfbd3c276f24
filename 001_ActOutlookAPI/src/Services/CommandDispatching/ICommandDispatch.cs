namespace Act.Outlook.API.Services.CommandDispatching
{
    using System.Threading.Tasks;

    /// <summary>
    /// A handler registered with the dispatcher service for one command
    /// </summary>
    public interface ICommandDispatch
    {
        /// <summary>
        /// Gets a value indicating whether the command can run as an async task
        /// </summary>
        bool CanDispatchAsync { get; }

        /// <summary>
        /// Runs the command as an async task
        /// </summary>
        Task DispatchAsync(DispatchContext context);

        /// <summary>
        /// Runs the command
        /// </summary>
        void Dispatch(DispatchContext context);
    }
}
