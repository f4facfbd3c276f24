// Stand-in for the Infragistics ASP.NET data grid's sort event: the columns sorted by, and its handler.
using System;
using System.Collections.Generic;

namespace Infragistics.Web.UI.GridControls
{
    public class SortingEventArgs : EventArgs
    {
        internal SortingEventArgs(params SortedColumnInfo[] sortedColumns)
        {
            SortedColumns = new List<SortedColumnInfo>(sortedColumns);
        }

        public List<SortedColumnInfo> SortedColumns { get; }
    }

    public delegate void ColumnSortedHandler(object sender, SortingEventArgs e);
}
