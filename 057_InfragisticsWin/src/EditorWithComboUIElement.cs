using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// A <see cref="UIElement"/> to display and interact with an <see cref="EditorWithCombo"/>.
	/// </summary>
	/// <seealso cref="EditorWithCombo"/>
	/// <seealso cref="DropDownButton"/>
	public class EditorWithComboUIElement : EditorWithTextAndDropDownUIElementBase
	{
		/// <summary>
		/// Kept as the concrete combo type so button alignment and default button appearance can be
		/// read from the combo editor without casting the base editor each time.
		/// </summary>
		private EditorWithCombo editorWithCombo;

		/// <summary>
		/// Initializes a new instance of the <see cref="EditorWithComboUIElement"/> class.
		/// </summary>
		/// <param name="parentElement">The element to contain this element.</param>
		/// <param name="owner">The owner of this element.</param>
		/// <param name="editor">The embeddable editor providing this element.</param>
		/// <param name="ownerContext">The context of the owner for which this element is being created.</param>
		/// <param name="includeEditElements">Whether the element should include elements for editing.</param>
		/// <param name="reserveSpaceForEditElements">Whether to generate space for the edit elements, even if <paramref name="includeEditElements"/>
		/// is <see langword="false"/>.</param>
		/// <param name="drawOuterBorders">Whether outer borders should be drawn.</param>
		/// <param name="isToolTip">Whether this is an element in a tooltip.</param>
		public EditorWithComboUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EditorWithCombo editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
			: base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
		{
			this.editorWithCombo = editor;
		}

		/// <summary>
		/// Creates a dropdown button element.
		/// </summary>
		/// <param name="oldElements">Elements to reuse.</param>
		protected override EditorWithTextBaseDropDownButtonUIElement CreateDropDownButton(UIElementsCollection oldElements)
		{
			// Reuses a drop-down button from the previous element collection when one of the exact
			// type exists, so repositioning does not create a new button element on every pass.
			EditorWithComboDropDownButtonUIElement ddbElement = (EditorWithComboDropDownButtonUIElement)UIElement.ExtractExistingElement(oldElements, typeof(EditorWithComboDropDownButtonUIElement), true);

			// Only when nothing reusable was found is a new button created, with this element as
			// its parent.
			if (ddbElement == null)
				ddbElement = new EditorWithComboDropDownButtonUIElement(this);

			return ddbElement;
		}

		/// <summary>
		/// Returns the alignment of the editbuttons for this element as determined by the EditorWithCombo or default behavior of the elment
		/// </summary>
		protected internal override ButtonAlignment ButtonAlignment
		{
			get
			{
				return this.editorWithCombo.ButtonAlignment;
			}
		}

		/// <summary>
		/// Applies the appearance that this ui element will use when the editor element is not in edit mode and it's associated elements are not drawn otherwise.
		/// </summary>
		/// <param name="appData">The current appearance data <see cref="AppearanceData"/></param>
		/// <param name="requestedProps">The requested props - <see cref="AppearancePropFlags"/></param>
		protected override void ApplyDefaultButtonAppearance(ref Infragistics.Win.AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			// The field is assigned from the constructor argument, so a null editor passed to the
			// constructor leaves the appearance data unchanged here.
			if( null != this.editorWithCombo )
			{
				this.editorWithCombo.ApplyDefaultButtonAppearance( ref appData, ref requestedProps );
			}
		}
	}
}
