namespace Act.Outlook.API.Services.CommandDispatching
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// Class for dispatching commands to the Outlook service
    /// </summary>
    public class DispatcherService : IDispatcherService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DispatcherService"/> class
        /// </summary>
        public DispatcherService()
        {
            this._dispatchers = new Dictionary<string, ICommandDispatch>();
        }

        /// <summary>
        /// Registers an ICommandDispatch object to a command
        /// </summary>
        /// <param name="commandName">The command name</param>
        /// <param name="dispatcher">The dispatcher object</param>
        public void RegisterDispatcher(string commandName, ICommandDispatch dispatcher)
        {
            // Dictionary.Add throws on a duplicate command name, so each command can be registered
            // only once.
            this._dispatchers.Add(commandName, dispatcher);
        }

        /// <summary>
        /// Gets whether the control can dispatch an async task
        /// </summary>
        /// <param name="commandName">Control Command Name</param>
        /// <returns>True if it contains the command and can async</returns>
        public bool CanDispatchAsync(string commandName)
        {
            // An unknown command returns false instead of throwing.
            return this._dispatchers.ContainsKey(commandName) && this._dispatchers[commandName].CanDispatchAsync;
        }

        /// <summary>
        /// Dispatches an async task
        /// </summary>
        /// <param name="commandName">The command to execute</param>
        /// <param name="context">The execution context</param>
        /// <returns>Task</returns>
        public async Task DispatchAsync(string commandName, DispatchContext context)
        {
            if (this.CanDispatchAsync(commandName))
            {
                await this._dispatchers[commandName].DispatchAsync(context);
            }
            else
            {
                // Both unknown commands and commands that only support synchronous dispatch end up
                // here.
                throw new Exception("Command cannot be executed async");
            }
        }

        /// <summary>
        /// Dispatches a command with context
        /// </summary>
        /// <param name="commandName">The command</param>
        /// <param name="context">The context</param>
        public void Dispatch(string commandName, DispatchContext context)
        {
            // An unknown command is silently ignored here, unlike DispatchAsync, which throws.
            if (this._dispatchers.TryGetValue(commandName, out var dispatcher))
            {
                dispatcher.Dispatch(context);
            }
        }

        private Dictionary<string, ICommandDispatch> _dispatchers;
    }
}
