// Stand-in for a VSTO designer ribbon (Microsoft.Office.Tools.Ribbon.RibbonBase): its tabs, the window it is shown in, and its Load event.
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
    public class RibbonBase : Component, IRibbonExtension
    {
        public RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            factory.Ribbons.Add(this);
        }

        public RibbonFactory Factory { get; }

        public string Name { get; set; }

        // The ribbon ids it is shown for, comma separated, e.g. "Microsoft.Outlook.Explorer".
        public string RibbonType { get; set; }

        public IList<RibbonTab> Tabs { get; } = new List<RibbonTab>();

        // The Explorer or Inspector the ribbon was last loaded or clicked in.
        public object Context { get; internal set; }

        public IRibbonUI RibbonUI { get; private set; }

        public event RibbonUIEventHandler Load;

        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        internal void OnLoad(IRibbonUI ribbonUI)
        {
            RibbonUI = ribbonUI;
            Load?.Invoke(this, new RibbonUIEventArgs(ribbonUI));
        }
    }
}
