// Stand-in for the CRM SDK's field definitions of a record type (a read-only collection).
using System.Collections;
using System.Collections.Generic;

namespace Act.Framework.Database
{
    public class FieldDescriptorCollection : ReadOnlyCollectionBase, IEnumerable<FieldDescriptor>
    {
        internal FieldDescriptorCollection(IEnumerable<FieldDescriptor> fields)
        {
            foreach (FieldDescriptor field in fields) InnerList.Add(field);
        }

        public FieldDescriptor this[int index] => (FieldDescriptor)InnerList[index];

        public new IEnumerator<FieldDescriptor> GetEnumerator()
        {
            foreach (FieldDescriptor field in InnerList) yield return field;
        }
    }
}
