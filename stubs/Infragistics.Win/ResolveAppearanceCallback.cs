// Stand-in for the Infragistics.Win appearance callback: lets an owner resolve an element's appearance.
using System;

namespace Infragistics.Win
{
    public delegate void ResolveAppearanceCallback(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);
}
