#region Using directives

using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Win.Design;

#endregion Using directives


namespace Infragistics.Win
{
	/// <summary>
	/// The DateTimeEditorDropDownButtonUIElement class is the drop-down button user interface element class of a date/time editor.
	/// </summary>
	public class DateTimeEditorDropDownButtonUIElement : EditorWithComboDropDownButtonUIElement
	{
        /// <summary>
        /// The editor element that owns this button, used for raising events and for edit-mode
        /// calls.
        /// </summary>
        private EmbeddableUIElementBase editorElement;

		/// <summary>
		/// Creates a new instance of the DateTimeEditorDropDownButtonUIElement.
		/// </summary>
		/// <param name="parentElement">The parent element.</param>
		/// <remarks>
		/// <para class="body">This class represents a user interface element used to embed a drop-down button within a parent element.</para>
		/// </remarks>
		public DateTimeEditorDropDownButtonUIElement( EmbeddableUIElementBase parentElement )
			: base(parentElement)
        {
            this.editorElement = parentElement;
		}

		/// <summary>
		/// Invoked when a mouse button is pressed.
		/// </summary>
		/// <param name="e">The mouse event arguments</param>
		/// <param name="adjustableArea">Indicates whether the mouse was over an adjustable area.</param>
		/// <param name="captureMouseForElement"> This is the mouse capture element that will be set in the out parameter if the return value is false.</param>
		/// <returns>Returns true if the this element or one if its child elements handled the mouse down action. In this case the processing for the mouse down action will stop.</returns>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			bool handled = false;

            // The event is raised first, and its result is what every left-button path returns.
            handled = this.editorElement.RaiseMouseDownEvent( this, e, true);

			if ( e.Button == MouseButtons.Left )
			{
				DateTimeEditor editor = this.editorElement.Editor as DateTimeEditor;

                if ( ! editor.IsInEditMode &&
                     this.editorElement.Owner.EnterEditModeOnClick( this.editorElement.OwnerContext))
				{
					// Entering edit mode can fail, for example when the owner cancels it, and then
					// no drop-down is attempted.
					editor.EnterEditMode( this.editorElement );

					if ( ! editor.IsInEditMode )
						return handled;
				}

				if ( editor.IsInEditMode )
				{
					// If the editor is already in edit mode, we could be on a cell element that was the one in edit mode, 
					// so just drop down.  But it could also be on another cell.  In that case, we cannot immediately 
					// drop the combo down because we will not be the element in edit mode and the combo will misbehave.  
					// To fix this, cause the element to enter edit mode.  This will cause focus to move away from the 
					// element in edit mode and exit edit mode.  Then the dropdown would need to be dropped down.  
					// Instead of doing that, just let the user drop the combo down again.
					//
					if ( this.editorElement == editor.ElementBeingEdited)
					{
						// When focus cannot be moved to the control, edit mode is exited instead
						// of dropping down onto an element without focus.
						Control control = this.editorElement.Owner.GetControl( this.editorElement.OwnerContext );

						if ( control != null && ! control.Focus())
							editor.ExitEditMode( true, true );
                    }         

					// Checked again because the focus step above may have exited edit mode.
					if ( editor.IsInEditMode && this.editorElement == editor.ElementBeingEdited )
						editor.DropDown();

					return handled;
				}
				else
					return handled;
			}
			else
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}
	}
}
