// Stand-in for the Infragistics.Win web colours: the named colours that are not system colours.
namespace Infragistics.Win
{
    public class WebColorsCollection : ColorsCollectionBase
    {
        public WebColorsCollection() : base(false) { }
    }
}
