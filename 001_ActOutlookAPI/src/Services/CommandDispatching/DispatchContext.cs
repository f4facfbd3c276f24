namespace Act.Outlook.API.Services.CommandDispatching
{
    /// <summary>
    /// Context passed to a command dispatcher
    /// </summary>
    public class DispatchContext
    {
        /// <summary>
        /// Gets or sets the name of the context entity
        /// </summary>
        public string ContextEntityName { get; set; }

        /// <summary>
        /// Gets or sets the id of the context entity
        /// </summary>
        public string ContextId { get; set; }

        /// <summary>
        /// Gets or sets the id of the parent of the context entity
        /// </summary>
        public string ContextParentId { get; set; }

        /// <summary>
        /// Gets or sets the action name
        /// </summary>
        public string ActionName { get; set; }
    }
}
