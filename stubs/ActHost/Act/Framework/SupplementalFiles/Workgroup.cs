// Stand-in for the CRM SDK's workgroup folder: the database's shared folder of supplemental files, here under the temp folder.
using System.IO;

namespace Act.Framework.SupplementalFiles
{
    public class Workgroup
    {
        internal Workgroup(string path)
        {
            Path = path;
        }

        public string Path { get; }

        /// <summary>The folder of one kind of supplemental file, made first when <paramref name="create"/> is true.</summary>
        public string GetTypePath(SupplementalType type, bool create)
        {
            string path = System.IO.Path.Combine(Path, type.ToString());
            if (create) Directory.CreateDirectory(path);
            return path;
        }
    }
}
