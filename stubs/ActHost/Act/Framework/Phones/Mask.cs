// Stand-in for the CRM SDK's phone mask: how a country's numbers are written ('#' a digit).
namespace Act.Framework.Phones
{
    public class Mask
    {
        public Mask() : this("") { }

        internal Mask(string pattern)
        {
            Pattern = pattern;
        }

        public string Pattern { get; }

        public override string ToString() => Pattern;
    }
}
