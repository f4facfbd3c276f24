// Stand-in for the Infragistics.Win value list owner-draw handlers.
using System;

namespace Infragistics.Win
{
    public delegate void DrawValueListItemEventHandler(object sender, DrawValueListItemEventArgs e);
    public delegate void MeasureValueListItemEventHandler(object sender, MeasureValueListItemEventArgs e);
}
