using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
	/// <summary>
	/// A class that represents the textbox that is part of the combo.
	/// </summary>
	[ToolboxItem(false)]
	public class ComboTextBox : System.Windows.Forms.TextBox
	{
		#region Private Variables

		private UltraCalendarCombo combo;

		#endregion

		#region Win API

		private const int VK_F4 = 0x73;
		private const int VK_TAB = 0x9;
		private const int VK_PRIOR = 0x21;
		private const int VK_NEXT = 0x22;
		private const int VK_END = 0x23;
		private const int VK_HOME = 0x24;
		private const int VK_UP = 0x26;
		private const int VK_DOWN = 0x28;
		private const int VK_ESCAPE = 0x1B;
		private const int WM_KEYDOWN = 0x100;
		private const int WM_KEYUP = 0x101;
		private const int WM_CHAR = 0x102;
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_RBUTTONDOWN = 0x0204;

		private const int VK_LEFT = 0x25;
		private const int VK_RIGHT = 0x27;
		private const int VK_ENTER = 0xD;
		private const int WM_CONTEXTMENU = 0x7B;

		#endregion

		#region Constructor

		internal ComboTextBox(UltraCalendarCombo combo )
		{
			if ( combo == null )
				throw new ArgumentNullException();

			this.combo = combo;

			// AutoSize is off and there is no border so the combo alone controls the box's size
			// and frame.
			this.AutoSize			= false;
			this.BorderStyle		= BorderStyle.None;
			this.HideSelection		= true;
			this.MaxLength			= 0;
			this.Multiline			= false;
			this.TabStop			= false;
		}
		#endregion

		#region Overridden Methods

		#region OnClick

		/// <summary>
		/// Overrides OnClick().
		/// </summary>
        /// <param name="e"></param>
		protected override void OnClick( System.EventArgs e )
		{
			base.OnClick( e );
			this.combo.ForwardMessage( UltraCalendarCombo.ForwardableMessages.Click, e );
		}
		#endregion

		#region OnDoubleClick

		/// <summary>
		/// Overrides OnDoubleClick().
		/// </summary>
        /// <param name="e"></param>
		protected override void OnDoubleClick( System.EventArgs e )
		{
			base.OnDoubleClick( e );
			this.combo.ForwardMessage( UltraCalendarCombo.ForwardableMessages.DoubleClick, e );
		}
		#endregion

		#region OnKeyDown

		/// <summary>
		/// Overrides OnKeyDown().
		/// </summary>
        /// <param name="e"></param>
		protected override void OnKeyDown( System.Windows.Forms.KeyEventArgs e )
		{
			// We need to forward the message prior to processing it
			// so the user has an opportunity to supress it.
			//
			this.combo.ForwardMessage( UltraCalendarCombo.ForwardableMessages.KeyDown, e );
			// Call the base class processing after we've forwarded the event.
			//
			base.OnKeyDown( e );
		}
		#endregion

		#region OnKeyPress

		/// <summary>
		/// Overrides OnKeyPress().
		/// </summary>
        /// <param name="e"></param>
		protected override void OnKeyPress( System.Windows.Forms.KeyPressEventArgs e )
		{
			// We need to forward the message prior to processing it
			// so the user has an opportunity to supress it.
			//
			this.combo.ForwardMessage( UltraCalendarCombo.ForwardableMessages.KeyPress, e );
			// Call the base class processing after we've forwarded the event.
			//
			base.OnKeyPress( e );
		}
		#endregion

		#region OnKeyUp

		/// <summary>
		/// Overrides OnKeyUp().
		/// </summary>
        /// <param name="e"></param>
		protected override void OnKeyUp( System.Windows.Forms.KeyEventArgs e )
		{
			// We need to forward the message prior to processing it
			// so the user has an opportunity to supress it.
			//
			this.combo.ForwardMessage( UltraCalendarCombo.ForwardableMessages.KeyUp, e );
			// Call the base class processing after we've forwarded the event.
			//
			base.OnKeyUp( e );
		}
		#endregion

		#region OnTextChanged

		/// <summary>
		/// Overrides OnTextChanged().
		/// </summary>
        /// <param name="e"></param>
		protected override void OnTextChanged( EventArgs e )
		{
			base.OnTextChanged( e );
			this.combo.ForwardMessage( UltraCalendarCombo.ForwardableMessages.TextChanged, e);
		}
		#endregion

		#region OnMouseDown

		/// <summary>
		/// Overrides OnMouseDown().
		/// </summary>
        /// <param name="e"></param>
		protected override void OnMouseDown( System.Windows.Forms.MouseEventArgs e )
		{
			base.OnMouseDown( e );
			this.combo.ForwardMessage( UltraCalendarCombo.ForwardableMessages.MouseDown, this.ConvertTextMouseArgsToCombo( e ) );
		}
		#endregion

		#region OnMouseHover

		/// <summary>
		/// Overrides OnMouseHover().
		/// </summary>
        /// <param name="e"></param>
		protected override void OnMouseHover( System.EventArgs e )
		{
			base.OnMouseHover( e );
			this.combo.ForwardMessage( UltraCalendarCombo.ForwardableMessages.MouseHover, e );
		}
		#endregion

		#region OnMouseMove

		/// <summary>
		/// Overrides OnMouseMove().
		/// </summary>
        /// <param name="e"></param>
		protected override void OnMouseMove( System.Windows.Forms.MouseEventArgs e )
		{
			base.OnMouseMove( e );
			this.combo.ForwardMessage( UltraCalendarCombo.ForwardableMessages.MouseMove, this.ConvertTextMouseArgsToCombo( e ) );
		}
		#endregion

		#region OnMouseUp

		/// <summary>
		/// Overrides OnMouseUp().
		/// </summary>
        /// <param name="e"></param>
		protected override void OnMouseUp( System.Windows.Forms.MouseEventArgs e )
		{
			base.OnMouseUp( e );
			this.combo.ForwardMessage( UltraCalendarCombo.ForwardableMessages.MouseUp, this.ConvertTextMouseArgsToCombo( e ) );
		}
		#endregion

		#region OnMouseWheel

		/// <summary>
		/// Overrides OnMouseWheel().
		/// </summary>
        /// <param name="e"></param>
		protected override void OnMouseWheel( System.Windows.Forms.MouseEventArgs e )
		{
			base.OnMouseWheel( e );
			this.combo.ForwardMessage( UltraCalendarCombo.ForwardableMessages.MouseWheel, this.ConvertTextMouseArgsToCombo( e ) );
		}
		#endregion

		#region OnGotFocus

		/// <summary>
		/// Overrides OnGotFocus().
		/// </summary>
        /// <param name="e"></param>
		protected override void OnGotFocus( System.EventArgs e )
		{
			base.OnGotFocus(e);
			// Focus selects all text so typing replaces the whole date; the combo is then
			// repainted to show its focused state.
			this.SelectAll();

			if ( null != this.combo )
				this.combo.Invalidate( );
		}
		#endregion

		#region WndProc

		/// <summary>
		/// Overrides WndProc().
		/// </summary>
        /// <param name="msg"></param>
		protected override void WndProc( ref Message msg )
		{
			try
			{
				switch ( msg.Msg )
				{
					case WM_CONTEXTMENU : 
						// If the UseEditContextMenu is set to False, then don't let the context menus show.
						//
						if ( ! this.combo.UseEditContextMenu && null == this.ContextMenu )
							return;
						break;
					case WM_LBUTTONDOWN :
					case WM_RBUTTONDOWN :
						// Only a click while unfocused and not dropped down is swallowed here: it
						// gives the box focus and returns without calling base, so that first
						// click does not also place the caret or start a selection.
						if ( ! this.Focused && ! this.combo.DroppedDown )
						{
							try
							{
								UIPermission allWindowsPermission = null;
								
								// The AllWindows assert is made only when this type carries the
								// same public key as the shared assembly; otherwise Focus runs
								// under the caller's own permissions and any security failure is
								// traced, not thrown.
								if (DisposableObject.HasSamePublicKey(this.GetType()))
								{
									allWindowsPermission = new UIPermission(UIPermissionWindow.AllWindows);
									
									allWindowsPermission.Assert();
								}
								
								// Call Focus so the control gets focus.
								//
								this.Focus( );
							}
							catch ( Exception exc )
							{
								global::Act.Shared.Diagnostics.Trace.WriteLine( exc, global::Act.Shared.Diagnostics.TraceCategory.CombosAndGrids, System.Diagnostics.TraceLevel.Info );
							}
							// The message is consumed whether or not Focus succeeded.
							return;
						}
						break;
				}
			}
			catch ( Exception exc )
			{
				global::Act.Shared.Diagnostics.Trace.WriteLine( exc, global::Act.Shared.Diagnostics.TraceCategory.CombosAndGrids, System.Diagnostics.TraceLevel.Info );
            }

			base.WndProc( ref msg );
		}
		#endregion

		#region PreProcessMessage

		/// <summary>
		/// Overrides PreProcessMessage().
		/// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
		public override bool PreProcessMessage( ref System.Windows.Forms.Message msg )
		{
			if ( WM_KEYDOWN == msg.Msg )
			{
				Keys	keyCode;
				KeyEventArgs keyEventArgs ;

				int wParam = (int)msg.WParam;		// WParam stores the virtual key code.
				switch ( wParam )
				{
					// Tab is forwarded to the combo only when AllWindows can be asserted and
					// demanded; if that fails, returning false leaves Tab to normal processing.
					case VK_TAB :
						// Verify that the user has access to the Tab key.
						// This code fixes the issue where if the user doesn't have
						// all window permissions then in the VB sample app when the user
						// puts the focus into a combobox and presses Tab, the error is thrown
						//
						try
						{
							// Verify that we can mess with anything on the system.
							// This allows us to allow the default processing to occur, which
							// includes theming processing.
							UIPermission allWindowsPermission = new UIPermission(UIPermissionWindow.AllWindows);

							allWindowsPermission.Assert();

							// If we haven't thrown yet, then we have access to all
							// windows so assert we have access to all windows and
							// demand.
							//
							allWindowsPermission.Demand();
						}
						catch ( System.Security.SecurityException )
						{
							// If an exception is thrown, we need to default to the Base
							// processing.
							// If we don't then we will know to enter our message processing
							// loop because we are still bubbling up to this control and
							// we've already set it as asserted. We don't want to
							// bypass the default processing.
							//
							return false;
						}
						// From here Tab goes through the shared key-translation path below like
						// Enter and the rest.
						goto case VK_ENTER;
					// Keys other than Tab, Enter, Escape, Up, Down and F4 are left to normal
					// processing.
					default :
						// If we did not change the msg, then we do not want to break out of
						// the flow so we will go to the base object to continue the normal
						// processing of this message (which includes any theming processing)
						return base.PreProcessMessage( ref msg );
					case VK_ENTER :
					case VK_ESCAPE :
					case VK_UP :
					case VK_DOWN :
					case VK_F4 :
						wParam = (int)msg.WParam;		// WParam stores the virtual key code.
						// The Home, End, Left and Right cases cannot be reached from the outer
						// switch; they only keep the table complete.
						switch ( wParam )
						{
							case VK_HOME : keyCode = Keys.Home; break;
							case VK_END : keyCode = Keys.End; break;
							case VK_UP : keyCode = Keys.Up; break;
							case VK_DOWN : keyCode = Keys.Down; break;
							case VK_LEFT : keyCode = Keys.Left; break;
							case VK_RIGHT : keyCode = Keys.Right; break;
							case VK_ESCAPE : keyCode = Keys.Escape; break;
							case VK_F4 : keyCode = Keys.F4; break;
							case VK_TAB : keyCode = Keys.Tab; break;
							case VK_ENTER : keyCode = Keys.Return; break;
							default : keyCode = Keys.None; break;
						}
						if ( Keys.None == keyCode )
							return false;

						// Modifiers are read from the current keyboard state, so Shift+Tab reaches
						// the combo as Keys.Tab | Keys.Shift.
						keyCode |= Control.ModifierKeys;
						keyEventArgs = new System.Windows.Forms.KeyEventArgs( keyCode );
						this.combo.ForwardMessage( UltraCalendarCombo.ForwardableMessages.KeyDown, keyEventArgs );
						// Returning true marks the key as handled, so the text box never sees it
						// as a WM_KEYDOWN.
						return true;
				}
			}

			return base.PreProcessMessage( ref msg );
		}
		#endregion

		#region IsInputKey

		/// <summary>
		/// Overrides IsInputKey()
		/// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
		protected override bool IsInputKey( Keys keyData )
		{
			// These tests mask against Keys values that share bits (for example Up is 0x26 and
			// Down is 0x28), so other key codes can also pass; every key that passes is treated as
			// an input key.
			if ( ( keyData & Keys.Up ) == Keys.Up )
				return true;
			if ( ( keyData & Keys.Down ) == Keys.Down )
				return true;
			// Necessary for the focusing of the up/down buttons.
			//
			if ( ( keyData & Keys.Left ) == Keys.Left )
				return true;
			if ( ( keyData & Keys.Right ) == Keys.Right )
				return true;
			if ( ( keyData & Keys.F4 ) == Keys.F4 )
				return true;
			// Return key needs to be handled by the combo not the ComboTextBox.
			// Only way to do this is to return true here thereby deferring the
			// processing to the combo.
			//
			if ( ( keyData & Keys.Return ) == Keys.Return )
				return true;
			// Tab key needs to be handled by the combo not the ComboTextBox.
			// Only way to do this is to return true here thereby deferring the
			// processing to the combo.
			//
			if ( ( keyData & Keys.Tab ) == Keys.Tab )
				return true;

			return base.IsInputKey (keyData);
		}
		#endregion

		#endregion

		#region Private Methods
		private MouseEventArgs ConvertTextMouseArgsToCombo( MouseEventArgs e )
		{
			// PointToScreen and PointToClient return new points and leave their argument alone, so
			// their results are assigned to move location from text box to combo coordinates.
			Point location = new Point( e.X, e.Y);
			
			location = this.PointToScreen( location );
			location = this.combo.PointToClient( location );

			return new MouseEventArgs( e.Button, e.Clicks, location.X, location.Y, e.Delta );
		}
		#endregion
	}
}
