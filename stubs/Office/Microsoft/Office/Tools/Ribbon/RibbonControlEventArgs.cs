// Stand-in for VSTO's ribbon event arguments and handlers (Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs, RibbonUIEventArgs).
using System;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public class RibbonControlEventArgs : EventArgs
    {
        internal RibbonControlEventArgs(RibbonControl control)
        {
            Control = control;
        }

        public RibbonControl Control { get; }
    }

    public class RibbonUIEventArgs : EventArgs
    {
        internal RibbonUIEventArgs(IRibbonUI ribbonUI)
        {
            RibbonUI = ribbonUI;
        }

        public IRibbonUI RibbonUI { get; }
    }
}
