using System;
using System.Security.Permissions;

using Infragistics.Win;

using Infragistics.Shared;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using Act.Shared.Diagnostics;

namespace Infragistics.Win
{
	/// <summary>
	/// Specialized button ui element for use as the actionButton UIElement
	/// </summary>
	public class DropDownButtonUIElement : ButtonUIElementBase
	{
		/// <summary>
		/// Initializes a new <see cref="DropDownButtonUIElement"/>.
		/// </summary>
		/// <param name="parent">Parent of the new ui element.</param>
		public DropDownButtonUIElement( UIElement parent )
			: base( parent )
		{
		}

		#region DrawImageBackground

		/// <summary>
		/// Draws the background for an image embedded in the button.
		/// </summary>
		/// <param name="drawParams"><see cref="UIElementDrawParams"/> that contain information to help draw the element.</param>
		/// <remarks>
		/// <para class="body">This element draws no image background.</para>
		/// </remarks>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
		}

		#endregion // DrawImageBackground
		/// <summary>
		/// draws a pressed ActionButton
		/// </summary>
		public void DrawPressedButton()
		{
			// Shows the pressed look for a fixed 50 ms by blocking the calling thread, then
			// returns the button to its normal state.
			this.buttonStateValue = UIElementButtonState.MouseDownAndOver;
			this.DirtyChildElements( true );
			System.Threading.Thread.Sleep( 50 );
			this.ResetButtonState();

		}
		#region DrawFocus

		/// <summary>
		/// Draws no focus for this element.
		/// </summary>
		/// <param name="drawParams"><see cref="UIElementDrawParams"/> that contain information to help draw the element.</param>
		protected override void DrawFocus( ref UIElementDrawParams drawParams )
		{
		}

		#endregion DrawFocus

		#region OnMouseDown

		/// <summary> Called when a mouse button is pressed inside this element.</summary>
		/// <param name="e">System Mouse Event arguments.</param>
		/// <param name="adjustableArea"><b>True</b> if the mouse is over an area where borders are drawn.</param>
		/// <param name="captureMouseForElement">If applicable specify the element that should receive mouse capture.</param>
		/// <remarks>
		/// <para class="body">
		/// A left click focuses the owning control and fires the click event.
		/// </para>
		/// </remarks>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// A disabled button swallows every mouse button and never reaches the base handling.
			if ( !this.Enabled )return false;
			if ( e.Button != System.Windows.Forms.MouseButtons.Left )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			ControlUIElementBase ctrlElement = this.ControlElement;
			// Without an owning control there is nothing to focus, so the click is not fired
			// either.
			if ( ctrlElement == null || ctrlElement.Control == null )
				return false;

			if ( ctrlElement.Control.CanSelect )
			{
				try
				{
					// The assert is made only when the control's type shares this assembly's
					// public key, so focus is raised with AllWindows rights just for controls from
					// the same signer; other controls call Focus under the caller's own
					// permissions.
					UIPermission uiPermission = null;
					if ( DisposableObject.HasSamePublicKey( ctrlElement.Control.GetType() ) )
					{
						uiPermission = new UIPermission( UIPermissionWindow.AllWindows );
						uiPermission.Assert();
					}
					ctrlElement.Control.Focus(); 
					// RevertAssert runs only after a successful Focus; if Focus throws, the catch
					// below handles the exception and the revert is skipped.
					if ( uiPermission != null )
						UIPermission.RevertAssert();
				}
				catch ( Exception ex )
				{
					Act.Shared.Diagnostics.Trace.WriteLine( ex, TraceCategory.Combo, TraceLevel.Info );
				}
			}

			// The click fires after the focus attempt, so handlers see the owning control already
			// focused when that succeeded.
			this.FireClickEvent();
			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		#endregion // OnMouseDown

		#region DrawForeground

		/// <summary>
		/// Draws the foreground contents of the button ui element.
		/// </summary>
		/// <param name="drawParams"><see cref="UIElementDrawParams"/> that contain information to help draw the element.</param>
		/// <remarks>
		/// <para class="body">The foreground is drawn after the background, border, and any embedded image. This element draws a down arrow indicator over its whole rectangle.</para>
		/// </remarks>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			drawParams.DrawArrowIndicator( ScrollButton.Down, this.Rect, this.Rect.Size, this.ButtonState, this.ButtonStyle, this.ButtonType, true, false );
		}

		#endregion // DrawForeground

		#region DrawTheme

		/// <summary>
		/// Draws the button ui element using the themed combo box button drawing.
		/// </summary>
		/// <param name="drawParams"><see cref="UIElementDrawParams"/> that contain information to help draw the element.</param>
		/// <returns><b>True</b> if the theme drew the complete ui element.</returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			// The result decides whether the theme drew the whole element; when it is false the
			// normal background and arrow drawing is used.
			return XPThemes.ComboBox.DrawComboButton( ref drawParams, this.Rect, drawParams.InvalidRect, this.ButtonState );
		}

		#endregion // DrawTheme
	}
}
