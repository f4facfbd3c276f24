// Stand-in for the Infragistics.Win themed page: draws the "PAGE" uxtheme class.
using System;

namespace Infragistics.Win
{
    public class ThemedPage : ThemeItemBase
    {
        internal ThemedPage() : base("PAGE") { }
    }
}
