// Stand-in for the Infragistics.Win interface for an element that draws active (hot-tracked) borders.
using System.Drawing;

namespace Infragistics.Win
{
    public interface ISupportsActiveBorders
    {
        Color BackColor { get; }
        EmbeddableElementDisplayStyle DisplayStyle { get; }
        bool IsMouseOver { get; }
        void ResolveButtonAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps);
    }
}
