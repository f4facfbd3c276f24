// Stand-in for the Infragistics.Win interface for a filter that takes over drawing phases of elements.
namespace Infragistics.Win
{
    public interface IUIElementDrawFilter
    {
        /// <summary>The phases of this element the filter wants to see.</summary>
        DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);

        /// <summary>Called for each wanted phase; true skips the element's own drawing of a Before phase.</summary>
        bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
    }
}
