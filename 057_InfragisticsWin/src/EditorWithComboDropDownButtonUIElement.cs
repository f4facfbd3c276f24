using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// A dropdown button for an <see cref="EditorWithCombo" />
	/// </summary>
	/// <seealso cref="EditorWithComboUIElement"/>
	/// <seealso cref="EditorWithCombo"/>
	public class EditorWithComboDropDownButtonUIElement : EditorWithTextBaseDropDownButtonUIElement
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EditorWithComboDropDownButtonUIElement"/> class.
		/// </summary>
		/// <param name="parentElement">The element to contain this element.</param>
		/// <remarks>
		/// <p class="body">A <see cref="DropDownButton"/> should be created only the <see cref="GetElement" /> override in an <see cref="EditorWithTextBaseUIElement"/>. This ensures that it is correctly initialized and owned.</p>
		/// </remarks>
		public EditorWithComboDropDownButtonUIElement( EmbeddableUIElementBase parentElement ) : base(parentElement)
		{
		}
	}
}
