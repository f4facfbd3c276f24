// Stand-in for the Infragistics.Shared keyed sub-object interface: an object found by key in a keyed collection.
namespace Infragistics.Shared
{
    public interface IKeyedSubObject
    {
        string Key { get; set; }
    }
}
