// Stand-in for the Infragistics.Win scroll button types editor: the property grid edits the flags as a drop-down of values.
using System.ComponentModel;
using System.Drawing.Design;

namespace Infragistics.Win.UltraWinTabs.Design
{
    public class ScrollButtonTypesUITypeEditor : UITypeEditor
    {
    }
}
