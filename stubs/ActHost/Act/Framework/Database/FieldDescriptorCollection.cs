// Stand-in for the CRM SDK's field definitions of a record type.
using System.Collections.Generic;

namespace Act.Framework.Database
{
    public class FieldDescriptorCollection : List<FieldDescriptor>
    {
        internal FieldDescriptorCollection(IEnumerable<FieldDescriptor> fields) : base(fields) { }
    }
}
