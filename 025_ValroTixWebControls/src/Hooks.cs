// The obfuscator's instance hooks that constructors of 025's classes call (Bootstrapper's igo, Debug's sh, RangeCounter's
// InitializeInstance): nothing to do here.
namespace Bootstrap
{
    internal partial class Bootstrapper
    {
        private static void igo(Bootstrapper instance)
        {
        }
    }
}

namespace ValroTix.Web.Controls
{
    public partial class Debug
    {
        private static void sh(Debug page)
        {
        }
    }
}

namespace Counters
{
    internal partial class RangeCounter
    {
        private static void InitializeInstance(RangeCounter instance)
        {
        }
    }
}
