// Stand-in for the CRM desktop program's field control contract: a control of a detail view bound to one field of the current record.
using Act.Framework.MutableEntities;

namespace Act.UI
{
    public interface IExtendedMutableEntityFieldBoundControl
    {
        MutableEntityFieldDescriptor FieldDescriptor { get; }
    }
}
