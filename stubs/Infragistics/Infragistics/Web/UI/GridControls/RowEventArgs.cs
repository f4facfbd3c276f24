// Stand-in for the Infragistics ASP.NET data grid's row event: the row being set up, and its handler.
using System;

namespace Infragistics.Web.UI.GridControls
{
    public class RowEventArgs : EventArgs
    {
        internal RowEventArgs(GridRecord row)
        {
            Row = row;
        }

        public GridRecord Row { get; }
    }

    public delegate void InitializeRowEventHandler(object sender, RowEventArgs e);
}
