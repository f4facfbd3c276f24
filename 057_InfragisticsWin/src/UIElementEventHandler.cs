namespace Infragistics.Win
{
	/// <summary>
	/// A delegate for handling a UIElement event.
	/// </summary>
	public delegate void UIElementEventHandler( object sender, UIElementEventArgs e ) ;
}
