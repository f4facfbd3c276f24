// Stand-in for the Infragistics.Win themed statusbar: draws the "STATUS" uxtheme class.
using System;

namespace Infragistics.Win
{
    public class ThemedStatusBar : ThemeItemBase
    {
        internal ThemedStatusBar() : base("STATUS") { }
    }
}
