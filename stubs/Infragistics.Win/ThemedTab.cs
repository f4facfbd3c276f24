// Stand-in for the Infragistics.Win themed tab: draws the "TAB" uxtheme class.
using System;

namespace Infragistics.Win
{
    public class ThemedTab : ThemeItemBase
    {
        internal ThemedTab() : base("TAB") { }
    }
}
