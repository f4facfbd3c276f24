// Stand-in for the Infragistics.Win themed treeview: draws the "TREEVIEW" uxtheme class.
using System;

namespace Infragistics.Win
{
    public class ThemedTreeView : ThemeItemBase
    {
        internal ThemedTreeView() : base("TREEVIEW") { }
    }
}
