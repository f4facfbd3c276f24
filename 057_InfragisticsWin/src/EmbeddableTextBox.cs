using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Act.Shared.Diagnostics;
using Trace = Act.Shared.Diagnostics.Trace;


namespace Infragistics.Win
{
    /// <summary>
    /// Embeddable version of the TextBox class. We need this version to use on embeddable cells, columns and header, it is an
    /// inplace editor.
    /// </summary>
    [ToolboxItem(false)]
    public class EmbeddableTextBox : TextBox
	{
		#region Private Members

		private EmbeddableUIElementBase owningElement = null;

		// If true disables leave notification.
		private bool disableOnLeave = false;

		// If true disables OnLeaveControl or OnLeaveNode processing of
		// owingElement.Editor.
		//
		private bool disableOwnerOnLeaveNotification = false;

        private bool disableOnTextChanged = false;

		private VAlign textVAlign = VAlign.Top;
		private HAlign textHAlign = HAlign.Left;

		// Dynamic Textbox resizing
		private EditorWithText owningEditor = null;

		private bool autoSizeEdit;
		private Size startSize = Size.Empty;
		private Size maxSize = Size.Empty;

		// Set to true whenever we believe a change has been made to the text
		// and that we should recalc the size of the edit textbox. Set back to
		// false after position
		private bool recalcAutoSize = false;

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Constructs a new EmbeddableTextBox. This textbox is not tied to an editor will always
		/// pad its text by 2 pixels on the left and right side.
		/// </summary>
		public EmbeddableTextBox()
		{
			this.InitializeDefaults();
		}

		/// <summary>
		/// Constructs a new EmbeddableTextBox. Used to tie this embeddable textbox to an editor. The
		/// textbox will notify the editor when certain events occur.
		/// </summary>
		/// <param name="owningEditor"></param>
		public EmbeddableTextBox( EditorWithText owningEditor )
		{
			this.InitializeDefaults();
			this.owningEditor = owningEditor;
		}

		private void InitializeDefaults()
		{
			this.WordWrap = false;
			this.ReadOnly = false;
			this.AutoSize = false;
			this.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.MaxLength = 0;
			this.Enabled = true;
			this.TextAlign = HorizontalAlignment.Left;
		}

		#endregion Constructor

		#region Overrides

		/// <summary>
		/// Keys that the base TextBox accepts, that the owner maps, or that the editor claims are
		/// all kept as input keys. Without an owning element nothing is treated as an input key.
		/// </summary>
		protected override bool IsInputKey( Keys keyData)
		{
			if ( this.OwningElement == null )
				return false;

			if ( base.IsInputKey( keyData ) )
				return true;

			if ( this.OwningElement.Owner.IsKeyMapped( keyData, this.OwningElement ) )
				return true;

			if ( this.OwningElement.Editor.IsInputKey( keyData ) )
				return true;

			return false;
		}

		protected override void OnEnter(EventArgs e)
		{
			// Before focus arrives the box takes the resolved appearance, including hot-tracking
			// state and themed alpha, and tells the owner that editing has entered.
			if ( this.owningElement == null )
				return;

			AppearanceData mergedAppData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor |
				AppearancePropFlags.FontName | AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign |
				AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline |
				AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize | AppearancePropFlags.ThemedElementAlpha | 
				AppearancePropFlags.Cursor;

			if ( this.owningElement != null && this.owningElement.Owner != null )
			{
				this.owningElement.Owner.ResolveAppearance( this.owningElement.OwnerContext,
					ref mergedAppData, ref flags, EmbeddableEditorArea.Text, this.owningElement.IsHotTracking );

				this.ApplyAppearance( mergedAppData );

				this.owningElement.Owner.OnEnterEditor( this.owningElement.Editor );
			}
		
			base.OnEnter (e);
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// Notify the owning editor of this embeddable
				// textbox that it has been disposed
				// This will normally occur after we finish using the
				// edit textbox
				//
				if ( this.owningEditor != null )
					this.owningEditor.OnEmbeddableTextBoxDisposed();
			}

			// Initiate base class dispose
			//
			base.Dispose( disposing );		
		}

		#endregion Overrides

		#region Public Methods

