// Stand-in for the Infragistics.Win interface for a control that has a main UI element.
namespace Infragistics.Win
{
    public interface IUltraControlElement
    {
        ControlUIElementBase MainUIElement { get; }
    }
}
