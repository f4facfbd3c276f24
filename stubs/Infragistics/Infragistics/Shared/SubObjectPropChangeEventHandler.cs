// Stand-in for the Infragistics.Shared sub-object handlers: a property change, and a disposal.
namespace Infragistics.Shared
{
    public delegate void SubObjectPropChangeEventHandler(PropChangeInfo propChange);

    public delegate void SubObjectDisposedEventHandler(SubObjectBase subObject);
}