		/// <summary>
		/// Applies the appearance to this embeddable text box.
		/// </summary>
		/// <param name="appData">Appearance data.</param>
		public void ApplyAppearance( AppearanceData appData )
		{
			bool readOnly = false;
			bool drawOuterBorders = false;

			Control owningControl = null;

			EmbeddableElementDisplayStyle displayStyle = EmbeddableElementDisplayStyle.Standard;

			if ( this.owningElement != null && this.owningElement.Owner != null )
			{
				owningControl = this.owningElement.Owner.GetControl( this.owningElement.OwnerContext );

				readOnly = this.owningElement.Owner.IsReadOnly( this.owningElement.OwnerContext );

				displayStyle = this.owningElement.Owner.GetDisplayStyle( this.owningElement.OwnerContext );

				drawOuterBorders = this.owningElement.DrawOuterBorders;
			}

            // Set the text box based on the values of the AppearanceData
            //
            this.ForeColor = appData.ForeColor;

			// Transparent back colors are only accepted when the control style allows them.
			// Otherwise alpha is forced to 255, since setting a transparent color would throw.
			if ( this.GetStyle( System.Windows.Forms.ControlStyles.SupportsTransparentBackColor ) )
				this.BackColor = appData.BackColor;
			else
				this.BackColor = Color.FromArgb( 255, appData.BackColor );

			this.TextHAlign = appData.TextHAlign;
			this.TextVAlign = appData.TextVAlign;

			this.SetFont( ref appData, owningControl );

			// When the appearance supplies no cursor, the IBeam cursor is used.
			if ( appData.Cursor != null )
				this.Cursor = appData.Cursor;
			else
				this.Cursor = Cursors.IBeam;
        }
		
