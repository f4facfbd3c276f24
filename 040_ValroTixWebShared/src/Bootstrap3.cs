/// <summary>
/// The static constructor calls Initialize, which calls ResourceLoader.EnsureHandlerRegistered, so
/// that call happens before the class is first used; Initialize can also be called directly.
/// </summary>
internal class Bootstrap3
{
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static Bootstrap3()
    {
        Initialize();
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void Initialize()
    {
        global::Embedded.ResourceLoader.EnsureHandlerRegistered();
    }
}
