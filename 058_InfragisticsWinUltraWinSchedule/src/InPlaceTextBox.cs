using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;
using Infragistics.Shared;
using Act.Shared.Diagnostics;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Specialized version of the InPlaceTextBoxBase class which performs
	/// dialog processing.
	/// </summary>
	[ToolboxItem( false )]
	internal class InPlaceTextBox : InPlaceTextBoxBase
	{
		/// <summary>
		/// This holds the WParam of an Escape or Enter consumed on WM_KEYDOWN, so the WM_CHAR that
		/// follows is swallowed rather than typed. Every key message resets it first.
		/// </summary>
		private char lastProcessedDialogKeyChar = '\0';

		#region Constructor

		public InPlaceTextBox( IInPlaceTextBoxOwner owningControl ) 
            : base(owningControl)
		{
		}

		#endregion // Constructor

		#region ProcessKeyMessage

        /// <summary>
        /// Only Escape and Enter are intercepted here. Every other key message, and every message
        /// type other than keydown, keyup and char, goes to the base TextBox.
        /// </summary>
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
                        this.lastProcessedDialogKeyChar = '\0';
                        Keys keyData = Keys.None;

                        // If the key data is not a navigational key then process it as a regular key.
                        // Otherwise process it as an accelerator key.
                        //
                        if ( ! this.GetKeyDataFromIntPtr( msg.WParam, out keyData ) )
                            return base.ProcessKeyMessage( ref msg );

                        // The owner decides whether the key goes to ProcessDialogKey. Without an
                        // owner, Escape and Enter are never navigational, so they are always
                        // offered.
                        if ( this.ShouldProcessDialogKey( keyData ) && this.ProcessDialogKey( keyData ) )
                        {
                            this.lastProcessedDialogKeyChar = (char)(int)msg.WParam;
                            return true;
                        }

                        // This returns true even when no handler took the key, so the TextBox
                        // never beeps or acts on Escape or Enter itself.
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

                        // The character that pairs with a consumed dialog key is swallowed once,
                        // then the record is cleared.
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
                        // KeyUp is not offered as a dialog key. It only goes through key preview
                        // and then to OnKeyUp.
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

		// The tab key is not handled as appointment editing does not have multiple lines.
		//
		private bool GetKeyDataFromIntPtr( IntPtr val, out Keys keyData )
		{
			if ( val == (IntPtr)( (int)Keys.Escape ) )
			{
				keyData = Keys.Escape;
				return this.UsesInputKey( keyData );
			}
			else if ( val == (IntPtr)( (int)Keys.Enter ) )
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
			if ( val == (IntPtr)( (int)Keys.Escape ) || val == (IntPtr)( (int)Keys.Enter ) )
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

		/// <summary>
		/// Keys.None counts as navigational, so without an owner a key that resolves to None is
		/// never offered as a dialog key.
		/// </summary>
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
			if ( null == this.owner )
				return ! this.IsNavigationalKey( keyData );

			return this.owner.ShouldProcessDialogKey( keyData );
		}

		#endregion // ShouldProcessDialogKey

		#region CreateKeyEventArgs

		/// <summary>
		/// The modifiers are read live from the keyboard. Holding Control while pressing Enter
		/// gives Keys.Return | Keys.Control.
		/// </summary>
		private System.Windows.Forms.KeyEventArgs CreateKeyEventArgs( System.Windows.Forms.Keys keyData )
		{
			keyData |= System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control;
			keyData |= System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift;
			keyData |= System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt;
			return new System.Windows.Forms.KeyEventArgs( keyData );
		}

		#endregion // CreateKeyEventArgs

		#region WndProc

		protected override void WndProc(ref Message msg)
		{
			// When the text box is clicked while it does not have focus,
			// take the focus and swallow the message.
			//
			if ( (int)NativeWindowMethods.WindowMessages.WM_LBUTTONDOWN == msg.Msg )
			{
				// A click on an unfocused box only takes focus and is swallowed, so that first
				// click does not place the caret.
				if ( !this.Focused )
				{
					try
					{
                        // These private embedded controls are a special case because they are created and destroyed at runtime as-
                        // needed. Therefore, they pose a special problem where the window can be destroyed asynchronously from a 
                        // procedure that was initiated by one of our embedded control methods. As such, we assert the permission
                        // for these controls in order to guarantee that our control logic can fully execute.
                        UIPermission uiPermission = null;
                        if ( DisposableObject.HasSamePublicKey( this.GetType() ) )
                        {
                            uiPermission = new UIPermission( UIPermissionWindow.AllWindows );
                            uiPermission.Assert();
                        }

						// Focus on the control when it is clicked.
						//
						this.Focus( );
					}
					catch ( Exception e )
					{
						Trace.WriteLine( e, TraceCategory.Schedule, System.Diagnostics.TraceLevel.Info );
					}
					// Returning here skips base.WndProc, so the TextBox never sees the mouse-down.
					return;
				}
			}
            else if ( msg.Msg == ( int )NativeWindowMethods.WindowMessages.WM_RBUTTONDOWN)
			{
				// The right button counts as the primary click only when the mouse buttons are
				// swapped. Otherwise it goes to the TextBox unchanged.
				if ( !this.Focused && SystemInformation.MouseButtonsSwapped )
				{
					try
					{
                        // These private embedded controls are a special case because they are created and destroyed at runtime as-
                        // needed. Therefore, they pose a special problem where the window can be destroyed asynchronously from a 
                        // procedure that was initiated by one of our embedded control methods. As such, we assert the permission
                        // for these controls in order to guarantee that our control logic can fully execute.
                        UIPermission uiPermission = null;
                        if ( DisposableObject.HasSamePublicKey( this.GetType() ) )
                        {
                            uiPermission = new UIPermission( UIPermissionWindow.AllWindows );
                            uiPermission.Assert();
                        }

						// Focus on the control when it is clicked.
						//
						this.Focus( );
					}
					catch ( Exception e )
					{
						Trace.WriteLine( e, TraceCategory.Schedule, System.Diagnostics.TraceLevel.Info );
					}
					return;
				}
			}
    	
			base.WndProc (ref msg);
		}

		#endregion // WndProc
	}
}
