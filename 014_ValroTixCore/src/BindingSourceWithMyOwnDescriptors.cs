/*
 * Exposes list item properties taken from the static type T rather than from the items the binding
 * source holds. Bound controls therefore see the same columns even when the list is empty.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ValroTix.Core
{
    public class BindingSourceWithMyOwnDescriptors<T> : BindingSource, ITypedList
    {
        private object dataSource;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            // The current data source is recorded before the descriptors are built, every time the list
            // properties are requested.
            dataSource = DataSource;
            PropertyDescriptorCollection allProperties;
            // The list accessors argument is never consulted, so nested list paths get T's
            // properties as well.
            allProperties = TypeDescriptor.GetProperties(typeof(T));
            PropertyDescriptorCollection properties;
            // Each call fills a new collection, so callers get their own collection rather than
            // the one TypeDescriptor returned.
            properties = new PropertyDescriptorCollection((PropertyDescriptor[])null);
            foreach (PropertyDescriptor propertyDescriptor in allProperties)
            {
                properties.Add(propertyDescriptor);
            }
            return properties;
        }
    }
}
