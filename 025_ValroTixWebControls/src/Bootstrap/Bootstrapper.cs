/*
 * Loads resources once, when the type is first used, and passes each new instance to igo.
 */
using System.Runtime.CompilerServices;

namespace Bootstrap
{
    internal partial class Bootstrapper
    {
        private static bool primed;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Prime()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bootstrapper()
        {
            igo(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Bootstrapper()
        {
            Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
            Resources.ResourceLoader.EnsureLoaded();
        }
    }
}
