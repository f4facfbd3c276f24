// Stand-in for a VSTO ribbon group (Microsoft.Office.Tools.Ribbon.RibbonGroup): the controls it holds.
using System.Collections.Generic;

namespace Microsoft.Office.Tools.Ribbon
{
    public sealed class RibbonGroup : RibbonControl
    {
        public IList<RibbonControl> Items { get; } = new List<RibbonControl>();
    }
}
