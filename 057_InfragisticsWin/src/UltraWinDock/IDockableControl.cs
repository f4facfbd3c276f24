namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// An interface that must be implemented by ContainerControls that can be docked within forms with an UltraWinDock component.
	/// It also provides the ability for a container to disable docking dynamically.
	/// </summary>
	public interface IDockableControl
	{
		/// <summary>
		/// Gets a value indicating whether docking is allowed.
		/// </summary>
		bool	AllowDocking			{ get; }
	}
}
