namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Occurs after the <see cref="UltraTabControl"/> tab strip has been scrolled.
	/// </summary>
	public delegate void TabScrolledEventHandler( object sender, TabScrolledEventArgs e );

	/// <summary>
	/// Occurs before the <see cref="UltraTabControl"/> tab strip has been scrolled.
	/// </summary>
	public delegate void TabScrollingEventHandler( object sender, TabScrollingEventArgs e );
}
