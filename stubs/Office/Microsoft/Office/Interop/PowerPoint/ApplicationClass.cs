// Stand-in for PowerPoint itself: an in-memory application with one open presentation.
namespace Microsoft.Office.Interop.PowerPoint
{
    public class ApplicationClass : _Application
    {
        public string Name => "Microsoft PowerPoint";

        public Presentation ActivePresentation { get; } = new PresentationObject("Presentation1");
    }
}
