/*
 * Handler signature for value list change events, taking a sender and a ValueListChangedEventArgs.
 */
namespace Infragistics.Win
{
	public delegate void ValueListChangedEventHandler( object sender, ValueListChangedEventArgs e );
}
