// Stand-in for the CRM desktop program's group commands: the current group and the group views.
using Act.Framework.Groups;

namespace Act.UI.Groups
{
    public class UIGroupManager
    {
        private readonly ActApplication application;

        internal UIGroupManager(ActApplication application)
        {
            this.application = application;
        }

        public Group CurrentGroup { get { return application.ApplicationState.CurrentGroup; } set { application.ApplicationState.CurrentGroup = value; } }

        public void ShowGroupDetailView() => application.LoadView("Act.UI.IGroupDetailView");
        public void ShowGroupListView() => application.LoadView("Act.UI.IGroupListView");
    }
}
