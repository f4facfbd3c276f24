// Stand-in for an open PowerPoint presentation: its name, in memory.
namespace Microsoft.Office.Interop.PowerPoint
{
    internal sealed class PresentationObject : Presentation
    {
        internal PresentationObject(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public string FullName => Name;
    }
}
