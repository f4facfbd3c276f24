// Stand-in for the Infragistics.Shared component designer: the plain designer of a non-visual Ultra component.
using System.ComponentModel.Design;

namespace Infragistics.Shared
{
    public class UltraComponentDesigner : ComponentDesigner
    {
    }
}
