// Stand-in for the Infragistics.Win themed window: draws the "WINDOW" uxtheme class.
using System;

namespace Infragistics.Win
{
    public class ThemedWindow : ThemeItemBase
    {
        internal ThemedWindow() : base("WINDOW") { }
    }
}
