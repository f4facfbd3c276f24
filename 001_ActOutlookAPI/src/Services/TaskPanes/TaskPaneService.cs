using System.Windows.Forms;
using Microsoft.Office.Tools;

namespace Act.Outlook.API.Services.TaskPanes
{
    /// <summary>
    /// The side bar: one task pane among the add-in's custom task panes, added beside the active window when first shown
    /// </summary>
    public class TaskPaneService : ITaskPaneService
    {
        private readonly CustomTaskPaneCollection _taskPanes;
        private readonly string _title;
        private CustomTaskPane _taskPane;

        public TaskPaneService(CustomTaskPaneCollection taskPanes, string title)
        {
            _taskPanes = taskPanes;
            _title = title;
        }

        public bool IsTaskPaneVisible => _taskPane != null && _taskPane.Visible;

        public void ShowTaskPane()
        {
            if (_taskPane == null)
                _taskPane = _taskPanes.Add(new UserControl(), _title);
            _taskPane.Visible = true;
        }

        public void HideTaskPane()
        {
            if (_taskPane != null)
                _taskPane.Visible = false;
        }
    }
}
