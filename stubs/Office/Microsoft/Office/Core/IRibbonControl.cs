// Stand-in for Office's ribbon control (Microsoft.Office.Core.IRibbonControl), passed to every ribbon callback.
namespace Microsoft.Office.Core
{
    public interface IRibbonControl
    {
        string Id { get; }

        object Context { get; }

        string Tag { get; }
    }
}
