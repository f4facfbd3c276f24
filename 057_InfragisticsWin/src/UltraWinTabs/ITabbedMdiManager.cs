using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// ITabbedMdiManager Summary.
	/// </summary>
	public interface ITabbedMdiManager
	{
		/// <summary>
		/// Returns true if the UltraTabbedMdiManager is using and showing an UltraTabControl.
		/// </summary>
		bool Enabled{ get; set; }
		/// <summary>
		/// Read-only; gives the MDI parent form.
		/// </summary>
		Form MdiParent{ get; }
	}
}
