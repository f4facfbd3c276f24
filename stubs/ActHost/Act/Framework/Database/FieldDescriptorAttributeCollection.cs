// Stand-in for the CRM SDK's properties of a field definition, by kind of property.
using System.Collections.Generic;

namespace Act.Framework.Database
{
    public class FieldDescriptorAttributeCollection : Dictionary<FieldProperty, FieldDescriptorAttribute>
    {
        public bool Contains(FieldProperty property) => ContainsKey(property);
    }
}
