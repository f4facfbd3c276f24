// Stand-in for VSTO's Outlook factory (Microsoft.Office.Tools.Outlook.Factory): made by the host for one Outlook application; hands out the ribbon factory and task-pane collections.
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools.Outlook
{
    public sealed class Factory
    {
        private readonly object application;
        private readonly RibbonFactory ribbonFactory;

        public Factory(Microsoft.Office.Interop.Outlook.Application application)
        {
            this.application = application;
            ribbonFactory = new RibbonFactory(application);
        }

        public RibbonFactory GetRibbonFactory() => ribbonFactory;

        public CustomTaskPaneCollection CreateCustomTaskPaneCollection(System.IServiceProvider serviceProvider, object hostContext, string primaryCookie, string identifier, object containerComponent)
        {
            return new CustomTaskPaneList(application);
        }
    }
}
