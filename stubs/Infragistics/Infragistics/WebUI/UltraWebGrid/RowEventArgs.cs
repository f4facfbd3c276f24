// Stand-in for the Infragistics ASP.NET UltraWebGrid's row event.
using System;

namespace Infragistics.WebUI.UltraWebGrid
{
    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(UltraGridRow row)
        {
            Row = row;
        }

        public UltraGridRow Row { get; }
    }
}
