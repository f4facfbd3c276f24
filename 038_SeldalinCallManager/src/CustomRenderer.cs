// The flat look of the plug-in's tool strips: the professional renderer without the strip's border line.
using System.Windows.Forms;

namespace Seldalin.CallManager
{
    public class CustomRenderer : ToolStripProfessionalRenderer
    {
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }
}
