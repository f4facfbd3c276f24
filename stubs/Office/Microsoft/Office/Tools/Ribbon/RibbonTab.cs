// Stand-in for a VSTO ribbon tab (Microsoft.Office.Tools.Ribbon.RibbonTab) and its id (RibbonControlId, RibbonControlIdType).
using System.Collections.Generic;

namespace Microsoft.Office.Tools.Ribbon
{
    public enum RibbonControlIdType
    {
        Custom = 0,
        Office = 1,
    }

    public sealed class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }

        public string OfficeId { get; set; }
    }

    public sealed class RibbonTab : RibbonControl
    {
        public RibbonControlId ControlId { get; } = new RibbonControlId();

        public IList<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }
}
