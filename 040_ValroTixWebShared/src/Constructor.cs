// Stand-in for the obfuscator's constructor hook that FwkHelper and LayoutHelperObject call: nothing to do here.
namespace ValroTix.Web.Shared
{
    public sealed partial class FwkHelper
    {
        private static void Constructor(FwkHelper instance)
        {
        }
    }

    public partial class LayoutHelperObject
    {
        private static void Constructor(LayoutHelperObject instance)
        {
        }
    }
}
