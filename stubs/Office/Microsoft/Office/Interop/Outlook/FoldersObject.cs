// Stand-in for the subfolders of an Outlook folder: an in-memory list, indexed by position or name.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    internal sealed class FoldersObject : ComList<MAPIFolder>, Folders
    {
        public new MAPIFolder this[object Index]
        {
            get
            {
                if (!(Index is string name)) return base[Index];
                foreach (MAPIFolder f in List)
                    if (string.Equals(f.Name, name, System.StringComparison.OrdinalIgnoreCase)) return f;
                throw new COMException("The attempted operation failed. An object could not be found.");
            }
        }

        internal FolderObject Add(FolderObject folder)
        {
            List.Add(folder);
            return folder;
        }
    }
}
