/*
 * Builds the About dialog from its designer-generated layout.
 */
using System.Windows.Forms;


namespace ColorCoordinator
{
	public partial class FormAbout : Form
	{
		public FormAbout(string pathRepo)
		{
			this.InitializeComponent();
		}
	}
}
