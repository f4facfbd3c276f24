namespace Act.Outlook.API.Services.CommandDispatching
{
    using System.Threading.Tasks;

    /// <summary>
    /// Dispatcher service interface: commands by name and the handlers registered for them
    /// </summary>
    public interface IDispatcherService
    {
        void RegisterDispatcher(string commandName, ICommandDispatch dispatcher);

        bool CanDispatchAsync(string commandName);

        Task DispatchAsync(string commandName, DispatchContext context);

        void Dispatch(string commandName, DispatchContext context);
    }
}
