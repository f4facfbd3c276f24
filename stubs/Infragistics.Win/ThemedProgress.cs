// Stand-in for the Infragistics.Win themed progress: draws the "PROGRESS" uxtheme class.
using System;

namespace Infragistics.Win
{
    public class ThemedProgress : ThemeItemBase
    {
        internal ThemedProgress() : base("PROGRESS") { }
    }
}
