// Stand-in for the Infragistics.Win interface for a filter that adjusts the child elements an element creates.
namespace Infragistics.Win
{
    public interface IUIElementCreationFilter
    {
        /// <summary>True when the filter positioned the children itself.</summary>
        bool BeforeCreateChildElements(UIElement parent);

        void AfterCreateChildElements(UIElement parent);
    }
}
