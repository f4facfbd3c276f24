namespace Resources2
{
    /// <summary>
    /// The caption of the plug-in's message boxes: the plug-in assembly's name, read once.
    /// </summary>
    internal static class ResourceLoader
    {
        private static string cachedValue;

        internal static string CachedValue => cachedValue ?? (cachedValue = typeof(ResourceLoader).Assembly.GetName().Name);
    }
}
