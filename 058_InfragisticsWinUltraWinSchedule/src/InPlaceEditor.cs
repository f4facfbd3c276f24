/*
 * Takes over WM_KEYDOWN, WM_KEYUP and WM_CHAR for Tab, Escape and Enter, but only when
 * UsesInputKey accepts the key. In multiline mode with AcceptsReturn set, for example, Enter
 * passes through as ordinary text. On key down, such a key goes first to dialog-key processing if
 * ShouldProcessDialogKey allows it. If that consumes the key, its character is remembered so the
 * matching WM_CHAR is swallowed. Otherwise key preview runs, and then a KeyDown, KeyPress or KeyUp
 * event is raised, which the base class forwards to the owner when there is one. All other keys
 * fall through to the base processing unchanged.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;
using Act.Shared.Diagnostics;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// In-place editor that intercepts dialog keys such as Enter, Escape and Tab.
	/// </summary>
	[ToolboxItem( false )]
	internal class InPlaceEditor : InPlaceEditorBase
	{
		/// <summary>
		/// Character of the key that dialog processing consumed on the last WM_KEYDOWN, with '\0'
		/// meaning none. It lets the WM_CHAR that follows for the same key be dropped, so the key
		/// is not handled twice.
		/// </summary>
		private char lastProcessedDialogKeyChar = '\0';
	
		#region Constructor

		public InPlaceEditor( UltraScheduleControlBase control ) 
            : base(control)
		{

		}

		#endregion // Constructor

		#region ProcessKeyMessage

		protected override bool ProcessKeyMessage( ref Message msg )
		{
			bool processed = false;

			switch ( msg.Msg )
			{
				case ( int ) NativeWindowMethods.WindowMessages.WM_KEYDOWN:
				case ( int ) NativeWindowMethods.WindowMessages.WM_KEYUP:
				case ( int ) NativeWindowMethods.WindowMessages.WM_CHAR:
				{
					if ( msg.Msg == (int) NativeWindowMethods.WindowMessages.WM_KEYDOWN )
					{	
						// Each new key down clears the marker, so a stale value from an earlier
						// key cannot swallow an unrelated WM_CHAR.
						this.lastProcessedDialogKeyChar = '\0';
						Keys keyData = Keys.None;

						// If the key data is not a navigational key then process it as a regular key.
						// Otherwise process it as an accelerator key.
						//
						if ( ! this.GetKeyDataFromIntPtr( msg.WParam, out keyData ) )
							return base.ProcessKeyMessage( ref msg );

						// Example: when Escape is pressed and ProcessDialogKey returns true,
						// WParam 27 is stored as char 27 and the message ends here.
						if ( this.ShouldProcessDialogKey( keyData ) && this.ProcessDialogKey( keyData ) )
						{
							this.lastProcessedDialogKeyChar = (char)(int)msg.WParam;
							return true;
						}

						// Returning true even when no handler ran keeps the base text box from
						// also acting on the key.
						processed = this.ProcessKeyPreview( ref msg );
						if ( ! processed )
							this.OnKeyDown ( this.CreateKeyEventArgs( keyData ) );
						

						return true;
					}
					else if ( msg.Msg == (int) NativeWindowMethods.WindowMessages.WM_CHAR )
					{
						char keyChar = '\0';

						// If the key char is not a navigational key then process it as a regular key.
						// Otherwise process it as an accelerator key.
						//
						if ( ! this.GetCharFromIntPtr( msg.WParam, out keyChar ) )
							return base.ProcessKeyMessage( ref msg );

						// This WM_CHAR belongs to a key already consumed as a dialog key, so it is
						// swallowed and the marker reset.
						if ( this.lastProcessedDialogKeyChar == keyChar )
						{
							this.lastProcessedDialogKeyChar = '\0';
							return true;
						}

						this.lastProcessedDialogKeyChar = '\0';

						processed = this.ProcessKeyPreview( ref msg );

						if ( !processed )
						{
							this.OnKeyPress( new KeyPressEventArgs( keyChar ) );
						}
						return true;
					}
					else if ( msg.Msg == (int) NativeWindowMethods.WindowMessages.WM_KEYUP )
					{
						// Clearing here means a WM_CHAR arriving after key up is no longer
						// suppressed.
						this.lastProcessedDialogKeyChar = '\0';
						Keys keyData = Keys.None;

						// If the key data is not a navigational key then process it as a regular key.
						// Otherwise process it as an accelerator key.
						//
						if ( ! this.GetKeyDataFromIntPtr( msg.WParam, out keyData ) )
							return base.ProcessKeyMessage( ref msg );

						processed = this.ProcessKeyPreview( ref msg );

						if ( !processed )
						{
							this.OnKeyUp ( this.CreateKeyEventArgs( keyData ) );
						}

						return true;
					}

					break;
				}
			}

			return base.ProcessKeyMessage( ref msg );
		}


		#endregion // ProcessKeyMessage

		#region GetKeyDataFromIntPtr

		private bool GetKeyDataFromIntPtr( IntPtr val, out Keys keyData )
		{
			// WParam holds the virtual-key code, and Enter and Return share the value 13. The
			// result is true only when UsesInputKey accepts the key, so Tab in multiline mode with
			// AcceptsTab set goes to the base.
			if ( val == (IntPtr)( (int)Keys.Tab ) )
			{
				keyData = Keys.Tab;
				return this.UsesInputKey( keyData );
			}
			else if ( val == (IntPtr)( (int)Keys.Escape ) )
			{
				keyData = Keys.Escape;
				return this.UsesInputKey( keyData );
			}
			if ( val == (IntPtr)( (int)Keys.Enter ) )
			{
				keyData = Keys.Return;
				return this.UsesInputKey( keyData );
			}
			else
			{
				keyData = Keys.None;
				return false;
			}
		}

		#endregion // GetKeyDataFromIntPtr

		#region GetCharFromIntPtr

		private bool GetCharFromIntPtr( IntPtr val, out char keyChar )
		{
			// For Tab, Escape and Enter the WM_CHAR character code equals the virtual-key code (9,
			// 27, 13), so the same Keys values serve for the comparison.
			if ( val == (IntPtr)( (int)Keys.Tab ) || val == (IntPtr)( (int)Keys.Escape ) || val == (IntPtr)( (int)Keys.Enter ) )
			{
				Keys keyData = Keys.None;
				if ( ! this.GetKeyDataFromIntPtr( val, out keyData ) )
				{
					keyChar = '\0';
					return false;
				}

				keyChar = (char)(int)val;
				return true;
			}
			else
			{
				keyChar = '\0';
				return false;
			}
		}

		#endregion // GetCharFromIntPtr

		#region IsNavigationalKey

		private bool IsNavigationalKey( Keys keyData )
		{
			if ( keyData == Keys.Tab ||
				keyData == Keys.None ||
				keyData == Keys.Right ||
				keyData == Keys.Left )
				return true;
			return false;
		}

		#endregion // IsNavigationalKey

		#region ShouldProcessDialogKey

		private bool ShouldProcessDialogKey( Keys keyData )
		{
			// Without an owner, navigational keys such as Tab stay out of dialog processing; with
			// an owner, the owner decides.
			if ( null == this.owner )
				return ! this.IsNavigationalKey( keyData );

			return this.owner.ShouldProcessDialogKey( keyData );
		}

		#endregion // ShouldProcessDialogKey

		#region CreateKeyEventArgs

		private System.Windows.Forms.KeyEventArgs CreateKeyEventArgs( System.Windows.Forms.Keys keyData )
		{
			// Only the Control, Shift and Alt bits of the current modifier state are added, so
			// Shift+Tab reaches handlers as Keys.Tab | Keys.Shift.
			keyData |= System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control;
			keyData |= System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift;
			keyData |= System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt;
			return new System.Windows.Forms.KeyEventArgs( keyData );
		}

		#endregion // CreateKeyEventArgs
	}
}
