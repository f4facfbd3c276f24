namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Interface that must be implemented by DockingAreaPanes.
	/// </summary>
	public interface IDockingArea
	{
		/// <summary>
		/// Gets the priority level of the DockingAreaPane
		/// </summary>
		int		PriorityLevel	{ get;}
	}
	}
