using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;
using Act.Shared.Diagnostics;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Base class for the InPlaceTextBox class.
	/// </summary>
	[ToolboxItem( false )]
	internal class InPlaceTextBoxBase : System.Windows.Forms.TextBox
	{
		#region Private vars

		private IInPlaceTextBoxOwner owningControl;
		private object context;
		private bool selectTextOnGotFocus = true;
		private System.Drawing.Font overrideFont;

        protected ISilentTextBoxOwner owner;

		#endregion // Private vars

		#region Constructor

		/// <summary>
		/// owningControl must not be null, because the focus handlers call it without checking.
		/// </summary>
		public InPlaceTextBoxBase( IInPlaceTextBoxOwner owningControl ) : base()
		{
			this.owningControl = owningControl;
			this.owner = owningControl as ISilentTextBoxOwner;

			this.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.HideSelection = true;
			this.AutoSize = false;
		}

		#endregion // Constructor

		#region OnGotFocus

		protected override void OnGotFocus( EventArgs e )
		{
			// The base GotFocus runs only when the owner returns false, so handling by the owner
			// suppresses the GotFocus event.
			if ( !owningControl.OnGotFocus( ) )
				base.OnGotFocus (e);

			// The selection is set after the owner runs, so it takes effect whatever the owner did
			// with focus.
			if ( this.selectTextOnGotFocus )
			{
				this.SelectionStart = 0;
				this.SelectionLength = this.Text.Length;
			}
			else
			{
				this.SelectionLength = 0;
			}
		}

		#endregion // OnGotFocus

		#region OnLostFocus

		protected override void OnLostFocus( EventArgs e )
		{
			if ( !owningControl.OnLostFocus( ) )
				base.OnLostFocus (e);
		}

		#endregion // OnLostFocus

		#region OnDispose

		/// <summary>
		/// This is not an override of Dispose, so the owner must call it to release the cloned
		/// font.
		/// </summary>
		public void OnDispose()
		{
			if ( null != this.overrideFont )
				this.overrideFont.Dispose( );
		}

		#endregion // OnDispose

		#region OnKeyDown

		protected override void OnKeyDown( System.Windows.Forms.KeyEventArgs e )
		{
			// Let the owner handle the key if there is one.
			//
			if ( null != this.owner )
				this.owner.OnKeyDown( e );
			else
				base.OnKeyDown (e);
		}

		#endregion // OnKeyDown

		#region OnKeyPress

		protected override void OnKeyPress( System.Windows.Forms.KeyPressEventArgs e )
		{
			// Let the owner handle the key if there is one.
			//
			if ( null != this.owner )
				this.owner.OnKeyPress( e );
			else
				base.OnKeyPress (e);
		}

		#endregion // OnKeyPress

		#region OnKeyUp

		protected override void OnKeyUp( System.Windows.Forms.KeyEventArgs e )
		{
			// Let the owner handle the key if there is one.
			//
			if ( null != this.owner )
				this.owner.OnKeyUp( e );
			else
				base.OnKeyUp (e);
		}

		#endregion // OnKeyUp

		#region Properties

		#region Context

		public object Context
		{
			get
			{
				return this.context;
			}
			set
			{
				this.context = value;
			}
		}

		#endregion // Context

		#region SelectTextOnGotFocus

		public bool SelectTextOnGotFocus
		{
			get
			{
				return this.selectTextOnGotFocus;	
			}
			set
			{
				this.selectTextOnGotFocus = value;
			}
		}

		#endregion // SelectTextOnGotFocus

		#region Font

		public override System.Drawing.Font Font
		{
			get
			{
				return base.Font;
			}
			// The box owns its clone and the caller keeps ownership of the font it passes in. A
			// null value throws at Clone.
			set
			{
				// Dispose off the previously set font since a new 
				// one is being applied.
				//
				if ( null != this.overrideFont )
					this.overrideFont.Dispose( );
				
				//Clone the new font
				this.overrideFont = value.Clone( ) as Font;

				//Apply the font
				base.Font = this.overrideFont;
			}
		}
		#endregion // Font

		#endregion // Properties

		#region IsInputKey

		protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
		{
			if ( this.UsesInputKey( keyData ) )
			{
				return true;
			}

			return base.IsInputKey (keyData);
		}

		#endregion // IsInputKey

		#region UsesInputKey

		// We want certain keys to be treated as input keys 
		// so IsInputKey returns true. We want to do this
		// when in the edit mode so keys like Return are 
		// treated as input. This keeps us from having to
		// hook the keypreview events to handle the return
		// and escape keys.
		//
		protected bool UsesInputKey( System.Windows.Forms.Keys keyData )
		{
			// Tab is not included, so Tab keeps its normal focus-moving behaviour in this box.
			switch ( keyData )
			{
				case System.Windows.Forms.Keys.Return:
				case System.Windows.Forms.Keys.Escape:

					return true;
			}

			return false;
		}

		#endregion // UsesInputKey
	}
}