		/// <summary>
		/// Initializes an EmbeddableTextBox.
		/// * This can never be done once and for all when the editor is created since
		/// we need the refering element to do it, which we do not have at that point.
		/// </summary>
		/// <param name="owningElement">Element referring to this editor. May be null.</param>
		public void Initialize( EmbeddableUIElementBase owningElement )
		{
			try
			{
				// Must have an owning element for this textbox
				//
				if ( owningElement == null )
					return;

				// We need to ensure that we only initialize the textbox
				// the first time since we will reuse the same textbox
				// over multiple uses.
				//
				if ( this.OwningElement != null)
				{
					try
					{
						if ( this.Parent == null )
							this.Parent = this.OwningElement.Owner.GetControl( this.OwningElement.OwnerContext );

						return;
					}
					catch (Exception e)
					{
						Trace.WriteLine(	e,
                            TraceCategory.Exception,
							TraceLevel.Info );
					}

					return;
				}

				// Suppresses leave processing while Parent, BorderStyle and other properties
				// change below, because those changes can raise focus events before initialization
				// finishes. It is cleared at the end of the try block.
				this.disableOnLeave = true;

				// Set the textbox properties accordingly
				//
				this.PasswordChar = '\0';

				this.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
				this.TabStop = false;

				try
				{
					this.Parent = owningElement.Owner.GetControl( owningElement.OwnerContext );
				}
				catch (Exception e)
				{
					Trace.WriteLine( e, TraceCategory.Exception, TraceLevel.Info );
				}

				if ( this.Parent != null )
					this.ImeMode = this.Parent.ImeMode;

				this.recalcAutoSize				= true;
				this.autoSizeEdit				= false;

				object owningContext = owningElement.OwnerContext;
				// The owner may supply auto-size information. The start size is clamped to the max
				// size, for example start 300x40 with max 200x60 becomes 200x40. A bordered box is
				// used when the start size overflows the element's rectangle from the box's
				// current position.
				if ( owningElement.Owner.GetAutoSizeEditInfo(owningContext, out this.autoSizeEdit, out this.startSize, out this.maxSize ) )
				{
					if ( this.autoSizeEdit)
					{
						if ( this.maxSize != Size.Empty )
						{
							if ( this.startSize.Width > this.maxSize.Width )
								this.startSize.Width = this.maxSize.Width;
							if ( this.startSize.Height > this.maxSize.Height )
								this.startSize.Height = this.maxSize.Height;
						}
						if ( this.startSize != Size.Empty )
							this.SetBounds( this.Left, this.Top, this.startSize.Width, this.startSize.Height );

						int scrollBarWidth	= owningElement.Rect.Right - this.Left;
						int scrollBarHeight	= owningElement.Rect.Bottom - this.Top;
						if ( this.startSize.Width > scrollBarWidth || this.startSize.Height > scrollBarHeight )
							this.BorderStyle = BorderStyle.FixedSingle;
					}
				}
				else
				{
					this.autoSizeEdit = false;
				}

                this.CharacterCasing = owningElement.Owner.GetCharacterCasing( owningElement.OwnerContext );

                int maxLength;
                char passwordChar;
                bool enabled, multiline, readOnly, wordWrap;
                System.Windows.Forms.ContextMenu contextMenu;

                if ( owningElement.Owner.GetMaxLength( owningElement.OwnerContext, out maxLength ) )
                {
					if ( this.MaxLength != maxLength )
						this.MaxLength = maxLength;
                }
                else 
                {
                    this.MaxLength = 0;
                }

                if ( owningElement.Owner.GetPasswordChar( owningElement.OwnerContext, out passwordChar ) )
                {
					if ( this.PasswordChar != passwordChar )
						this.PasswordChar = passwordChar;
                }
                else
                {
                    this.PasswordChar = '\0';
                }

                enabled = owningElement.Owner.IsEnabled( owningElement.OwnerContext );
				if ( this.Enabled != enabled )
					this.Enabled = enabled;

                multiline = owningElement.Owner.IsMultiLine( owningElement.OwnerContext );
				if ( this.Multiline != multiline )
					this.Multiline = multiline;

                readOnly = owningElement.Owner.IsReadOnly( owningElement.OwnerContext );
                if ( this.ReadOnly != readOnly )
					this.ReadOnly = readOnly;

                wordWrap = owningElement.Owner.WrapText( owningElement.OwnerContext);
                if ( this.WordWrap != wordWrap )
					this.WordWrap = wordWrap;

                contextMenu = owningElement.Owner.GetContextMenu( owningElement.OwnerContext );
				if ( this.ContextMenu != contextMenu )
					this.ContextMenu = contextMenu;

				this.ScrollBars = owningElement.Owner.GetTextBoxScrollBars( owningElement.OwnerContext );


                EditorWithText owningEditor = owningElement.Editor as EditorWithText;

                if ( owningEditor != null )
                {
                    // The box is collapsed to zero size before the editor's text is set.
                    // ProcessAutoSizeEdit below then sizes it to the text, growing no smaller than
                    // the element rectangle.
                    this.SetBounds( this.Left, this.Top, 0,0 );
                    this.SetTextWithoutFiringValueChangedEvent( owningEditor.GetElementText( owningElement, true ) );
                }
                else
                {
                    object dataValue = owningElement.Owner.GetValue( owningElement.OwnerContext );
                    
                    // We need to get null text even if the value is not null.
                    // 
                    string nullText = string.Empty;
                    owningElement.Owner.GetNullText( owningElement.OwnerContext, out nullText );

					if ( dataValue != null )
                    {
                        string itemText = string.Empty;

                        itemText = owningElement.Editor.DataValueToText( dataValue, owningElement.Owner, owningElement.OwnerContext );

                        if ( itemText != null )
                            this.SetTextWithoutFiringValueChangedEvent( itemText );
                        else
                            this.SetTextWithoutFiringValueChangedEvent( string.Empty );
                    }
                    else
					{
						this.SetTextWithoutFiringValueChangedEvent( nullText );
                    }
                }

				this.ProcessAutoSizeEdit();

                AppearanceData mergedAppData = new AppearanceData();
                AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor |
                    AppearancePropFlags.FontName | AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign |
                    AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline |
                    AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize | AppearancePropFlags.Cursor;

                owningElement.Owner.ResolveAppearance( owningElement.OwnerContext,
                ref mergedAppData, ref flags, EmbeddableEditorArea.Text, owningElement.IsHotTracking );

                this.ApplyAppearance( mergedAppData );

				// ShouldSelectAllTextOnFocus is only consulted for EditorWithText editors. Other
				// editors keep the caret where setting Text left it.
				if ( null != owningElement && null != owningEditor && owningEditor.ShouldSelectAllTextOnFocus )
					this.SelectAll( );

				this.disableOnLeave = false;
			}
			finally
			{
				if ( owningElement != null )
					this.owningElement = owningElement;
			}
		}

