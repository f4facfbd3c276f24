// Stand-in for the Infragistics ASP.NET UltraWebGrid's layout event.
using System;

namespace Infragistics.WebUI.UltraWebGrid
{
    public class LayoutEventArgs : EventArgs
    {
        public LayoutEventArgs(UltraGridLayout layout)
        {
            Layout = layout;
        }

        public UltraGridLayout Layout { get; }
    }
}
