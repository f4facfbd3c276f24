// Stand-in for a Word document's variables: an in-memory list, indexed by position or name.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    internal sealed class VariablesObject : Variables
    {
        private readonly List<Variable> list = new List<Variable>();

        public int Count => list.Count;

        public Variable this[object Index]
        {
            get
            {
                if (Index is string name)
                    return list.Find(v => v.Name == name) ?? throw new COMException("Object has been deleted.");
                return list[System.Convert.ToInt32(Index) - 1];
            }
        }

        public Variable Add(string Name, ref object Value)
        {
            var v = new VariableObject { Name = Name, Value = System.Convert.ToString(Value) };
            list.Add(v);
            return v;
        }

        public IEnumerator GetEnumerator() => list.GetEnumerator();

        private sealed class VariableObject : Variable
        {
            public string Name { get; set; }

            public string Value { get; set; }
        }
    }
}
