// Stand-in for the Infragistics.Win value lists provider: an object that holds value lists and the control they belong to.
using System.Windows.Forms;

namespace Infragistics.Win
{
    public interface IValueListsCollectionProvider
    {
        Control Control { get; }
        ValueListsCollection ValueLists { get; }
    }
}
