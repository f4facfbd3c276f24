using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	#region CustomToggleButton

	/// <summary>
	/// A subclass of <b>ImageAndTextButtonUIElement</b> that has a <b>CheckState</b> property.
	/// </summary>
	public class CustomToggleButton : ImageAndTextButtonUIElement
	{
		#region Constructor

		/// <summary>
		/// Constructor for CustomToggleButton.
		/// </summary>
		/// <param name="parent">The parent UIElement</param>
		/// <param name="buttonType">Specifies the UIElementButtonType of the UIElement</param>
		public CustomToggleButton(Infragistics.Win.UIElement parent, UIElementButtonType buttonType) : base(parent, buttonType) {}

		#endregion Constructor
		#region ButtonStyle

		/// <summary>
		/// Indicates the current UIElementStyle of the button.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			// Always borderless, whatever style the base or appearance would choose.
			get
			{
				return UIElementButtonStyle.Borderless;
			}
		}
		#endregion ButtonStyle
		#region InitAppearance

		/// <summary>
		/// Resolves the default Appearance of the contained elements.
		/// </summary>
		/// <param name="appearance">An AppearanceData struct</param>
		/// <param name="requestedProps">An AppearancePropFlags enumeration</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The check editor resolves first, using hot-tracking state. The owner of the element
			// being edited then resolves with the same requested flags.
			this.CheckUIElement.CheckEditor.ResolveAppearance(ref appearance, ref requestedProps, this.IsMouseOver);

			// ElementBeingEdited is null when the editor is not editing, and then only the
			// editor's appearance applies.
			EmbeddableUIElementBase elem = this.CheckUIElement.CheckEditor.ElementBeingEdited;
			if(elem != null)
				elem.Owner.ResolveAppearance(elem.OwnerContext, ref appearance, ref requestedProps);
		}
		#endregion InitAppearance

		#region CheckUIElement

		/// <summary>
		/// Null when the parent is not an EmbeddableCheckUIElement. InitAppearance, OnMouseDown and
		/// OnCheckStateChange use it without checking.
		/// </summary>
		private EmbeddableCheckUIElement CheckUIElement
		{
			get
			{
				return this.parentElement as EmbeddableCheckUIElement;
			}
		}
		#endregion CheckUIElement

		#region OnMouseDown

		/// <summary>
		/// Called when the mouse button is pushed when the mouse is over this UIElement.
		/// </summary>
		/// <param name="e">A MouseEventArgs.</param>
		/// <param name="adjustableArea">Indicates whether the mouse down occurred over the UIElement.AdjustableArea</param>
		/// <param name="captureMouseForElement">Indicates that this UIElement would like to capture the mouse.</param>
		/// <returns>True if the event was handled in such a way that no other UIElement should handle the event.</returns>
		protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// Only the left button is handled. Other buttons fall through and return false.
			if ( e.Button == System.Windows.Forms.MouseButtons.Left )
			{
				// When the raised mouse-down event reports handled, true is returned so no other
				// element processes the click.
				if ( this.CheckUIElement.RaiseMouseDownEvent(this, e, false) )
				{
					// If the editor is in edit mode, we have to allow the default implementation of OnMouseDown
					// to continue. Otherwise, the button will appear to be unresponsive.
					if ( this.CheckUIElement.CheckEditor.IsInEditMode )
						base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

					return true;
				}
				
				// If the editor is in edit mode, we have to allow the default implementation of OnMouseDown
				// to continue. Otherwise, the button will appear to be unresponsive.
				if ( this.CheckUIElement.CheckEditor.IsInEditMode )
					base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
			}

			// Returning false lets other elements handle the click when the event was not handled
			// or the button was not left.
			return false;
		}
		#endregion OnMouseDown
		#region OnCheckStateChange

		/// <summary>
		/// Called when the Checkstate of the button changes
		/// </summary>
		protected override void OnCheckStateChange()
		{
			// The toggle does not keep its own state. Each check-state change advances the check
			// editor to its next state.
			this.CheckUIElement.CheckEditor.SetNextState();
		}
		#endregion OnCheckStateChange
		#region CustomToggleButtonHotkeyPreIElement

		/// <summary>
		/// Gets and sets the Rectangle Area of the element.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The base positions children first. The text settings below are then applied on every
			// layout pass.
			base.PositionChildElements();

			this.WrapText = true;

			// Without an EmbeddableCheckUIElement parent, the hotkey prefix setting is left as it
			// is.
			if ( this.CheckUIElement != null )
			{
				// The owner decides per context whether an ampersand is shown as an underlined
				// hotkey or hidden.
				bool showHotkeyPrefix = this.CheckUIElement.Owner.ShowHotkeyPrefix(this.CheckUIElement.OwnerContext);
				this.HotkeyPrefix = showHotkeyPrefix ? System.Drawing.Text.HotkeyPrefix.Show : System.Drawing.Text.HotkeyPrefix.None;
			}
		}
		#endregion CustomToggleButtonHotkeyPreIElement
	}
	#endregion CustomToggleButton
}
