namespace Act.Outlook.API.Services.TaskPanes
{
    /// <summary>
    /// Task pane service interface: the add-in's side bar in the Outlook window
    /// </summary>
    public interface ITaskPaneService
    {
        bool IsTaskPaneVisible { get; }

        void ShowTaskPane();

        void HideTaskPane();
    }
}
