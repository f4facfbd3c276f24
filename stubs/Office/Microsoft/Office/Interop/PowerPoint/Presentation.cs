// Stand-in for a PowerPoint presentation (Microsoft.Office.Interop.PowerPoint.Presentation).
namespace Microsoft.Office.Interop.PowerPoint
{
    public interface Presentation
    {
        string Name { get; }

        string FullName { get; }
    }
}
