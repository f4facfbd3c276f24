/*
 * Redirects ComponentResourceManager in this namespace to the Act localization implementation.
 */
namespace System.ComponentModel
{
    internal class ComponentResourceManager : Act.Shared.Localization.ComponentResourceManager
    {
        public ComponentResourceManager(Type type) : base(type)
        {
        }
    }
}