		/// <summary>
		/// Called when the edit is exiting edit mode and its reference to the OwningEditor is to be disposed.
		/// </summary>
		public void UnInitialize()
		{
			// Clearing the element turns the event overrides into no-ops until Initialize is
			// called again.
			this.owningElement = null;
		}

		/// <summary>
		/// Applies the postion from the element to the textbox.  Called when the element has 
		/// been replace the the TextBox should be adjust to match the new postion of the element.
		/// </summary>
		/// <param name="bounds">Postion of the element</param>
		public void PositionControl(Rectangle bounds)
		{
			// We need to call this method anyways to adjust the textbox's bounds
			// at least initially when autoSizeEdit is false and startSize and
			// maxSize have been specified.
			//
			if ( this.autoSizeEdit && !this.recalcAutoSize )
				return;

			this.recalcAutoSize = false;

			// Returns early when the box already sits at the requested bounds, or when it has no
			// owning element. A negative X or Y is always repositioned.
			if ( this.Bounds.X >= 0 && this.Bounds.Y >= 0 &&
				 ( this.Bounds == bounds || null == this.owningElement ) )
				return;

			int top		= bounds.Top;
			int left	= bounds.Left;
			int width	= bounds.Width;

			int height = this.GetTextHeight();

			// if (multiline) then vertical alignment doesn't make sense and since
			// we are passing the full height we can safely ignore this case
			if (!this.Multiline )
			{
				if (this.TextVAlign == VAlign.Middle)
				{
					// Centres a single line of text vertically. For example, bounds with top 10
					// and height 40 and a text height of 16 give 10 + 20 - 8 = 22.
					top = top + bounds.Height / 2 - height / 2;
				}
				else
					if (this.TextVAlign == VAlign.Bottom)
				{
					top = bounds.Bottom - height;
				}
			}
			else
			{
				// When displaying a multiline textbox in a grid edit cell, the
				// default height of the textbox (the height we are computing from
				// GetTextHeight) may be more than the area available for the edit
				// cell, which would overflow and introduce scroll bars. So use the
				// full height of the bounds instead.
				//
				height = bounds.Height;
			}

			Rectangle newBounds = new Rectangle( left, top, width, height );

			Rectangle existingBounds = this.Bounds;

			if ( existingBounds == newBounds )
				return;

			// Any selection is cleared before SetBounds and restored afterwards from the editor's
			// values, so a non-auto-size box keeps the user's selection across the move. Auto-size
			// boxes skip this step.
			int oldSelectionStart = 0;
			int oldSelectionLength = 0;
			if ( this.OwningElement != null )
			{
				oldSelectionStart = this.OwningElement.Editor.SelectionStart;
				oldSelectionLength = this.OwningElement.Editor.SelectionLength;
			}
			if ( oldSelectionLength > 0 && null != this.OwningElement && ! this.autoSizeEdit )
			{
				this.SelectionStart = 0;
				this.SelectionLength = 0;
			}				

			this.SetBounds(left, top, newBounds.Width, newBounds.Height);

			if ( oldSelectionLength > 0 && null != this.OwningElement && ! this.autoSizeEdit )
			{
				this.SelectionStart = oldSelectionStart;
				this.SelectionLength = oldSelectionLength;
			}

			this.ProcessAutoSizeEdit();
		}

		/// <summary>
		/// Sets the text on the textbox as a result of processing from the owner editor.
		/// </summary>
		/// <param name="text"></param>
		public void InitializeText( string text )
		{
			// Don't allow the OnTextChanged notification to fire
			// when we are setting the initial text.
			// If we don't do this we will get into initialization
			// loops. 
			//
			this.SetTextWithoutFiringValueChangedEvent( text );
		}

		#region SetTextWithoutFiringValueChangedEvent

		// Separate method so editors can call it.
		// Don't allow the OnTextChanged notification to fire
		// when we are setting the initial text.
		// If we don't do this we will get into initialization
		// loops. 
		//
		internal void SetTextWithoutFiringValueChangedEvent( string text )
		{
			// The flag is raised only around the assignment. OnTextChanged still resizes the box
			// but skips the listener notification while it is true, which keeps editors that set
			// text in response to OnTextChanged from re-entering it.
			this.disableOnTextChanged = true;
			this.Text = text;
			this.disableOnTextChanged = false;
		}

		#endregion SetTextWithoutFiringValueChangedEvent

		#endregion Public Methods

