// Stand-in for the CRM desktop program's splitter between a detail view's fields and the rest of the view.
using System.Windows.Forms;

namespace Act.UI.Widgets
{
    public class ThemedSplitter : Splitter
    {
    }
}
