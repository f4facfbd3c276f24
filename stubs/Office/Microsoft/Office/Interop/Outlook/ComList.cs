// Stand-in for the shape of Outlook's COM collections: a 1-based, in-memory list that the collection stand-ins build on.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    internal class ComList<T> : IEnumerable
    {
        internal readonly List<T> List = new List<T>();

        public int Count => List.Count;

        public T this[object Index]
        {
            get
            {
                int i = System.Convert.ToInt32(Index);
                if (i < 1 || i > List.Count) throw new COMException("Array index out of bounds.");
                return List[i - 1];
            }
        }

        // Enumerates a copy, so handlers may change the list while a caller walks it.
        public IEnumerator GetEnumerator() => new List<T>(List).GetEnumerator();
    }
}
