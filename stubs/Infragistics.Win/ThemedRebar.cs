// Stand-in for the Infragistics.Win themed rebar: draws the "REBAR" uxtheme class.
using System;

namespace Infragistics.Win
{
    public class ThemedRebar : ThemeItemBase
    {
        internal ThemedRebar() : base("REBAR") { }
    }
}
