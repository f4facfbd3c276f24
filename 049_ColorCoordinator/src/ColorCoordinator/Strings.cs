using System.Resources;

namespace ColorCoordinator
{
    /// <summary>
    /// The main form's result messages (Strings.resx).
    /// </summary>
    internal static class Strings
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("ColorCoordinator.Strings", typeof(Strings).Assembly));

        private static string Get(string name) => ResourceManager.GetString(name);

        internal static string OK_Message_Fix => Get(nameof(OK_Message_Fix));
        internal static string OK_Message_FixWithCount => Get(nameof(OK_Message_FixWithCount));
        internal static string OK_Message_FixWithSingle => Get(nameof(OK_Message_FixWithSingle));
        internal static string OK_Message_NoActivityFound => Get(nameof(OK_Message_NoActivityFound));
        internal static string OK_Message_NoColorMappingsFound => Get(nameof(OK_Message_NoColorMappingsFound));
        internal static string OK_Message_Grant => Get(nameof(OK_Message_Grant));
        internal static string OK_Message_GrantWithSingle => Get(nameof(OK_Message_GrantWithSingle));
        internal static string OK_Message_GrantWithCount => Get(nameof(OK_Message_GrantWithCount));
    }
}
