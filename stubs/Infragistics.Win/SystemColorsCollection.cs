// Stand-in for the Infragistics.Win system colours: the named system colours.
namespace Infragistics.Win
{
    public class SystemColorsCollection : ColorsCollectionBase
    {
        public SystemColorsCollection() : base(true) { }
    }
}