		#region Public Properties

		/// <summary>
		/// Gets/Sets the vertical alignment for the textbox contents
		/// </summary>
		public VAlign TextVAlign
		{
			get
			{
				return this.textVAlign;
			}
			set
			{
				// Setting Default stores the value as given, so the getter can return Default and
				// PositionControl then treats it like Top.
				if ( value == VAlign.Default )
					this.textVAlign = VAlign.Top;

				this.textVAlign = value;
			}
		}

		/// <summary>
		/// Gets/Sets the horizontal alignment for the textbox contents
		/// </summary>
		public HAlign TextHAlign
		{
			get
			{
				return this.textHAlign;
			}
			set
			{
				this.textHAlign = value;

				// Default horizontal alignment maps to left-aligned text. TextAlign is only
				// changed for Left, Default, Center and Right.
				if ( value == HAlign.Left || value == HAlign.Default )
				{
					this.TextAlign = HorizontalAlignment.Left;
				}

				if ( value == HAlign.Center )
				{
					this.TextAlign = HorizontalAlignment.Center;
				}

				if ( value == HAlign.Right )
				{
					this.TextAlign = HorizontalAlignment.Right;
				}
			}
		}

		internal EmbeddableUIElementBase OwningElement
		{
			get { return this.owningElement; }
		}
        
		/// <summary>
        /// If true disables OnLeaveControl or OnLeaveNode processing of
		/// owingElement.Editor.
        /// </summary>
		public bool DisableOwnerOnLeaveNotification
		{
			// Allows the editor to explictly process
			// the leave notification
			//
			get { return this.disableOwnerOnLeaveNotification; }
			set { this.disableOwnerOnLeaveNotification = value; }
		}

		#endregion Public Properties

		#region Event Processing

		private void InitializeComponent()
		{
		}

		protected override void OnKeyDown( KeyEventArgs e )
		{
			if ( this.OwningElement == null )
				return;

			// First give editor a chance to process key
			//
			this.OwningElement.Editor.RaiseKeyDownEvent( e );

			if (e.Handled == true) 
				return;

			// RaiseKeyDownEvent can cause the edit to end and clear the owning element, so it is
			// checked again before the listener is called.
			if ( this.OwningElement == null )
				return;  // notification of ValueChanged may have triggered an edit exit

			// The owning editor of the edit textbox can implement IEmbeddableTextBoxListener
			// if it wants to listen to this notification, and it can set the Handled
			// property of the KeyEventArgs to prevent any further processing.
			IEmbeddableTextBoxListener owningEditorAsListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;

			// If the editor implements the IEmbeddableTextBoxListener interface, then let
			// the editor listen to the onkeydown notification.
			if ( owningEditorAsListener != null )
			{
				owningEditorAsListener.OnKeyDown( e );
				
				// If the editor handled the onkeydown event, then we should not process it.
				if ( e.Handled )
					return;
			}

			base.OnKeyDown (e);
		}
		
		protected override void OnKeyUp( KeyEventArgs e)
		{
			if ( this.OwningElement == null )
				return;

			// First give editor a chance to process key
			//
			this.OwningElement.Editor.RaiseKeyUpEvent( e );

			if (e.Handled == true) 
				return;

			if ( this.OwningElement == null )
				return;  // notification of ValueChanged may have triggered an edit exit

			// The owning editor of the edit textbox can implement IEmbeddableTextBoxListener
			// if it wants to listen to this notification, and it can set the Handled
			// property of the KeyEventArgs to prevent any further processing.
			IEmbeddableTextBoxListener owningEditorAsListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;

			// If the editor implements the IEmbeddableTextBoxListener interface, then let
			// the editor listen to the onkeyup notification.
			if ( owningEditorAsListener != null )
			{
				owningEditorAsListener.OnKeyUp( e );
				
				// If the editor handled the onkeyup event, then we should not process it.
				if ( e.Handled )
					return;
			}
			
			base.OnKeyUp (e);
		}
		
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if ( this.OwningElement == null )
				return;

			// First give editor a chance to process key
			//
			this.OwningElement.Editor.RaiseKeyPressEvent( e );

			if (e.Handled == true) 
				return;
			
			if ( this.OwningElement == null )
				return;  // notification of ValueChanged may have triggered an edit exit


