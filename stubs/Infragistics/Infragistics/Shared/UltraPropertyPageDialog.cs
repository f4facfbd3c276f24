// Stand-in for the Infragistics.Shared custom property page: a dialog with a property grid on the control.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Shared
{
    public class UltraPropertyPageDialog : Form
    {
        public UltraPropertyPageDialog(object component)
        {
            this.Text = component.GetType().Name;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(360, 420);
            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            grid.SelectedObject = component;
            this.Controls.Add(grid);
        }
    }
}
