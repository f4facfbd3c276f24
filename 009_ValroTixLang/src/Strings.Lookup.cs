// GetResourceById is a stand-in for the hidden resource-name table (obfuscator lookup): it returns the number it is
// given as text ("#10100"), decodes nothing, so the properties that use it find no resource and return null.
namespace ValroTix.Lang {
    public partial class Strings {
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetResourceManager() {
            return ResourceManager;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetResourceString(object resourceManager, object name, object culture) {
            return ((global::System.Resources.ResourceManager)resourceManager).GetString((string)name, (global::System.Globalization.CultureInfo)culture);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetResourceById(int id) {
            return "#" + id;
        }
    }
}
