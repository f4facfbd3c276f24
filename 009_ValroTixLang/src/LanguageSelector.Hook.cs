// aw is a stand-in for the obfuscator's per-instance hook, which the constructor calls: there is nothing to set up here.
namespace ValroTix.Lang
{
    public partial class LanguageSelector
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void aw(object instance)
        {
        }
    }
}
