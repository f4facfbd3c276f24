using System.IO;
using System.Reflection;

namespace ValroTix.Shared.Const
{
    /// <summary>Where the add-on's program files are.</summary>
    public static class AssemblyExtensions
    {
        /// <summary>The folder of the assembly's file.</summary>
        public static string GetApss(this Assembly assembly)
        {
            return Path.GetDirectoryName(assembly.Location);
        }
    }
}