			// The owning editor of the edit textbox can implement IEmbeddableTextBoxListener
			// if it wants to listen to this notification, and it can set the Handled
			// property of the KeyEventArgs to prevent any further processing.
			IEmbeddableTextBoxListener owningEditorAsListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;

			// If the editor implements the IEmbeddableTextBoxListener interface, then let
			// the editor listen to the onkeypress notification.
			if ( owningEditorAsListener != null )
			{
				owningEditorAsListener.OnKeyPress( e );
				
				// If the editor handled the onkeypress event, then we should not process it.
				if ( e.Handled )
					return;
			}
			
			base.OnKeyPress (e);
		}

		protected override void OnTextChanged(EventArgs e )
		{
			if ( this.OwningElement == null )
				return;

			// A text change always re-runs auto-sizing, even when the listener notification is
			// suppressed.
			this.recalcAutoSize = true;
			this.ProcessAutoSizeEdit();

            // Don't call the text changed notifications if we
            // are setting the text internally. This prevents an infinite
            // loop from occuring.
            //
            if ( this.disableOnTextChanged == false &&
				 this.OwningElement != null )
            {
            	// The owning editor of the edit textbox can implement IEmbeddableTextBoxListener
            	// if it wants to listen to this notification.
            	//
            	IEmbeddableTextBoxListener owningEditorAsListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;

            	// If the editor implements the IEmbeddableTextBoxListener interface, then let
            	// the editor listen to the OnTextChanged notification.
            	//
            	if ( owningEditorAsListener != null )
            	{
            	    owningEditorAsListener.OnTextChanged();
            	}
            }
			
			base.OnTextChanged (e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			if ( this.OwningElement == null )
			{
				base.OnLostFocus (e);
				return;
			}
 			
			// Make sure we get a leave notification when tabbing out
			// of the control.
			//
			Form parentForm = UltraControlBase.GetParentForm (this);

			// LostFocus is handled here only when the box sits inside a UserControl on the active
			// form and is no longer its active control. Without it, tabbing out of a UserControl
			// may not produce the Leave event that ends the edit.
			if ( parentForm != null &&
				 this.IsOnUserControl() == true &&
				 parentForm == Form.ActiveForm && parentForm.ActiveControl != this  )
			{
				this.ProcessOnLeave (e);
			}

			base.OnLostFocus (e);
        }

		protected override void OnLeave(EventArgs e)
		{
			if ( this.OwningElement == null )
			{
				base.OnLeave (e);
				return;
			}

			this.ProcessOnLeave (e);
			
			base.OnLeave (e);
        }

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Notify element
			//
			if ( this.OwningElement != null )
				this.OwningElement.RaiseMouseDownEvent( this.OwningElement, e, false);
			
			base.OnMouseDown (e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Notify element
			//
			if ( this.OwningElement != null )
				this.OwningElement.RaiseMouseUpEvent( this.OwningElement, e, false );
			
			base.OnMouseUp (e);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			// Notify element
			//
			if ( this.OwningElement != null )
				this.OwningElement.OnMouseEnter();
			
			base.OnMouseEnter (e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			// Notify element
			//
			if ( this.OwningElement != null )
				this.OwningElement.OnMouseLeave();
			
			base.OnMouseLeave (e);
		}

		protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
		{
			// Only do this when in edit mode
			if ( this.OwningElement == null || 
				this.OwningElement.Editor.IsInEditMode == false )
				return;

			// The owning editor of the edit textbox can implement IEmbeddableTextBoxListener
			// if it wants to listen to this notification.
			//
			IEmbeddableTextBoxListener owningEditorAsListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;

			// If the editor implements the IEmbeddableTextBoxListener interface, then let
			// the editor listen to the OnMouseWheel notification.
			//
			if ( owningEditorAsListener != null )
			{
				owningEditorAsListener.OnMouseWheel( e );
			}
			
			base.OnMouseWheel (e);
		}

		#endregion Event Processing

		#region Private Methods

		/// <summary>
		/// Assuming what the current font is, return the height of the text textbox itself.
		/// </summary>
		/// <returns></returns>
		private int GetTextHeight()
		{
            // Measures the string "Wj" so the height covers both capitals and descenders in the
            // current font. The Graphics object holds a handle and is disposed here.
            Graphics g = this.CreateGraphics();

            int height = g.MeasureString("Wj", this.Font).ToSize().Height;

            // We must dispose of this graphics otherwise we will run
            // out of handles
            //
            g.Dispose();

			return height;
		}

		#endregion Private Methods

		#region Internal Methods

		// Calls the TextBox.IsInputKey version without the overrides so we can
		// get the actually version bypassing the grid. This is used by the grid's
		// IsInputKey method because it actually ends up checking this method instead
		// of the editor's - which means we can't easily find out if the row is in
		// edit mode.
		//
		protected internal bool InternalIsInputKey(Keys keyData)
		{
			// Gives callers the plain TextBox answer, skipping the owner and editor checks in
			// IsInputKey.
			return base.IsInputKey(keyData);
		}

		private void ProcessAutoSizeEdit()
		{

			if ( !this.autoSizeEdit || this.OwningElement == null)
				return;

			if ( this.maxSize != Size.Empty )
			{
                // Growth stops once either dimension has reached the max size. An empty max size
                // means there is no limit.
                if ( !( this.Bounds.Width < this.maxSize.Width &&
					 this.Bounds.Height < this.maxSize.Height ) )
					return;
			}

			Control owningControl	= this.OwningElement.Owner.GetControl( this.OwningElement.OwnerContext );
			int width				= 0;
			int height				= 0;
			int selectionStart		= this.SelectionStart;
			int selectionLength		= this.SelectionLength;
			Graphics g				= null;

			try
			{
				g = this.CreateGraphics();

				if ( this.Multiline )
				{
					// Multiline text is measured at no less than the max width and wrapped to that
					// width. Its height is then capped by the max height and by the distance from
					// the box's top to the bottom of the owning control on screen.
					width = this.Bounds.Width;
					if ( width < this.maxSize.Width )
						width = this.maxSize.Width;

					Size size = g.MeasureString(this.Text, this.Font, width ).ToSize();
					height = size.Height;
					if ( this.maxSize != Size.Empty && height > this.maxSize.Height )
						height = this.maxSize.Height;

					if ( owningControl != null )
					{
						Rectangle grid = owningControl.RectangleToScreen( owningControl.Bounds );
						Rectangle textBox = owningControl.RectangleToScreen( this.Bounds );
						int gridHeight = grid.Bottom - textBox.Y;

						if ( gridHeight > 0 && gridHeight < height )
							height = gridHeight;
					}
				}
				else
				{
					Size size = g.MeasureString( this.Text , this.Font ).ToSize();
					if ( this.maxSize != Size.Empty )
					{
						if ( size.Width > this.maxSize.Width )
							width = this.maxSize.Width;
						else
							width = size.Width;

						if ( size.Height > this.maxSize.Height )
							height = this.maxSize.Height;
						else
							height = size.Height;
					}
					else
					{
						width	= size.Width;
						height	= size.Height;
					}
				}

				// The element rectangle from the box's current position is the minimum size. The
				// border turns on only when the text needs more room than that rectangle.
				int scrollBarWidth	= this.OwningElement.Rect.Right - this.Left;
				int scrollBarHeight	= this.OwningElement.Rect.Bottom - this.Top;

				try
				{
					this.disableOnLeave = true;
					if ( width > scrollBarWidth || height > scrollBarHeight )
						this.BorderStyle = BorderStyle.FixedSingle;
					else
						this.BorderStyle = BorderStyle.None;
				}
				finally
				{
					this.disableOnLeave = false;
				}

				if ( width < scrollBarWidth )
					width = scrollBarWidth;
				if ( height < scrollBarHeight )
					height = scrollBarHeight;

				if ( owningControl != null )
				{
					try
					{
						// The width is also capped so the box does not extend past the owning
						// control's right edge on screen. Any exception here is traced and the
						// uncapped width is kept.
						Rectangle ultraGrid = owningControl.Parent.RectangleToScreen( owningControl.Bounds );
						Rectangle textBox = this.Parent.RectangleToScreen( this.Bounds );
						int gridWidth = ultraGrid.Right - textBox.Left;
						width = Math.Min( width, gridWidth );
					}
					catch (Exception e)
					{
						Trace.WriteLine( e, TraceCategory.Exception, TraceLevel.Info );
					}
				}

				this.SetBounds(this.Left, this.Top, width, height );

				if ( this.Text != null && this.Text.Length > 0 )
				{
					this.SelectionStart = this.Text.Length -1;
				}

				// The selection captured before SetBounds is restored after it, because resizing
				// can move the caret.
				this.SelectionStart = selectionStart;
				this.SelectionLength = selectionLength;

			}
			finally
			{
				g.Dispose();
			}
		}

		#region SetFocusWithValidation
		// This method will set the focus onto the edit textbox and if the
		// focus couldn't be set, it will force the editor to be exited.
		//
		internal bool SetFocusWithValidation( )
		{
			// If focus can't be taken, the editor is told to exit edit mode, so an edit is never
			// left running without focus.
			bool ret_val = this.Focus();

			if ( !ret_val )
			{
				// if we couldn't set the focus to the textbox, then that means that we 
				// currently are not in edit mode. So exit the editor.
				//
				if ( null != this.OwningElement )
					this.OwningElement.Editor.ExitEditMode( true, true );
			}

			return ret_val;
		}
		#endregion // SetFocusWithValidation

		#region IsOnUserControl

		// Determines if we are on a user control
		//
		internal bool IsOnUserControl()
		{
			if ( this.Parent == null )
				return false;

			// Walks every ancestor, not just the direct parent.
			for ( Control c2 = this.Parent; c2 != null; c2 = c2.Parent )
			{
				if ( c2 is UserControl ) 
					return true;
			}
 
			return false;
		}

		#endregion IsOnUserControl

		#region ProcessOnLeave

		// Called from both OnLeave and OnLostFocus event handlers.
		//
		private void ProcessOnLeave( EventArgs e )
		{
			try
			{
				// Test to see if we should disable normal notifications
				//
				Form    activeForm  = Form.ActiveForm;
				// Comparing the owner control's form with the active form decides whether leave
				// processing is suppressed. When focus moved to another form, or the owner has no
				// form, both disable flags are cleared so the owner and editor are always told the
				// edit lost focus.
				Form parentForm = this.OwningElement.Owner.GetControl( OwningElement.OwnerContext ).FindForm();

				if ( parentForm == null ||
				    parentForm != activeForm )
				{
					this.disableOwnerOnLeaveNotification = false;
					this.disableOnLeave = false;
				}
			}
			catch (Exception e2)
			{
				Trace.WriteLine( e2, TraceCategory.Exception, TraceLevel.Info );
			}

			if ( this.disableOnLeave == false && this.disableOwnerOnLeaveNotification == false )
			{
				// OnLeaveEditor can end the edit and clear the owning element through
				// UnInitialize, so the element is checked again before it is used.
				this.OwningElement.Owner.OnLeaveEditor( OwningElement.Editor );

				if ( null == this.OwningElement )
					return;

				// Notify editor using the IEmbeddableTextBoxListener interface
				//
				IEmbeddableTextBoxListener owningEditorAsListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;

				// If the editor implements the IEmbeddableTextBoxListener interface, then let
				// the editor know that the text box has lost focus.
				if ( owningEditorAsListener != null )
				{
					owningEditorAsListener.OnLeave();
				}

				// Call DirtyChildElements in case validation
				// invalidated any child elements on the element
				// being edited
				//
				if ( this.OwningElement != this.OwningElement.Editor.ElementBeingEdited )
					owningElement.DirtyChildElements( true );
				
				// Dropping the element once the editor is exiting makes later key, mouse and focus
				// overrides return early instead of routing to an editor that has left edit mode.
				if ( this.OwningElement != null && this.OwningElement.Editor.IsExitingEditMode )
					this.owningElement = null;
			}
		}

		#endregion ProcessOnLeave

		#region SetFont
		/// <summary>
		/// Starts from the owning control's font so appearance settings the owner leaves unset fall
		/// back to the control's font rather than the previous edit's. The created font is cloned
		/// before being assigned, and the original is then disposed, so the textbox only holds the
		/// clone.
		/// </summary>
		internal void SetFont( ref AppearanceData appData, Control owningControl )
		{
			this.Font = owningControl != null ? owningControl.Font : this.Font;

			Font font = appData.FontData.CreateFont(this.Font);
			
			if (font != null)
			{
				this.Font = font.Clone() as Font;
			}

			// There is no reason to keep the created font after we clone
			if (font != null)
				font.Dispose();

		}
		#endregion //SetFont

		#endregion Internal Methods
	}
}
