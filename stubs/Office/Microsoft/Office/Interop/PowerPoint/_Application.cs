// Stand-in for the PowerPoint application (Microsoft.Office.Interop.PowerPoint._Application); ApplicationClass is the in-memory one.
namespace Microsoft.Office.Interop.PowerPoint
{
    public interface _Application
    {
        string Name { get; }

        Presentation ActivePresentation { get; }
    }
}
