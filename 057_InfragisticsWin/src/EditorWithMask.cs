using System;
using System.Xml.Serialization ;
using Infragistics.Win.UltraWinMaskedEdit;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization ;
using System.Text ;
using System.Drawing.Design;
using System.Collections ;

using Infragistics.Shared;


namespace Infragistics.Win
{
	/// <summary>
	/// Masked Editor
	/// </summary>
	/// <remarks>
	/// <p class="body">Use of the MaskedEditor for Windows Forms</p>
	/// <p class="body">The masked editor has lots of uses, such as:</p>
	/// <p class="body">- Entering time or date</p>
	/// <p class="body">- Entering dollar amount</p>
	/// <p class="body">- Entering product pricing in varying formats (for example, 10.25/ea or 15.50 per dozen)</p>
	/// <p class="body">- Validating and formatting the content of the masked editor whenever the user inputs invalid data or leaves the control. Therefore, the UI can save the data to the database.</p>
	/// <p class="body">Note that normally we would not set the <B>Mask</B> property for a <B>MaskedEditor</B> since it will override any display or edit mask settings from the DisplayFormat, EditFormat properties.</p>
	/// <p class="body">We can use the <B>Mask</B> property to override any display or edit mask settings from the DisplayFormat, EditFormat properties.</p>
	/// <p class="body">Method <B>GetText</B> is generally used to retreive the content of each section.</p>
	/// <p class="body">The mask has the form <I>[maskChar | escapeSequence | literalChar]...</I></p>
	/// <p class="body"><U>Mask Characters</U></p>
	/// <p class="body"><U>Character         Result</U></p>
	/// <p class="body">#(any digit)   Placeholder for digits "9", "n", or "#". (&lt;space&gt; is not allowed)</p>
	/// <p class="body">"999-99-9999" for a US Social Security Number</p>
	/// <p class="body">"$#####.##" for currency Values</p>
	/// <p class="body">(U.S.A. applications)</p>
	/// <p class="body">"#####\-####" for an extended US zip code</p>
	/// <p class="body">9   Placeholder for digits, disallows + and - signs. (&lt;space&gt; is not allowed)</p>
	/// <p class="body">"999-99-9999" for a US Social Security Number</p>
	/// <p class="body">"$#####.99" for currency Values \</p>
	/// <p class="body">(U.S.A. applications)</p>
	/// <p class="body">"#####\-9999" for an extended US zip code</p>
	/// <p class="body">"#####\-9999" for an extended US zip code</p>
	/// <p class="body">n   Placeholder for numeric value, allows only 0-9.</p>
	/// <p class="body">"nnn-nnn-nnnn" for telephone numbers</p>
	/// <p class="body">"nn/nn/nn" for short dates</p>
	/// <p class="body">"nn%" for displaying percents.</p>
	/// <p class="body">&amp;   Placeholder for an alphanumeric character with casing.</p>
	/// <p class="body">(If I wanted to want 3 alphanumeric character with no spaces, I'd used "&amp;&amp;&amp;")</p>
	/// <p class="body">a   Placeholder for an alphanumeric character with no casing.</p>
	/// <p class="body">C   Placeholder for an arbitrary character or a single-byte character.</p>
	/// <p class="body">c   Placeholder for an arbitrary or single-byte character.</p>
	/// <p class="body">L   Placeholder for letters, only. (would be "aaaaaa")</p>
	/// <p class="body">
	/// <BR>l   Placeholder for letters, only.</BR>
	/// <BR>&gt;   Converts characters to upper-case.</BR>
	/// <BR>&lt;   Converts characters to lower-case.</BR>
	///  </p>
	/// <p class="body"><U>Literal Strings (When enclosed in parenthesis)</U></p>
	/// <p class="body">(maskChars) - the characters to be used as a placeholder</p>
	/// <p class="body">(displayText) - the text to be displayed in the non-editable section</p>
	/// <p class="body">
	/// <BR>Use a backslash to escape a placeholder character.</BR>
	/// </p>
	/// <p class="body"><U>To specify a literal string (non-editable)</U></p>
	/// <p class="body">If you need to specify a literal string in the mask as editable maskChars, enclose it in parenthesis.</p>
	/// <p class="body">(&lt;space&gt;some characters&lt;space&gt;)</p>
	/// <p class="body">With the spaces outside the parenthesis, the literal text in the mask will display as is but the</p>
	/// <p class="body">user will still be able to type if he choose to do so. i.e. &lt;space&gt;some characters&lt;space&gt;</p>
	/// <p class="body"><B>Please Note:</B> Literals are required in the text string for the masked editor.</p>
	/// <p class="body">Because the masked editor stores and manipulates the actual text string,
	/// it needs a null string for the mask literals."</p>
	/// </remarks>
	public class EditorWithMask : EmbeddableEditorBase ,ICloneable
	{
		#region Private Members

		private Infragistics.Win.UltraWinMaskedEdit.EditInfo editInfo;		
		private System.Windows.Forms.Timer caretTimer;
		private Infragistics.Win.UltraWinMaskedEdit.KeyActionMappings keyActionMappings;
		private Infragistics.Win.UltraWinMaskedEdit.EditContextMenu editContextMenu;
		private System.Drawing.Color selectedTextBackColor;
		private System.Drawing.Color selectedTextForeColor;

		private System.Windows.Forms.Control lastHookedControl;
		private bool showHideCaretFlag;
	
		private MaskInfo lastEditInfo_MaskInfo;
		private EditorWithMaskEmbeddableUIElement lastEditInfo_MaskElement;
		private SectionsCollection displayChars_Sections;
		private DisplayCharsCollection displayChars;

		private SpinButtonDisplayStyle spinButtonDisplayStyle;
		private bool inMouseDownGivingFocusToControl;

		// The handling for DisplayNullTextWhenNotFocused is done in
		// EditorWithMaskEmbeddableUIElement, since that handles the painting as well.
		//
		private bool displayNullTextWhenNotFocused;

		// Caching of the ParsedMask is done here.
		//
		private Hashtable parsedMaskHash;

		#endregion //Private Members

		#region Events

		// When Mask is invalid, EditorWithMask raises InvalidOperation event, which would expose information.


		/// <summary>
		/// Occurs when an invalid operation is performed on the control..
		/// </summary>
		/// <remarks>
		/// <p class="body">If the operation performed by the user is invalid in the context of the current masked edit mode (e.g. pasting text that is not an even multiple of the digit characters in the section, or trying to move the cursor to a literal char) this event is fired. The cause for the invalid operation is either InvalidMaskText or InvalidUserOperation.</p>
		/// <p class="body">The constant InvalidMaskText is defined:</p>
		/// <p class="body"><B>InvalidMaskText</B></p>
		/// <p class="body">The value entered by the user (or assigned in code) is not a valid masked edit value.</p>
		/// <p class="body">The constant InvalidUserOperation is defined:</p>
		/// <p class="body"><B>InvalidUserOperation</B></p>
		/// <p class="body">An operation performed by the user was invalid.</p>
		/// <p class="body">The default action is to beep.</p>
		/// <p class="body">The following example illustrates beeping once and displaying a message box. This behavior can be changed by setting the Beep property to false and customizing your own message logic.</p>
		/// </remarks>
		[LocalizedDescription("LD_EditorWithMask_E_InvalidOperation")]
		public event EditorWithMask.InvalidOperationEventHandler InvalidOperation;

		/// <summary>
		/// Occurs when an inappropriate user input is detected.
		/// </summary>
		/// <remarks>
		/// <p class="body">The InvalidChar event arises when an invalid character is detected.</p>
		/// <p class="body">The constant InvalidUserInput is used to define when a value for the section is beyond the range of available values for the section.</p>
		/// <p class="body">Beeping is the default action.</p>
		/// </remarks>
		[LocalizedDescription("LD_EditorWithMask_E_InvalidChar")]
		public event EditorWithMask.InvalidCharEventHandler InvalidChar;

		#endregion 

		#region Constructors

		/// <summary>
		/// Initializes a new <b>EditorWithMask</b> instance.
		/// </summary>
		public EditorWithMask() : base()
		{
			
			this.Reset();
		}

		/// <summary>
		/// Initializes a new <b>EditorWithMask</b> instance with the specified default owner.
		/// </summary>
		/// <param name="defaultOwner">The default owner of the editor.</param>
		public EditorWithMask( EmbeddableEditorOwnerBase defaultOwner ) : base( defaultOwner )
		{
			this.Reset();
		}

		#endregion //Constructors

		#region Base class overrides

		/// <summary>
		/// The editor never takes focus itself. Focus stays on the owner's control, whose focus
		/// events drive the caret.
		/// </summary>
		public override bool CanFocus
		{
			get
			{
				return false;
			}
		}

		public override bool Focused
		{
			get
			{
				return false;
			}
		}

		public override object Value
		{
			get
			{
				this.EnsureInEditMode( );

				string message = null;
				// Reading Value checks it against the owner's min and max first. An out-of-range
				// or unconvertible value throws instead of returning.
				if ( ! this.IsValueValid( out message ) )
				{
					if ( message == null )
						message = SR.GetString( "LE_Exception_50" );
					throw new Exception( message );
				}

				try
				{
					return this.MaskedEditElementBeingEdited.EditInfo.Value;
				}
				catch (Exception)
				{
					throw;
				}
			}
			set
			{
				// SyncOwnerInfo runs before the assignment so the edit info uses the owner's
				// current mask and format settings.
				this.EnsureInEditMode( );
				this.MaskedEditElementBeingEdited.SyncOwnerInfo();
					
				this.MaskedEditElementBeingEdited.EditInfo.Value = value;				
			}
		}

		[Browsable( false )]
		public override string CurrentEditText 
		{
			get 
			{
				this.EnsureInEditMode( );
				return this.GetText( Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeBoth );
			}
		}

		public override bool IsValid
		{
			get
			{
				string s;
				return this.IsValueValid( out s );
			}
		}

		public override bool Focus()
		{
			return false;
		}

		public override bool CanEditType(Type type)
		{
			return EditorWithMask.SupportsDataType(type);
		}

		public override bool CanRenderType(Type type)
		{
			return this.CanEditType( type );
		}

		public override Size GetSize(EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool includeBorders)
		{
			string mask;
			bool userProvidedMask = this.ResolveInputMask( owner, ownerContext, out mask );

			// With no resolvable mask, seven digit placeholders are used only to estimate a width.
			if ( mask == null || mask.Length <= 0 )
			{
				mask = "#######";
				userProvidedMask = false;
			}

			string text = mask;

			string formatString = null;
			IFormatProvider formatProvider = null;
			// Only a full size with a user mask measures the real value. Otherwise digit
			// placeholders are replaced by '0', so the width comes from digit glyphs rather than
			// the mask characters.
			if ( full && userProvidedMask )
			{
				object val = owner.GetValue( ownerContext );
				if ( val != null )
				{
					owner.GetFormatInfo( ownerContext, out formatString, out formatProvider );
					ParsedMask mi = new ParsedMask( mask, formatProvider );
					char padChar;
					owner.GetPadChar( ownerContext, out padChar );
					char promptChar;
					owner.GetPromptChar( ownerContext, out promptChar );

					string ownerMask = null;
					MaskMode displayMode;
					MaskMode dataMode;
					MaskMode clipMode;
					owner.GetMaskInfo( ownerContext, out ownerMask, out displayMode, out dataMode, out clipMode );

					string valueText = this.DataValueToText( val, owner, ownerContext );

					text = mi.ApplyMask( valueText, dataMode, promptChar, padChar );
				}				
			}
			else
			{
				System.Text.StringBuilder sb = new StringBuilder( mask );
				sb.Replace('#', '0');
				sb.Replace('9', '0');
				sb.Replace('n', '0');

				text = sb.ToString();
			}

			if ( text == null || text.Length <= 0 )
			{
				text = "#######";
			}

			// When a format string is set, the base formatted text is measured instead if it is
			// longer than the masked text.
			if ( formatString != null && formatString.Length > 0 )
			{
				object val = owner.GetValue( ownerContext );
				string str = this.InternalBaseDataValueToText( val, owner, ownerContext );
				if ( str != null && str.Length > text.Length )
					text = str;
			}

			Font myFont = null;
			Font baseFont = this.GetBaseFont( owner, ownerContext );
			Font workingFont = null;

			Graphics g = DrawUtility.CreateReferenceGraphics( owner.GetControl( ownerContext ) );

			AppearanceData appData = new AppearanceData();

			int h = 0;
			int w = 0;

			AppearancePropFlags flags = AppearancePropFlags.FontData;
			appData.ResetFontData();
			this.ResolveAppearance( ref appData, ref flags, owner, ownerContext );
			
			// Height and width are the largest over the base or appearance font, the mask literal
			// font and the prompt font, because each can draw part of the text.
			workingFont = baseFont;
			if ( appData.HasFontData )
			{
				myFont = appData.CreateFont( baseFont );
			}

			if ( myFont != null )
				workingFont = myFont;

			h = workingFont.Height;
			w = Math.Max( w, System.Drawing.Size.Ceiling( g.MeasureString( text , workingFont) ).Width );
				
			if ( myFont != null )
				myFont.Dispose();
			
			flags = AppearancePropFlags.FontData;
			appData.ResetFontData();
			this.ResolveMaskLiteralsAppearance( ref appData, ref flags, owner, ownerContext );

			if ( appData.HasFontData )
			{
				myFont = appData.CreateFont( baseFont );
				if ( myFont != null )
				{
					h = Math.Max( h, myFont.Height );					
					w = Math.Max( w, System.Drawing.Size.Ceiling( g.MeasureString( text , myFont) ).Width );

					myFont.Dispose();
				}
			}

			flags = AppearancePropFlags.FontData;
			appData.ResetFontData( );
			this.ResolvePromptCharAppearance( ref appData, ref flags, owner, ownerContext );

			if ( appData.HasFontData )
			{
				myFont = appData.CreateFont( baseFont );
				if ( myFont != null )
				{					
					h = Math.Max( h, myFont.Height );
					w = Math.Max( w, System.Drawing.Size.Ceiling( g.MeasureString( text, myFont ) ).Width );
					
					myFont.Dispose();
				}
			}

			g.Dispose();

			// One extra pixel of height beyond the tallest font.
			h += 1;

			if ( includeBorders )
			{
				// Border height is always computed for an Inset border, which is 2 pixels per
				// side, whatever style the owner uses.
				UIElementBorderStyle borderStyle = UIElementBorderStyle.Inset;
				h += 2 * EditorWithMask.GetBorderThickness( borderStyle );
			}

			Size padding;
			// Padding is 1 pixel per side unless the owner supplies its own.
			if ( ! owner.GetPadding( ownerContext, out padding	) )
				padding = new Size( EditorWithMask.DEFAULT_PADDING, EditorWithMask.DEFAULT_PADDING );

			h += 2 * padding.Height;
			w += 2 * padding.Width;

			// include the width of the spin button
			//
			if ( this.SpinButtonDisplayStyle != Infragistics.Win.SpinButtonDisplayStyle.None && !valueOnly )
			{
				w += SystemInformation.VerticalScrollBarWidth;
			}
			
			return new System.Drawing.Size( w, h );
		}

		public override Type GetEmbeddableElementType()
		{
			return typeof( EditorWithMaskEmbeddableUIElement );
		}

		/// <summary>
		/// Gets a display element
		/// </summary>
		public override EmbeddableUIElementBase GetEmbeddableElement( UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
		{
			EditorWithMaskEmbeddableUIElement maskedEditElement  = null;

			// An element is reused only if it has exactly this element type. A subclass is not
			// reused.
			if ( previousElement != null && previousElement.GetType( ) == typeof( EditorWithMaskEmbeddableUIElement ) )
			{
				maskedEditElement = previousElement as EditorWithMaskEmbeddableUIElement;
			}

			if ( previousElement != null )
			{
				// The element currently being edited is always reinitialized and returned, so edit
				// state is not lost during a relayout.
				if ( this.ElementBeingEdited == previousElement )
				{
					previousElement.Initialize( owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
					return previousElement;
				}
			}

			// A matching element is reused only under the same parent. Otherwise a new one is
			// created.
			if ( maskedEditElement != null && parentElement == maskedEditElement.Parent )
			{
				maskedEditElement.Initialize( owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
				return maskedEditElement;
			}

			maskedEditElement = new EditorWithMaskEmbeddableUIElement( parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );

			return maskedEditElement;
		}


		public override bool IsInputKey( System.Windows.Forms.Keys keyDataArg )
		{			
			if ( !this.IsInEditMode )
				return false;

			Infragistics.Win.UltraWinMaskedEdit.EditInfo info = this.MaskedEditElementBeingEdited.EditInfo;

			if ( info == null || !info.IsInitialized )
				return false;

			// Keys with Alt pressed are never claimed, so the form's menu and mnemonic handling
			// still receive them.
			if ( ( int ) Keys.Alt == ( ( int ) Keys.Alt & ( int )keyDataArg )  )
				return false;

			Keys keyCode = ( Keys.KeyCode & keyDataArg );
			MaskedEditState state = this.CurrentState;

			if ( System.Windows.Forms.Keys.Tab == keyCode )
			{				
				// The tab is not processed by the editor with mask when all of its text is selected.
				//
				if ( 0 == 	this.MaskedEditElementBeingEdited.EditInfo.SelectionStart
					&&	this.MaskedEditElementBeingEdited.EditInfo.GetTotalNumberOfDisplayChars( )
					== this.MaskedEditElementBeingEdited.EditInfo.SelectionLength )
				{
					return false;
				}

				// if shift tab might move to prev section, otherwise only if ctrl+tab
				//
				if ( ( int ) Keys.Shift == ( ( int ) Keys.Shift & ( int )keyDataArg ) )
				{
					// Shift+Tab at a section start, and Tab at a section end, are not input keys.
					// This lets focus leave the editor at its edges.
					if ( 0 != 	( state & ( MaskedEditState.OnCaretAtSectionStart |
						MaskedEditState.InEditModeCaretAtSectionStart |
						MaskedEditState.CaretAtSectionStart ) ) )
						return false;	
				}
				else
				{
					if ( 0 != 	( state & ( MaskedEditState.OnCaretAtSectionEnd |
						MaskedEditState.InEditModeCaretAtSectionEnd |
						MaskedEditState.CaretAtSectionEnd ) ) )
						return false;
				}
			}
			else if ( System.Windows.Forms.Keys.Left == keyCode  )
			{
				return true;
			}
			else if ( System.Windows.Forms.Keys.Right == keyCode  )
			{
				return true;
			}
			else if ( System.Windows.Forms.Keys.Up == keyCode || 
				System.Windows.Forms.Keys.Down == keyCode ||
				System.Windows.Forms.Keys.Home == keyCode ||
				System.Windows.Forms.Keys.End == keyCode ||
				System.Windows.Forms.Keys.Back == keyCode ||
				System.Windows.Forms.Keys.Delete == keyCode ||
				System.Windows.Forms.Keys.Insert == keyCode )
				return true;

			// Other keys are claimed only if a key action mapping exists for them in the current
			// state.
			if ( null != this.KeyActionMappings && this.KeyActionMappings.IsKeyMapped( keyDataArg, ( int ) state ) )
				return true;

			return false;
		}

		public override bool SupportsSelectableText
		{
			get { return true; }
		}

		protected override int SelectionLengthInternal
		{
			get
			{
				return this.MaskedEditElementBeingEdited.EditInfo.SelectionLength;
			}
			set
			{
				this.MaskedEditElementBeingEdited.EditInfo.SelectionLength = value;
			}
		}

		protected override int SelectionStartInternal
		{
			get
			{
				return this.MaskedEditElementBeingEdited.EditInfo.SelectionStart;
			}
			set
			{
				this.MaskedEditElementBeingEdited.EditInfo.SelectionStart = value;
			}
		}

		protected override string SelectedTextInternal
		{
			get
			{
				return this.MaskedEditElementBeingEdited.EditInfo.SelectedText;
			}
			set
			{
				this.MaskedEditElementBeingEdited.EditInfo.SelectedText = value;
			}
		}

		protected override int TextLengthInternal
		{
			get
			{
				return this.MaskedEditElementBeingEdited.EditInfo.GetTotalNumberOfDisplayChars( );
			}
		}

		protected override void OnOwnerKeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			EditorWithMaskEmbeddableUIElement element = this.MaskedEditElementBeingEdited;
			if ( null == element )
				return;


			KeyActionMappingsBase keyActionMappingsHelper = this.KeyActionMappings;

			if ( null != keyActionMappingsHelper )
			{
				SpecialKeys specialKeys = 0;
				if ( e.Shift )
					specialKeys |= SpecialKeys.Shift;
				if ( e.Control )
					specialKeys |= SpecialKeys.Ctrl;
				if ( e.Alt )
					specialKeys |= SpecialKeys.Alt;

				KeyActionMappingBase[] actionMappings = keyActionMappingsHelper.GetActionMappings( e.KeyCode,
					( int )this.CurrentState, specialKeys );

				if ( null != actionMappings && actionMappings.Length > 0  )
				{
					// Every mapping that matches the key and state runs in order, and the key is
					// marked handled once any has run.
					for ( int i = 0; i < actionMappings.Length; i++ )
					{
						// currently actionCodes are MaskedEditAction
						//
						element.EditInfo.PerformAction( 
							( MaskedEditAction ) actionMappings[i].ActionCode, 
							e.Shift, e.Control );
					}

					e.Handled = true;
				}
			}
		}

		protected override void OnOwnerKeyPress( object sender, System.Windows.Forms.KeyPressEventArgs e )
		{
            // Always set the Handled property to what EditInfo.ProcessKeyPress returned.
            if ( this.MaskedEditElementBeingEdited != null )
            {
                bool ignoreKeyPress = this.MaskedEditElementBeingEdited.EditInfo.ProcessKeyPress( e );

                // Handled is set to exactly what ProcessKeyPress returns, including false, so the
                // owner control processes characters the editor did not take.
                e.Handled = ignoreKeyPress;
            }
		}

		protected override void OnOwnerKeyUp( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			// nothing to do at this point
		}

		protected override void OnDispose()
		{
			// Edit mode is exited before the timer is freed, so exit handlers still find a timer
			// to stop.
			if ( this.IsInEditMode )
				this.ExitEditMode( true, false );

			if ( this.caretTimer != null )
			{
				// The Tick handler is removed so a pending tick cannot reach a disposed editor.
				this.caretTimer.Tick -= new EventHandler(this.CaretTimerTick);
				this.caretTimer.Dispose( );
				this.caretTimer = null;
			}
		}

		protected override void OnAfterEnterEditMode()
		{
			if ( this.IsInEditMode )
			{
				EditorWithMaskEmbeddableUIElement element = this.MaskedEditElementBeingEdited;
				if ( element != null )
				{
					// dirty cached value in case we used coretype values 
					// so cached doesn't reflect the updated value.
					//
					if ( null != this.MaskedEditElementBeingEdited.MaskInfo )
						this.MaskedEditElementBeingEdited.MaskInfo.DirtyCachedValue( );

					// Dirty the child elements
					element.DirtyChildElements( true );

					// Unhook any previously hooked control and hook to new control
					//
					if ( null != this.lastHookedControl )
					{
						lastHookedControl.Leave -= new EventHandler( this.OnControlLeave );
						lastHookedControl.LostFocus -= new EventHandler( this.OnControlLostFocus );
						lastHookedControl.GotFocus -= new EventHandler( this.OnControlGotFocus );
						this.lastHookedControl = null;
					}

					// Caret display follows lost/got focus events when 
					// user tabs away from or into the control.
					//
					System.Windows.Forms.Control control = element.Owner.GetControl( element.OwnerContext );
					control.Leave += new EventHandler( this.OnControlLeave );
					control.LostFocus += new EventHandler (this.OnControlLostFocus);
					control.GotFocus += new EventHandler( this.OnControlGotFocus );
					this.lastHookedControl = control;

					this.showHideCaretFlag = true;
					// Only start the timer if caret blinking is on in the system.
					//
					if ( control.Focused && NativeWindowMethods.CaretBlinkTime > 0 )
						this.CaretTimer.Start( );
				}
			}			

			base.OnAfterEnterEditMode( );
		}

		protected override void OnAfterExitEditMode()
		{
			// Unhooking and dirtying happen only if a control was hooked, so exit without a prior
			// enter does not touch elements.
			if ( null != this.lastHookedControl )
			{
				lastHookedControl.Leave -= new EventHandler( this.OnControlLeave );
				lastHookedControl.LostFocus -= new EventHandler( this.OnControlLostFocus );
				lastHookedControl.GotFocus -= new EventHandler( this.OnControlGotFocus );
				this.lastHookedControl = null;

				// Dirty the child elements. This will get rid of the caret.
				if ( null != this.MaskedEditElementBeingEdited )
				{
					// dirty cached value in case we used coretype values 
					// so cached doesn't reflect the updated value.
					//
					if ( null != this.MaskedEditElementBeingEdited.MaskInfo )
						this.MaskedEditElementBeingEdited.MaskInfo.DirtyCachedValue( );

					this.MaskedEditElementBeingEdited.DirtyChildElements( );
				}
			}

			if ( null != this.caretTimer )
				this.caretTimer.Stop( );

			base.OnAfterExitEditMode( );
		}
		#endregion Base class overrides

		#region Protected/Internal members

		internal bool IsValueValid( out string message )
		{
			message = null;

			this.EnsureInEditMode( );

			EmbeddableEditorOwnerBase owner = this.ElementBeingEdited.Owner;
			object ownerContext = this.ElementBeingEdited.OwnerContext;
			object val = null;

			try
			{
				val = this.MaskedEditElementBeingEdited.EditInfo.Value;
				// Null and DBNull always pass, so min and max checks only apply to entered values.
				if ( val == null || val is DBNull )
					return true;
			}
			catch ( Exception valueException )
			{
				message = valueException.Message;
				return false;
			}

			object minValue = owner.GetMinValue( ownerContext );
			object maxValue = owner.GetMaxValue( ownerContext );

			if ( minValue != null && val != null )
			{
				// The value is converted to the limit's type before comparing. If it still differs
				// in type after conversion, the check is skipped and the value passes.
				if ( minValue.GetType( ) != val.GetType( ) && minValue is IComparable )
					val = this.ValueToDataValue( val, minValue.GetType( ), owner, ownerContext );

				if ( val != null && val.GetType( ) == minValue.GetType( ) && minValue is IComparable )
				{
					try
					{
						if ( ( (IComparable)minValue ).CompareTo( val ) > 0 )
						{
							message = SR.GetString( "MaskValidationErrorInputSmallerThanMin" );
							return false;
						}
					}
					catch ( Exception compareException )
					{
						Act.Shared.Diagnostics.Trace.WriteLine( compareException, Act.Shared.Diagnostics.TraceCategory.Controls, System.Diagnostics.TraceLevel.Info );
					}
				}
			}

			if ( maxValue != null && val != null )
			{
				if ( maxValue.GetType( ) != val.GetType( ) && maxValue is IComparable )
					val = this.ValueToDataValue( val, maxValue.GetType( ), owner, ownerContext );

				if ( val != null && val.GetType( ) == maxValue.GetType( ) && maxValue is IComparable )
				{
					try
					{
						if ( ( (IComparable)maxValue ).CompareTo( val ) < 0 )
						{
							message = SR.GetString( "MaskValidationErrorInputExceedsMax" );
							return false;
						}
					}
					catch ( Exception compareException )
					{
						Act.Shared.Diagnostics.Trace.WriteLine( compareException, Act.Shared.Diagnostics.TraceCategory.Controls, System.Diagnostics.TraceLevel.Info );
					}
				}
			}

			return true;
		}

		internal void Reset( )
		{
			this.ResetSelectedTextBackColor( );
			this.ResetSelectedTextForeColor( );
		}

		internal static int GetBorderThickness( UIElementBorderStyle borderStyle )
		{
			int thickness = 0;

			switch ( borderStyle )
			{
				case UIElementBorderStyle.Default:
				case UIElementBorderStyle.Dotted:
				case UIElementBorderStyle.Dashed:
				case UIElementBorderStyle.Solid:
				case UIElementBorderStyle.InsetSoft:
				case UIElementBorderStyle.RaisedSoft:
					thickness = 1;
					break;
				case UIElementBorderStyle.Inset:
				case UIElementBorderStyle.Raised:
					thickness = 2;
					break;
			}

			return thickness;
		}

		internal EditorWithMaskEmbeddableUIElement MaskedEditElementBeingEdited
		{
			get
			{
				if ( this.ElementBeingEdited is EditorWithMaskEmbeddableUIElement )
					return (EditorWithMaskEmbeddableUIElement)this.ElementBeingEdited;
				else if ( this.ElementBeingEdited != null )
				{
					return this.ElementBeingEdited.GetDescendant( typeof( EditorWithMaskEmbeddableUIElement ) )
						as EditorWithMaskEmbeddableUIElement;
				}

				return null;
			}
		}

		internal EditInfo EditInfo
		{
			get
			{
				if ( !this.IsInEditMode || null == this.MaskedEditElementBeingEdited )
					return null;

				MaskInfo mi = this.MaskedEditElementBeingEdited.MaskInfo;
				EditorWithMaskEmbeddableUIElement element = this.MaskedEditElementBeingEdited;
				// EditInfo is rebuilt whenever the element or its mask info changes, so it never
				// points at a stale element.
				if ( null == this.editInfo 
					|| this.lastEditInfo_MaskInfo != mi 
					|| this.lastEditInfo_MaskElement != element )
				{
					this.editInfo = new EditInfo( mi, element );
					this.lastEditInfo_MaskInfo = mi;
					this.lastEditInfo_MaskElement = element;
				}

				return this.editInfo;
			}
		}

		internal bool ResolveInputMask( EmbeddableEditorOwnerBase owner, object ownerContext, out string inputMask)
		{
			inputMask = null;

			// see if the owner has one specified
			//
			MaskMode displayMode;
			MaskMode dataMode;
			MaskMode clipMode;

			owner.GetMaskInfo( ownerContext, out inputMask, 
				out displayMode, out dataMode, out clipMode );

			// Resolution order is the owner's mask, then GetDefaultInputMask, then the data type's
			// default mask. It returns false only when none gives a non-empty mask.
			if ( inputMask != null && inputMask.Length > 0 )
				return true;

			string formatString;
			IFormatProvider formatProvider;

			owner.GetFormatInfo( ownerContext, out formatString, out formatProvider );

			string mask = GetDefaultInputMask( formatProvider );

			if ( mask != null && mask.Length > 0 )
			{
				inputMask = mask;
				return true;
			}

			Type dataType = owner.GetDataType( ownerContext );
			if ( (System.Type)null == dataType )
				return false;

			inputMask = this.GetMaskForType( dataType, formatProvider );

			return inputMask != null && inputMask.Length > 0;
		}

		internal Font GetBaseFont( EmbeddableEditorOwnerBase owner, object ownerContext )
		{				
			System.Windows.Forms.Control control = owner.GetControl( ownerContext );
			return control.Font;
		}
		
		internal Size GetPadding( EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			Size padding;
			if ( !owner.GetPadding( ownerContext, out padding ) )
				padding = new Size( EditorWithMask.DEFAULT_PADDING , EditorWithMask.DEFAULT_PADDING );

			return padding;
		}

		/// <summary>
		/// Returns the default mask for the specified data type.
		/// </summary>
		/// <param name="dataType">The data type.</param>
		/// <param name="formatProvider">Culture-specific formatting provider.</param>
		public string GetMaskForType( Type dataType, IFormatProvider formatProvider )
		{
			Type type = dataType;
			string s = null;
			
			if ( typeof( DateTime ) == type )
			{					
				s = this.CalcDefaultDateMask( formatProvider );
			}
			else if ( typeof( byte ) == type || typeof( sbyte ) == type )
			{
				// Digit counts fit each type's widest magnitude. For example, byte has 3 digits
				// for 255, Int32 has 10 for 2147483647 and Int64 has 19.
				s = "nnn" ;
			}
			else if ( typeof( Int16 ) == type || typeof( UInt16 ) == type || typeof( short ) == type )
			{
				s = "nnnnn" ;
			}
			else if ( typeof( Int32 ) == type || typeof( UInt32 ) == type || typeof( int ) == type )
			{
				s = "nnnnnnnnnn" ;
			}
			else if ( typeof( Int64 ) == type || typeof( UInt64 ) == type || typeof( long ) == type )
			{
				s = "nnnnnnnnnnnnnnnnnnn" ;
			}
			else if ( typeof( decimal ) == type )
			{			
				s = this.CalcDefaultCurrencyMask( formatProvider );
			}
			else if ( typeof( double ) == type || typeof( Single ) == type )
			{
				s = this.CalcDefaultDoubleMask( formatProvider );
			}
			else if ( typeof( string ) == type )
			{
				// Strings get 64 alphanumeric placeholders. Any type not listed here gets null.
				s = new string( '&', 64 );
			}

			return s;
		}




		internal static bool IsSectionNumeric( SectionBase section )
		{
			if ( section is NumberSection )
				return true;

			bool sign = false;
			bool numeric = false;
			for ( int j = 0; j < section.DisplayChars.Count; j++ )
			{
				DisplayCharBase ch = section.DisplayChars[j];

				if ( ch.Section.PlusSignChar == ch.Char || ch.Section.MinusSignChar == ch.Char )
				{
					// A sign is allowed only once and only before any digits. A second sign, or a
					// sign after a digit, makes the section non-numeric.
					if ( false != ( sign | numeric ) )
						return false;
					else
						sign = true;
				}
				else
				{
					// don't allow week section (dd3) to be numeric
					if ( !(ch is DigitChar ) )
					{
						// Fixed digit literals count as numeric. Any editable non-digit character,
						// or a non-digit literal, disqualifies the section.
						if ( ch.IsEditable || !char.IsDigit( ch.Char  ) )
							return false;
					}

					if ( !ch.IsEmpty )
						numeric = true;
				}
			}
			return true;
		}


		internal static int ConvertToFourYear(int twoYear) 
		{
			// Years below 100 are widened by the current culture's calendar two-digit-year rule.
			// Years of 100 or more pass through unchanged.
			if ( twoYear < 100 ) 
			{
				return System.Globalization.CultureInfo.CurrentCulture.Calendar.ToFourDigitYear( twoYear );
			}
			return twoYear;
		}

		private static DateTime GetDateTimeValue( SectionsCollection sections )
		{
			DateTime val;
			DateTime curDateTime = DateTime.Now;
			int day = 1;
			int month = 1;
			int year = curDateTime.Year;
			int hour = 0;
			int minute = 0;
			int second = 0;


			MonthSection monthSection = (MonthSection)GetSection( sections, typeof( MonthSection ) );
			DaySection daySection = (DaySection)GetSection( sections, typeof( DaySection ) );
			YearSection yearSection = (YearSection)GetSection( sections, typeof( YearSection ) );
			HourSection hourSection = (HourSection)GetSection( sections, typeof( HourSection ) );
			MinuteSection minuteSection = (MinuteSection)GetSection( sections, typeof( MinuteSection ) );
			SecondSection secondSection = (SecondSection)GetSection( sections, typeof( SecondSection ) );
			
			// When the mask has an hour section and no day or month section, the date part
			// defaults to today's day and month. Without an hour section it defaults to the first
			// of January. The year defaults to the current year either way.
			day = null != hourSection ? curDateTime.Day : 1;
			month = null != hourSection ? curDateTime.Month: 1;
			AMPMSection ampm = (AMPMSection)GetSection( sections, typeof( AMPMSection ) );

			if ( null == monthSection
				&& null == daySection
				&& null == yearSection
				&& null == hourSection
				&& null == minuteSection
				&& null == secondSection )
				throw new Exception( SR.GetString( "LE_Exception_51" ) );


			hour = null != hourSection ? hourSection.ToInt(): hour;

			if ( null != hourSection && null != ampm )
			{
				// Converts a 12-hour entry to 24-hour. For example, 3 with the PM text gives 15,
				// and 12 with the AM text gives 0. 12 with PM stays 12. The AM/PM text is compared
				// case-insensitively under the current culture.
				if ( hour < 12 )
				{
					if ( ampm.PMValue != null
						&& String.Compare( ampm.PMValue, ampm.GetText( Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals ),true,CultureInfo.CurrentCulture) == 0)
						hour += 12;
				}
				else if ( 12 == hour )
				{
					if ( ampm.AMValue != null
						&& String.Compare( ampm.AMValue,  ampm.GetText(Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals),true,CultureInfo.CurrentCulture) == 0)
						hour -= 12;
				}
			}

			int year4digit = null != yearSection ? yearSection.GetYear() : year;		// Added for display mask

			// A day or month that is out of range for the chosen year, such as 31 in a 30-day
			// month, makes the DateTime constructor throw. GetDataValue wraps that exception.
			val = new DateTime( year4digit, 
				null != monthSection ? monthSection.ToInt(): month, 
				null != daySection ? daySection.ToInt(): day,
				hour,
				null != minuteSection ? minuteSection.ToInt(): minute, 
				null != secondSection ? secondSection.ToInt(): second );

			return val;
		}

		internal static string GetText( SectionsCollection sections, MaskMode maskMode, char promptChar, char padChar )
		{
			// The capacity allows for one comma per digit at most.
			StringBuilder sb = new StringBuilder( 1 + EditorWithMask.GetTotalNumberOfDisplayChars( sections ) );

			for ( int i = 0; i < sections.Count; i++ )
			{
				DisplayCharsCollection displayChars = sections[i].DisplayChars;
				int n = displayChars.Count;

				for ( int j = 0; j < n; j++ )
				{
					DisplayCharBase ch = displayChars[j];
					char charVal = ch.GetChar( maskMode, promptChar, padChar );

					if ( charVal != '\0' )
						sb.Append( charVal );

					// Digit chars can add a group separator after themselves when the mode
					// includes it and the section defines a comma.
					if ( ( ch is DigitChar ) && ((DigitChar)ch).ShouldIncludeComma( maskMode ) 
						&& ch.Section.CommaChar != '\0' )
						sb.Append( ch.Section.CommaChar );

				}
			}

			return sb.ToString();
		}

		internal static string GetText( SectionsCollection sections, MaskMode maskMode, MaskInfo maskInfo )
		{
			return EditorWithMask.GetText( sections, maskMode, maskInfo != null ? maskInfo.PromptChar : EditorWithMask.DEFAULT_PROMPT_CHAR, 
				maskInfo != null ? maskInfo.PadChar : EditorWithMask.DEFAULT_PAD_CHAR );
		}

		internal static int SetText( SectionsCollection sections, string text, char promptChar, char padChar )
		{
			if ( text == null )
				text = "";

			EditorWithMask.EraseAllChars( sections );

			int totalNumOfDispChars = EditorWithMask.GetTotalNumberOfDisplayChars( sections ); 
			
			int i = 0;

			DisplayCharBase curDispChar = EditorWithMask.GetDisplayCharAtPosition( sections, 0 );

			// Each text character must match the current display char, or be a prompt or pad char,
			// which skips that position. Otherwise matching jumps to the start of the next
			// section. It stops when the sections run out or the text is used up.
			while ( curDispChar != null && i < text.Length )
			{
				if ( curDispChar.MatchChar( text[i] ) )
				{
					if ( curDispChar.IsEditable )
						curDispChar.Char = text[i];

					++i;
					curDispChar = curDispChar.NextDisplayChar;
				}
				else if ( promptChar == text[i] || padChar == text[i] )
				{
					++i;
					curDispChar = curDispChar.NextDisplayChar;
				}
				else
				{				
					SectionBase nextSection = curDispChar.Section.NextSection;
					if ( null == nextSection )
						break;

					curDispChar = nextSection.FirstDisplayChar;

				}
			}

			// Validate the editable sections so that their output reflects the new text.
			for ( int k = 0; k < sections.Count; k++ )
			{	EditSectionBase es = sections[k] as EditSectionBase;
				if ( null != es )
					es.ValidateSection( );

			}

			// Returns the number of text characters consumed. It can be less than text.Length when
			// the text does not fit the mask.
			return i;
		}

		internal static int SetText( SectionsCollection sections, string text, MaskInfo maskInfo )
		{
			return EditorWithMask.SetText( sections, text, maskInfo.PromptChar, maskInfo.PadChar );
		}

		internal static void EraseAllChars( SectionsCollection sections )
		{
			if ( null != sections )
			{
				int count= sections.Count;

				for ( int i = 0; i < count; i++ )
				{
					DisplayCharsCollection collection = sections[i].DisplayChars;
					
					int count1 = collection.Count;
					for ( int j = 0; j < count1; j++ )
					{
						DisplayCharBase dispChar = collection[j];
						if ( null != dispChar )
						{
							if ( dispChar.IsEditable )
							{
								dispChar.Char = (char)0;
							}
						}
					}
				}
			}
		}

		internal static DisplayCharBase GetDisplayCharAtPosition( SectionsCollection sections, int position )
		{
			if ( null == sections || position < 0 || sections.Count <= 0 )
				return null;

			//получим кол-во секций
			int sectionCount = sections.Count;
			//переменная для хранения общего кол-ва символов в секции
			int counter = 0;
			//цикл по секциям
			for(int i=0; i < sectionCount; i++)
			{
				//текущая секция
				SectionBase section = sections[i];
				//общее кол-во DisplayChars текущей секции
				int charCount = section.DisplayChars.Count;

				//если position меньше чем counter + charCount
				//наш символ находится в этой секции
				if (position < counter + charCount)
				{
					//вернем DisplayChars
					return section.DisplayChars[position - counter];
				}
				//в противном случае прибавляем charCount к counter
				else
					counter += charCount;
			}
			//вернем NULL, когда ничего не нашли
			return null;
		}

		internal static int GetTotalNumberOfDisplayChars( SectionsCollection sections )
		{
			if ( null == sections || sections.Count <= 0 )
				return 0;

			int sectionCount = sections.Count;
			int charCount = 0;
			for(int i=0; i < sectionCount; i++)
			{
				SectionBase section = sections[i];
				charCount += section.DisplayChars.Count;
			}
			return charCount;


		}

		private static object GetWholeNumberValue( SectionsCollection sections, Type wholeNumberType, MaskInfo maskInfo )
		{
			// Raw mode leaves out literals and prompts, so an unfilled mask gives an empty string
			// and throws. Overflow, such as 300 for a byte, throws from Convert.ChangeType.
			string str = EditorWithMask.GetText( sections, MaskMode.Raw, maskInfo );            
			
			if ( str == null || str.Length == 0 )
				throw new Exception( SR.GetString( "LE_Exception_52" ) );

			return Convert.ChangeType( str, wholeNumberType, maskInfo.FormatProvider );
		}

		private static double GetDoubleValue( SectionsCollection sections, MaskInfo maskInfo )
		{
			string whole = String.Empty;
			string fraction = String.Empty;
			bool parsingFraction = false;

			for ( int j = 0; j < sections.Count; j++ )
			{
				SectionBase section = sections[j];

				// Numeric sections before the decimal-separator literal are joined into the whole
				// part. Only the last numeric section after the separator is kept as the fraction.
				if ( IsSectionNumeric( section ) )
				{
					if ( !parsingFraction )
					{
						whole += section.GetText( MaskMode.Raw );
					}
					else
					{
						fraction = section.GetText( MaskMode.Raw );
					}
				}
				else if ( section is LiteralSection && 1 == section.DisplayChars.Count )
				{
					if ( section.DecimalSeperatorChar == section.DisplayChars[0].Char )
						parsingFraction = true;
					else if ( section.CommaChar != section.DisplayChars[0].Char && !section.IsAllSpaces() )
					{
						// abanonded the whole thing because we don't know what the numeric value is
						whole = null;
						fraction = null;
						break;
					}
				}
			}
			if ( null != whole && null != fraction )
			{
				try
				{
					if ( fraction.Length > 0 )
					{
						return Double.Parse( whole + maskInfo.DecimalSeperatorChar + fraction, maskInfo != null ? maskInfo.FormatProvider : null ); 
					}
					else
					{
						// With no fraction the whole part is parsed using the current culture
						// rather than maskInfo.FormatProvider.
						return Double.Parse( whole );
					}
				}
				catch ( Exception parseException )
				{
					Act.Shared.Diagnostics.Trace.WriteLine( parseException, Act.Shared.Diagnostics.TraceCategory.Controls, System.Diagnostics.TraceLevel.Info );
				}
			}

			// Fallback used when the piecewise parse was abandoned or threw. It parses the text in
			// the data mode, and a parse failure here throws to GetDataValue.
			string str = EditorWithMask.GetText( sections, maskInfo.DataMode, maskInfo );
            return Double.Parse(str, maskInfo.FormatProvider);
		}

		private static float GetFloatValue( SectionsCollection sections, MaskInfo maskInfo )
		{
			double val = EditorWithMask.GetDoubleValue( sections, maskInfo );

			System.Diagnostics.Debug.Assert( float.MinValue <= val && val <= float.MaxValue );

			return (float)val;
		}	

		private static decimal GetCurrencyValue( SectionsCollection sections, MaskInfo maskInfo )
		{
			string whole = String.Empty;
			string fraction = String.Empty;
			bool parsingFraction = false;

			for ( int j = 0; j < sections.Count; j++ )
			{
				SectionBase section = sections[j];
				if ( IsSectionNumeric( section ) )
				{
					if ( !parsingFraction )
						whole += section.GetText( MaskMode.Raw );
					else
						fraction = section.GetText( MaskMode.Raw );
				}
				else if ( section is LiteralSection && 1 == section.DisplayChars.Count )
				{
					if ( section.DecimalSeperatorChar == section.DisplayChars[0].Char )
						parsingFraction = true;
					else if ( section.CommaChar != section.DisplayChars[0].Char && !section.IsAllSpaces())
					{
						// abanonded the whole thing because we don't know what the numeric value is
						whole = null;
						fraction = null;
						break;
					}
				}
			}
			if ( null != whole && null != fraction )
			{
				try
				{
					if ( fraction.Length > 0 )
					{
						// The separator comes from maskInfo when it is present, otherwise from the
						// current culture's currency format.
						string sep = maskInfo != null ? maskInfo.DecimalSeperatorChar.ToString() : CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
						return Decimal.Parse( whole + sep + fraction, maskInfo != null ? maskInfo.FormatProvider : null ); 
					}
					else
					{
						return Decimal.Parse( whole );
					}
				}
				catch ( Exception parseException )
				{
					Act.Shared.Diagnostics.Trace.WriteLine( parseException, Act.Shared.Diagnostics.TraceCategory.Controls, System.Diagnostics.TraceLevel.Info );
				}
			}

			string str = EditorWithMask.GetText( sections, maskInfo.DataMode, maskInfo );
			return Decimal.Parse( str, maskInfo.FormatProvider );
		}

		internal static object GetDataValue( SectionsCollection sections, Type dataType, MaskInfo maskInfo )
		{			
			try
			{
				if ( typeof( DateTime ) == dataType )
				{
					return EditorWithMask.GetDateTimeValue( sections );
				}
				else if ( typeof( double ) == dataType )
				{
					return EditorWithMask.GetDoubleValue( sections, maskInfo );
				}
				else if ( typeof( float ) == dataType )
				{
					return EditorWithMask.GetFloatValue( sections, maskInfo );
				}
				else if ( typeof( byte ) == dataType ||
					typeof( SByte ) == dataType ||
					typeof( Int16 ) == dataType ||
					typeof( UInt16 ) == dataType ||
					typeof( short ) == dataType ||
					typeof( Int32 ) == dataType ||
					typeof( UInt32 ) == dataType ||
					typeof( int ) == dataType ||						
					typeof( Int64 ) == dataType ||
					typeof( UInt64 ) == dataType ||
					typeof( long ) == dataType )
				{
					return EditorWithMask.GetWholeNumberValue( sections, dataType, maskInfo );
				}
				else if ( typeof( decimal ) == dataType )
				{
					return EditorWithMask.GetCurrencyValue( sections, maskInfo );
				}
				else if ( typeof( string ) == dataType )
				{
					return EditorWithMask.GetText( sections, maskInfo.DataMode, maskInfo );
				}
				else
					throw new System.ArgumentException( SR.GetString( "LER_ArgumentException_146", dataType.Name ), "dataType" );
				
			}
			catch ( Exception dataValueException )
			{
				// Every conversion failure is rethrown as one general message. The cause is kept
				// as the inner exception.
				throw new Exception( SR.GetString( "LE_Exception_53" ), dataValueException );
			}
			
		}

		internal static SectionBase GetSection( SectionsCollection sections, Type sectionType )
		{
			int dummyIndex = 0;
			return EditorWithMask.GetSection( sections, sectionType, ref dummyIndex );
		}

		internal static SectionBase GetSection( SectionsCollection sections, Type sectionType, ref int index )
		{
			if ( null == sections )
				return null;
			for ( int i = index; i < sections.Count; i++ )
			{
				if ( sections[i].GetType() == sectionType )
				{
					// The index is set to 2 on a match, whatever index the match was found at, so
					// a caller passing index by ref cannot use it to resume the search just after
					// the found section. The parameterless overload discards it.
					index = 2;
					return sections[i];
				}
			}
			return null;
		}

		private static void SetDateTimeValue( SectionsCollection sections, DateTime date, MaskInfo maskInfo )
		{
			HourSection hourSection = null;
			MinuteSection minuteSection = null;
			SecondSection secondSection = null;
			MonthSection monthSection = null;
			DaySection daySection = null;
			YearSection yearSection = null;
			AMPMSection ampm = null;
			
			monthSection = (MonthSection)GetSection( sections, typeof( MonthSection ) );
			daySection = (DaySection)GetSection( sections, typeof( DaySection ) );
			yearSection = (YearSection)GetSection( sections, typeof( YearSection ) );
			hourSection = (HourSection)GetSection( sections, typeof( HourSection ) );
			minuteSection = (MinuteSection)GetSection( sections, typeof( MinuteSection ) );
			secondSection = (SecondSection)GetSection( sections, typeof( SecondSection ) );
			ampm = (AMPMSection)GetSection( sections, typeof( AMPMSection ) );

			if ( null != yearSection || null != monthSection || null != daySection ||
				null != hourSection || null != minuteSection || null != secondSection )
			{
				if ( null != yearSection )
					yearSection.SetText( date.Year.ToString().PadLeft( yearSection.NumberOfDigits, '0' ) );
				if ( null != monthSection )
					monthSection.SetText( date.Month.ToString().PadLeft( monthSection.NumberOfDigits, '0' ) );
				if ( null != daySection )
					daySection.SetText( date.Day.ToString().PadLeft( daySection.NumberOfDigits, '0' ) );
				if ( null != ampm )
					ampm.SetText( date.Hour >= 12 ? ampm.PMValue : ampm.AMValue );
				if ( null != hourSection )
				{
					if ( null != ampm )
					{
						int hour = date.Hour;
						// In 12-hour display, hour 0 shows as 12 and hours 13 to 23 show as 1 to
						// 11. For example, 00:30 shows as 12 with the AM text.
						if ( hour == 0 )
							hour = 12;
						if ( hour > 12 )
							hour -= 12;
						hourSection.SetText( hour.ToString() );
					}
					else
					{
						hourSection.SetText( date.Hour.ToString() );
					}
				}
				if ( null != minuteSection )
					minuteSection.SetText( date.Minute.ToString() );
				if ( null != secondSection )
					secondSection.SetText( date.Second.ToString() );
			}
			else
			{
				EditorWithMask.SetText( sections, date.ToString( maskInfo.Format, maskInfo.FormatProvider ), maskInfo );
			}
		}


		private static void SetCurrencyValue( SectionsCollection sections, decimal val, MaskInfo maskInfo )
		{
			NumberSection numberSection = (NumberSection)GetSection( sections, typeof( NumberSection ) );
			FractionPart fractionPart = (FractionPart)GetSection( sections, typeof( FractionPart ) );

			if ( null != numberSection || null != fractionPart )
			{
				EditorWithMask.EraseAllChars( sections );

				decimal whole = val;
				decimal fraction = 0.0M;

                if ( val >= 0.0M )
				{
					whole = Decimal.Floor( val );
					fraction = val - whole;

					// set the whole part
					//
					if ( null != numberSection )
						numberSection.SetText( whole.ToString() );

					// set the fraction part
					//
					if ( null != fractionPart )
						fractionPart.SetFractionValue( (double)fraction );
				}
				else
				{
					// For negatives the whole part is rounded toward zero and the fraction is kept
					// positive. For example, -3.25 floors to -4, which becomes -3 with a fraction
					// of 0.25.
					whole = Decimal.Floor( val );

					if ( whole != val )
					{
						whole++;
						fraction = -val + whole;
					}

					// set the whole part
					//
					if ( null != numberSection )
						// need to special case -0 case
						//
						numberSection.SetText( ( 0.0M == whole ) ? "-0" : whole.ToString() );

					// set the fraction part
					//
					if ( null != fractionPart )
						fractionPart.SetFractionValue( (double)fraction );
				}
			}
			else
			{
				string txt = val.ToString( maskInfo.Format, maskInfo.FormatProvider );
				// A leading zero is dropped when there is no number section. For example, "0.50"
				// becomes ".50", so SetText can match the separator against the mask.
				if ( txt.Length > 2 && txt.StartsWith( "0.") )
					txt = txt.Remove( 0, 1 );
				EditorWithMask.SetText( sections, txt, maskInfo );
				FractionPart sect = (FractionPart)EditorWithMask.GetSection( sections, typeof( FractionPart ) );
				if ( null != sect )
				{						
					sect.PadWithZero();
				}
			}
		}

		
		private static void SetDoubleValue( SectionsCollection sections, double val, MaskInfo maskInfo )
		{
			NumberSection numberSection = (NumberSection)GetSection( sections, typeof( NumberSection ) );
			FractionPart fractionPart = (FractionPart)GetSection( sections, typeof( FractionPart ) );

			if ( null != numberSection || null != fractionPart )
			{
				EditorWithMask.EraseAllChars( sections );

				double whole = val;
				double fraction = 0.0;

                if ( val >= 0.0 )
				{
					whole = Math.Floor( val );
					fraction = val - whole;

					// set the whole part
					//
					if ( null != numberSection )
						numberSection.SetText( whole.ToString() );

					// set the fraction part
					//
					if ( null != fractionPart )
						fractionPart.SetFractionValue( fraction );
				}
				else
				{
					// Same split as the decimal path. For example, -2.75 gives a whole part of -2
					// and a fraction of 0.75, and -0.75 gives "-0" and 0.75.
					whole = Math.Floor( val );

					if ( whole != val )
					{
						whole++;
						fraction = -val + whole;
					}

					// set the whole part
					//
					if ( null != numberSection )
						// need to special case -0 case
						//
						numberSection.SetText( ( 0.0 == whole ) ? "-0" : whole.ToString() );

					// set the fraction part
					//
					if ( null != fractionPart )
						fractionPart.SetFractionValue( fraction );
				}
			}
			else
			{
				string txt = val.ToString( maskInfo.Format, maskInfo.FormatProvider );
				if ( txt.Length > 2 && txt.StartsWith( "0.") )
					txt = txt.Remove( 0, 1 );
				EditorWithMask.SetText( sections, txt, maskInfo );
				FractionPart sect = (FractionPart)EditorWithMask.GetSection( sections, typeof( FractionPart ) );
				if ( null != sect )
				{					
					sect.PadWithZero();
				}
			}
		}
		
		private static void SetFloatValue( SectionsCollection sections, float val, MaskInfo maskInfo )
		{
			EditorWithMask.SetDoubleValue( sections, val, maskInfo );
		}
	
		internal static void SetDataValue( SectionsCollection sections, Type dataType, object val, MaskInfo maskInfo )
		{
			// Null and DBNull both clear the editable characters, because SetText erases all
			// characters before it matches any text.
			if ( val == null || val is DBNull )
			{
				EditorWithMask.SetText( sections, "", maskInfo );
				return;
			}
			
			if ( !EditorWithMask.SupportsDataType ( dataType ) )
				throw new System.ArgumentException( SR.GetString( "LER_ArgumentException_146", dataType.Name ), "dataType" );

			// A value of another type is converted to the data type first. A failed conversion
			// throws from Convert.ChangeType and is not caught here.
			if ( val.GetType() != dataType )
				val = Convert.ChangeType( val, dataType, maskInfo.FormatProvider );

			if ( typeof( DateTime ) == dataType )
			{
				EditorWithMask.SetDateTimeValue( sections, (DateTime)val, maskInfo );
			}
			else if ( typeof( decimal ) == dataType )
			{
				EditorWithMask.SetCurrencyValue( sections, (decimal)val, maskInfo );
			}
			else if ( typeof( double ) == dataType )
			{
				EditorWithMask.SetDoubleValue( sections, (double)val, maskInfo );
			}
			else if ( typeof( float ) == dataType )
			{
				EditorWithMask.SetFloatValue( sections, (float)val, maskInfo );
			}
			else if ( typeof( string ) == dataType )
			{
				EditorWithMask.SetText( sections, (string)val, maskInfo );
			}	
			else if( typeof( byte ) == dataType ||
				typeof( SByte ) == dataType ||
				typeof( Int16 ) == dataType ||
				typeof( UInt16 ) == dataType ||
				typeof( short ) == dataType ||
				typeof( Int32 ) == dataType ||
				typeof( UInt32 ) == dataType ||
				typeof( int ) == dataType ||						
				typeof( Int64 ) == dataType ||
				typeof( UInt64 ) == dataType ||
				typeof( long ) == dataType )
			{
				EditorWithMask.SetText( sections, val.ToString(), maskInfo );
			}
			else
				throw new System.ArgumentException( SR.GetString( "LER_ArgumentException_146", dataType.Name ), "dataType" );
		}

		private Type DeduceEditAsType( SectionsCollection sections )
		{
			Type type = null;
			try
			{
				MonthSection monthSection = (MonthSection)GetSection( sections, typeof( MonthSection ) );
				DaySection daySection = (DaySection)GetSection( sections, typeof( DaySection ) );
				YearSection yearSection = (YearSection)GetSection( sections, typeof( YearSection ) );
				HourSection hourSection = (HourSection)GetSection( sections, typeof( HourSection ) );
				MinuteSection minuteSection = (MinuteSection)GetSection( sections, typeof( MinuteSection ) );
				SecondSection secondSection = (SecondSection)GetSection( sections, typeof( SecondSection ) );

				// A DateTime needs month with day, month with year, or hour with minute. A lone
				// day or year section therefore falls through to the numeric checks.
				bool dateTime = ( null != monthSection && null != daySection ) || 
							( null != monthSection && null != yearSection ) ;

				bool dayOfTime = ( null != hourSection && null != minuteSection ) ;

				//If we found any of the sections that indicate DateTime, don't go further.  Only
				//loop if we didn't find any of these three sections.
				if ( dateTime || dayOfTime )
					type = typeof( DateTime );

				if ( null == type )
				{
					bool numberSectionAtLeastOnce = false;
					bool numberSection2atleastonce = false;
					bool hasFraction = false;
					// see if they are all numeric and optionally have a literal section in the middle
					// as the decimal separator
					//
					for ( int j = 0; j < sections.Count; j++ )
					{
						// One number section gives int. Two number sections split by the
						// decimal-separator literal give decimal. Comma literals, and literals
						// before the first number section, are skipped. Anything else ends the
						// scan as not numeric.
						if ( sections[j] is NumberSection )
						{
							//if it already had two at least once then algorithm has failed
							//cant have two number sections separated by something other than a decimal
							// mask char
							if ( !hasFraction )
							{
								//if already had it once before, then fail
								if ( numberSectionAtLeastOnce )
								{
									numberSectionAtLeastOnce = false;
									numberSection2atleastonce = false;
									break;
								}
								numberSectionAtLeastOnce = true;
							}
							else
							{
								if ( numberSection2atleastonce )
								{
									numberSectionAtLeastOnce = false;
									numberSection2atleastonce = false;
									break;
								}
								numberSection2atleastonce = true;
							}							
						}
						else if ( sections[j] is LiteralSection
							&& 1 == sections[j].DisplayChars.Count )
						{
							//if there was a comma separator, then it is ok, 
							//otherwise if it's not a single point,
							//then exit
							if ( sections[j].DecimalSeperatorChar == sections[j].DisplayChars[0].Char )
							{
								if ( hasFraction )
								{
									numberSectionAtLeastOnce = false;
									numberSection2atleastonce = false;
									break;
								}
								hasFraction  = true;

							}
							else if ( sections[j].CommaChar == sections[j].DisplayChars[0].Char ||
										!numberSectionAtLeastOnce )
								continue;
							else
							{
								numberSectionAtLeastOnce = false;
								numberSection2atleastonce = false;
								break;
							}
						}
						else if ( numberSectionAtLeastOnce || hasFraction )
						{
							numberSectionAtLeastOnce = false;
							numberSection2atleastonce = false;
							break;
						}
						else if ( !(sections[j] is LiteralSection ))
						{
							numberSectionAtLeastOnce = false;
							numberSection2atleastonce = false;
							break;
						}
					}

					if ( numberSectionAtLeastOnce && numberSection2atleastonce )
					{
						type = typeof( decimal );
					}
					else if ( numberSectionAtLeastOnce )
					{
						type = typeof( int );
					}
				}


				// finally default to string if there are any sections
				if ( null == type && sections.Count > 0)
					type = typeof( string );
			}
			catch( Exception e )
			{
				Act.Shared.Diagnostics.Trace.WriteLine( e, Act.Shared.Diagnostics.TraceCategory.Controls, System.Diagnostics.TraceLevel.Info );
			}
			return type;
		}

		#endregion Protected/Internal members

		#region Overlapping Mask Input Implementation
		internal bool InternalInMouseDownGivingFocusToControl
		{
			get
			{
				return this.inMouseDownGivingFocusToControl;
			}

			set
			{
				this.inMouseDownGivingFocusToControl = value;
			}
		}

		// GotFocus handler to show/hide caret appropriatly.
		//
		private void OnControlGotFocus( object sender, EventArgs e )	
		{
			EditorWithMaskEmbeddableUIElement element = this.MaskedEditElementBeingEdited;
			if ( null != element )
			{
				element.DirtyChildElements( );

				// Scroll the display chars into view. The InMouseDown flag is to prevent the
				// scroll when we we're doing the give focus hack in MouseDown processing.
				//
				if ( !this.inMouseDownGivingFocusToControl && this.IsInEditMode && null != this.EditInfo )
					this.EditInfo.ScrollDisplayCharIntoView( this.EditInfo.CaretPosition );

				this.showHideCaretFlag = true;
				if ( NativeWindowMethods.CaretBlinkTime > 0 )
					this.CaretTimer.Start( );
			}
		}

		/// <summary>
		/// Handler for c.Leave event.
		/// </summary>
		/// <param name="sender">Event source</param>
		/// <param name="e">Event args</param>
		private void OnControlLeave( object sender, EventArgs e )
		{
			if ( null != this.EditInfo )
				this.EditInfo.ValidateAllSections( );
		}

		private void OnControlLostFocus( object sender, EventArgs e )
		{
			EditorWithMaskEmbeddableUIElement element = this.MaskedEditElementBeingEdited;
			if ( null != element )
			{
				element.DirtyChildElements( );

				if ( null != element.EditInfo )
				{
					// Losing focus validates all sections, then fills the edit area before the
					// caret stops.
					element.EditInfo.ValidateAllSections( );

					element.EditInfo.EnsureMaskEditAreaFilled( );
				}			
			}

			this.showHideCaretFlag = false;
			this.CaretTimer.Stop( );
		}




		private System.Windows.Forms.Timer CaretTimer
		{
			get
			{
				if ( null == this.caretTimer )
				{
					this.caretTimer = Utilities.CreateTimer( );

					int interval = NativeWindowMethods.CaretBlinkTime;
					// A non-positive system blink time falls back to 500 ms.
					interval = interval <= 0 ? EditorWithMask.DEFAULT_CARET_INTERVAL : interval;

					this.caretTimer.Interval = interval;
					this.caretTimer.Enabled = false;
					this.caretTimer.Tick += new EventHandler( this.CaretTimerTick );
				}

				return this.caretTimer;
			}
		}

		internal void InternalSetShowHideCaretFlag( bool val )
		{
			this.showHideCaretFlag = val;
		}

		internal bool ShowHideCaretFlag
		{
			get
			{
				return this.showHideCaretFlag;
			}
		}


		/// <summary>
		/// Each tick toggles the caret. If edit mode has ended, the timer stops itself so it does
		/// not keep running after the editor has exited.
		/// </summary>
		private void CaretTimerTick( object sender, EventArgs e )
		{
			if ( !this.IsInEditMode )
			{
				this.CaretTimer.Stop( );
				this.showHideCaretFlag = false;
				return;
			}

			EditorWithMaskEmbeddableUIElement element = this.MaskedEditElementBeingEdited;
			if ( null != element )
			{
				if ( this.showHideCaretFlag )
					element.EditInfo.ShowCaret( );
				else
					element.EditInfo.HideCaret( );
			}

			this.showHideCaretFlag = !this.showHideCaretFlag;
		}
		#endregion Overlapping Mask Input Implementation



		#region Events Support Methods

		internal void OnInvalidOperation( Infragistics.Win.UltraWinMaskedEdit.InvalidOperationEventArgs e )
		{
			if (null != this.InvalidOperation)
				this.InvalidOperation ( this, e );

		}

		internal void OnInvalidChar( Infragistics.Win.UltraWinMaskedEdit.InvalidCharEventArgs e )
		{
			if (null != this.InvalidChar)
				this.InvalidChar ( this, e );

		}

		#endregion Events Support Methods

		#region Appearance helpers

		internal void ResolveButtonAppearance( ref AppearanceData appData, ref AppearancePropFlags propFlags, EditorWithMaskEmbeddableUIElement maskedEditEmbeddableElement )
		{
			this.ResolveMaskLiteralsAppearance( ref appData, ref propFlags, 
				maskedEditEmbeddableElement == null ? null : maskedEditEmbeddableElement.Owner, 
				maskedEditEmbeddableElement == null ? null : maskedEditEmbeddableElement.OwnerContext );			
		}

		internal void ResolveButtonAppearance( ref AppearanceData appData, ref AppearancePropFlags propFlags, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			if ( null != owner )
				owner.ResolveAppearance( ownerContext, ref appData, ref propFlags, EmbeddableEditorArea.Button );			
		}

	
		internal void ResolveMaskLiteralsAppearance( ref AppearanceData appData, ref AppearancePropFlags propFlags, EditorWithMaskEmbeddableUIElement maskedEditEmbeddableElement )
		{
			this.ResolveMaskLiteralsAppearance( ref appData, ref propFlags, 
				maskedEditEmbeddableElement == null ? null : maskedEditEmbeddableElement.Owner, 
				maskedEditEmbeddableElement == null ? null : maskedEditEmbeddableElement.OwnerContext );			
		}

		internal void ResolveMaskLiteralsAppearance( ref AppearanceData appData, ref AppearancePropFlags propFlags, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			if ( null != owner )
				owner.ResolveAppearance( ownerContext, ref appData, ref propFlags, EmbeddableEditorArea.MaskLiterals );			
		}

		internal void ResolvePromptCharAppearance( ref AppearanceData appData, ref AppearancePropFlags propFlags, EditorWithMaskEmbeddableUIElement maskedEditEmbeddableElement )
		{
			this.ResolvePromptCharAppearance( ref appData, ref propFlags, 
				maskedEditEmbeddableElement == null ? null : maskedEditEmbeddableElement.Owner, 
				maskedEditEmbeddableElement == null ? null : maskedEditEmbeddableElement.OwnerContext  );				
		}

		internal void ResolvePromptCharAppearance( ref AppearanceData appData, ref AppearancePropFlags propFlags, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			if ( null != owner )
				owner.ResolveAppearance( ownerContext, ref appData, ref propFlags, EmbeddableEditorArea.Prompt );			
		}

		internal void ResolveAppearance( ref AppearanceData appData, 
			ref AppearancePropFlags requestedProps,
			EditorWithMaskEmbeddableUIElement maskedEditEmbeddableElement )
		{
			this.ResolveAppearance( ref appData, ref requestedProps,
				maskedEditEmbeddableElement == null ? null : maskedEditEmbeddableElement.Owner, 
				maskedEditEmbeddableElement == null ? null : maskedEditEmbeddableElement.OwnerContext  );				
		}

		internal void ResolveAppearance( ref AppearanceData appData, 
			ref AppearancePropFlags requestedProps,
			EmbeddableEditorOwnerBase owner,
			object ownerContext )
		{
			if ( null != owner )
				owner.ResolveAppearance( ownerContext, ref appData, ref requestedProps );

			// When the owner has resolved every requested property, the defaults below are
			// skipped.
			if ( 0 == requestedProps )
				return;
			
			// Set our defaults
			//
			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 
				&&
				!appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appData.ForeColor = System.Drawing.SystemColors.WindowText;

				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 
				&&
				!appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				// The default back color is the control color for read-only owners and the window
				// color otherwise.
				bool isReadOnly = false;
				if ( owner != null )
					isReadOnly = owner.IsReadOnly( ownerContext );

				if ( isReadOnly == true )
					appData.BackColor = System.Drawing.SystemColors.Control;
				else
					appData.BackColor = System.Drawing.SystemColors.Window;

				requestedProps &= ~AppearancePropFlags.BackColor;
			}			

			if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 
				&&
				!appData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				appData.BorderColor = System.Drawing.SystemColors.WindowFrame;

				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			if ( ( requestedProps & AppearancePropFlags.AlphaLevel ) != 0 
				&&
				!appData.HasPropertyBeenSet( AppearancePropFlags.AlphaLevel ) )
			{
				// Don't treat an unset alpha level of 0 as fully transparent.
				//
				if ( 0 == appData.AlphaLevel )
				{
					appData.AlphaLevel = 255;
					requestedProps &= ~AppearancePropFlags.AlphaLevel ;
				}
			}

			if ( ( requestedProps & AppearancePropFlags.ImageHAlign ) != 0 
				&&
				!appData.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
			{
				appData.ImageHAlign = HAlign.Left;
				requestedProps &= ~AppearancePropFlags.ImageHAlign ;
			}

			if ( ( requestedProps & AppearancePropFlags.ImageVAlign ) != 0 
				&&
				!appData.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
			{
				appData.ImageVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.ImageVAlign ;
			}

			if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0 
				&&
				!appData.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				appData.TextHAlign = HAlign.Left;
				requestedProps &= ~AppearancePropFlags.TextHAlign ;
			}

			if ( ( requestedProps & AppearancePropFlags.TextVAlign) != 0 
				&&
				!appData.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appData.TextVAlign = VAlign.Top;
				requestedProps &= ~AppearancePropFlags.TextVAlign ;
			}

			if ( ( requestedProps & AppearancePropFlags.ImageBackgroundStyle ) != 0 
				&&
				!appData.HasPropertyBeenSet( AppearancePropFlags.ImageBackgroundStyle ) )
			{
				appData.ImageBackgroundStyle = ImageBackgroundStyle.Centered;
				requestedProps &= ~AppearancePropFlags.ImageBackgroundStyle ;
			}
		}
		#endregion Appearance helpers

		#region Misc methods
		internal void EnsureInEditMode( )
		{
			if ( !this.IsInEditMode )
				throw new System.InvalidOperationException( SR.GetString( "LE_InvalidOperationException_54" ) );		
		}


		internal static CultureInfo GetCultureInfo( IFormatProvider formatProvider )
		{
			if ( formatProvider is CultureInfo )
				return (CultureInfo)formatProvider;

			return CultureInfo.CurrentCulture;
		}

		internal static NumberFormatInfo GetNumberFormatInfo( IFormatProvider formatProvider )
		{		
			if ( formatProvider is NumberFormatInfo )
				return (NumberFormatInfo)formatProvider;

			CultureInfo cultureInfo = EditorWithMask.GetCultureInfo( formatProvider );

			return cultureInfo.NumberFormat;
		}

		internal static DateTimeFormatInfo GetDateTimeFormatInfo( IFormatProvider formatProvider )
		{		
			if ( formatProvider is DateTimeFormatInfo )
				return (DateTimeFormatInfo)formatProvider;

			CultureInfo cultureInfo = EditorWithMask.GetCultureInfo( formatProvider );

			return cultureInfo.DateTimeFormat;
		}
		
		internal static char GetCultureChar( char c, IFormatProvider formatProvider )
		{
			NumberFormatInfo nf = EditorWithMask.GetNumberFormatInfo( formatProvider );
			DateTimeFormatInfo df = EditorWithMask.GetDateTimeFormatInfo( formatProvider );
		
			switch ( c )
			{
				case '.':
					// Mask literals map to culture characters. Only the first character of a
					// multi-character culture separator is used. Empty sign or currency strings
					// keep the literal.
					return nf.NumberDecimalSeparator[0];
				case ',':
					return nf.NumberGroupSeparator[0];
				case ':':
					return df.TimeSeparator[0];
				case '/':
					return df.DateSeparator[0];
				case '+':
				{
					string s = nf.PositiveSign;
					return s.Length > 0 ? s[0] : '+';
				}
				case '-':
				{
					string s = nf.NegativeSign;
					return s.Length > 0 ? s[0] : '-';
				}
				case '$':
				{
					string s = nf.CurrencySymbol;
					return s.Length > 0 ? s[0] : c;
				}
			}

			return c;
		}

		internal static string GetCultureAMPMDesignator( bool am, IFormatProvider formatProvider )
		{																			
			DateTimeFormatInfo df = EditorWithMask.GetDateTimeFormatInfo( formatProvider );
			return am ? df.AMDesignator : df.PMDesignator;
		}

		internal void IllegalOperation( string message )
		{
			InvalidOperationEventArgs e = new Infragistics.Win.UltraWinMaskedEdit.InvalidOperationEventArgs( message );
			this.OnInvalidOperation( e );
			if ( e.Beep )
				this.Beep();
		}

		internal System.Windows.Forms.ContextMenu DefaultContextMenu
		{
			get 
			{		
				if ( this.editContextMenu == null )
					this.editContextMenu = new Infragistics.Win.UltraWinMaskedEdit.EditContextMenu( this );
				return this.editContextMenu;
			}
		}

		internal void ShowContextMenu( Point point )
		{
			EditorWithMaskEmbeddableUIElement element = this.MaskedEditElementBeingEdited;
			if ( null == element )
				return;
	
			// Don't show the default context menu if the control has its own.
			//
			System.Windows.Forms.Control control = element.Owner.GetControl( element.OwnerContext );
			// A control with its own context menu suppresses the default menu.
			if ( null != control && null != control.ContextMenu )
				return;

			this.DefaultContextMenu.Show( control, point );
		}

		internal void ContextMenu_CutEventHandler( )
		{
			if ( this.IsInEditMode && 
				!this.MaskedEditElementBeingEdited.EditInfo.ReadOnly )
			{
				this.MaskedEditElementBeingEdited.EditInfo.Cut();
			}
		}

		internal void ContextMenu_CopyEventHandler( )
		{
			if ( this.IsInEditMode )
				this.MaskedEditElementBeingEdited.EditInfo.Copy();
		}
	
		internal void ContextMenu_PasteEventHandler( )
		{
			if ( this.IsInEditMode && 
				!this.MaskedEditElementBeingEdited.EditInfo.ReadOnly )
			{
				this.MaskedEditElementBeingEdited.EditInfo.Paste();
			}
		}	
	
		internal void ContextMenu_SelectAllEventHandler( )
		{
			if ( this.IsInEditMode )
				this.MaskedEditElementBeingEdited.EditInfo.SelectAll();
		}

		#endregion Misc methods

		#region Public members
		/// <summary>
		/// Determines whether the spin button portion of the control is displayed.
		/// </summary>
		/// <remarks>
		/// SpinButtonDisplayStyle determines whether the spin button portion of the control is displayed.
		/// If this portion of the control is included, the SpinButton property lets you select the spin
		/// button style: none, increment/decrement arrows or add/subtract arrows.
		/// </remarks>
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		[ Browsable (false) ]
		public SpinButtonDisplayStyle SpinButtonDisplayStyle 
		{ 
			get
			{
				return this.spinButtonDisplayStyle;
			}
			set
			{
				if ( value != this.spinButtonDisplayStyle )
				{
					if(!Enum.IsDefined(typeof(SpinButtonDisplayStyle),value))
						throw new InvalidEnumArgumentException(SR.GetString("LE_ArgumentException_55"),(int)value,typeof(SpinButtonDisplayStyle));
		
					this.spinButtonDisplayStyle = value;

					// Notify prop change on the element so 
					// appropriate playouts can be done
					//
					this.NotifyPropChange(  Infragistics.Win.UltraWinMaskedEdit.PropertyIds.SpinButtonDisplayStyle );
                    
					if ( this.IsInEditMode && null != this.MaskedEditElementBeingEdited )
						this.MaskedEditElementBeingEdited.DirtyChildElements();
				}
			}

		}

		/// <summary>
		/// Resets the SpinButtonDisplayStyle property to its default value.
		/// </summary>
		/// <remarks>
		/// <p class="body">The ResetSpinButtonDisplayStyle method resets the SpinButtonDisplayStyle property to its default value.</p>
		/// </remarks>
		public void ResetSpinButtonDisplayStyle ()
		{
			this.SpinButtonDisplayStyle = Infragistics.Win.SpinButtonDisplayStyle.None ; 
		}

		/// <summary>
		/// Plays the specified system sound.
		/// </summary>
		/// <remarks>
		/// <p class="body">Generally, in situations where</p>
		/// <p class="body">1. The user hits Enter, but the text extends beyond the area allowed by the caption of the mask.</p>
		/// <p class="body">or</p>
		/// <p class="body">2. The user hits Escape.</p>
		/// <p class="body">The control plays a system sound to alert or warn the user.</p>
		/// </remarks>
		public void Beep( )
		{			
			Microsoft.VisualBasic.Interaction.Beep();
		}

		/// <summary>
		/// Determines the collection of sections that describe the EditorWithMask
		/// </summary>
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		[ Browsable (false) ]
		public Infragistics.Win.UltraWinMaskedEdit.SectionsCollection Sections 
		{
			get
			{
				this.EnsureInEditMode();
				return this.EditInfo.Sections;
			}
		}

		/// <summary>
		/// Returns the entire collection of DisplayChar objects, which is a combination
		/// of all DisplayChar objects which make up all sections of the EditorWithMask.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is handy for setting the properties for the EditorWithMask object's renderings.  For example, if the requirement was to render all the digits as bold, but to leave the edit control and all the literals alone, then you could use this property to set  to isolate the DisplayChar objects which are of type DigitChar class.</p>
		/// </remarks>
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		[ Browsable (false ) ]
		public Infragistics.Win.UltraWinMaskedEdit.DisplayCharsCollection DisplayChars
		{
			get
			{
				this.EnsureInEditMode();
				if ( null == this.EditInfo )
					return null;

				SectionsCollection sections = this.EditInfo.Sections;

				// create and build the new collection it the sections collection
				// has changed
				//

				if ( !object.ReferenceEquals( this.displayChars_Sections, sections ) )
				{
					if ( this.displayChars == null )
						this.displayChars = new DisplayCharsCollection();
                    
					this.displayChars.Clear();
					
					if ( null != sections )
					{
						for ( int j = 0; j < sections.Count; j++ )
						{
							SectionBase section = sections[j];
							// add the display chars for this section to our main
							// DisplayChars collection
							for ( int i = 0; i < section.DisplayChars.Count; i++ )
							{
								this.displayChars.Add( section.DisplayChars[i] );
							}
						}
					}

					// and set the copy of the sections referenced for the DisplayChars collection
					//
					this.displayChars_Sections = sections;
				}

				return this.displayChars;
			}
		}

		#endregion Public members

		#region Static Methods

		/// <summary>
		/// Determines whether the specifed type is supported by the masked edit control.
		/// </summary>
		/// <param name="dataType">The data type being checked.</param>
		public static bool SupportsDataType( Type dataType )
		{			
			Type type = dataType;
			if ( (System.Type)null == type )
				return false;
			if ( typeof( DateTime ) != type &&
				typeof( Int16 ) != type &&
				typeof( Int32 ) != type &&
				typeof( Int64 ) != type &&
				typeof( UInt16 ) != type &&
				typeof( UInt32 ) != type &&
				typeof( UInt64 ) != type &&
				typeof( short ) != type &&
				typeof( int ) != type &&
				typeof( long ) != type &&
				typeof( byte ) != type &&
				typeof( SByte ) != type &&
				typeof( decimal ) != type &&
				typeof( string ) != type &&
				typeof( double ) != type &&
				typeof( Single ) != type )
				return false;

			return true;
		}

		/// <summary>
		/// Gets the default mask for Time values
		/// </summary>
		/// <param name="formatProvider">Culture-specific formatting provider which determines localized placement of mask characters for TimeChar sections</param>
		public string CalcDefaultTimeMask( IFormatProvider formatProvider )
		{
			DateTimeFormatInfo dateInfo = EditorWithMask.GetDateTimeFormatInfo( formatProvider );
			bool longtime = false, ampm = false;
			string shortPattern = dateInfo.ShortTimePattern;
			if ( shortPattern != null && shortPattern.Length > 0 )
			{
				// The time mask gains seconds if the short time pattern contains 's', and an AM/PM
				// part if it contains 't'.
				longtime = shortPattern.IndexOfAny( new char[] { 's', 'S' } ) >= 0;
				ampm = shortPattern.IndexOfAny( new char[] { 't', 'T' } ) >= 0;
			}
			string mask = longtime ? "hh:mm:ss" : "hh:mm";
			if ( ampm )
				mask += " tt";
			return mask.Replace( ':', EditorWithMask.GetCultureChar( ':', formatProvider ) );
		}

		/// <summary>
		/// Gets the default mask for Date values
		/// </summary>
		/// <param name="formatProvider">Culture-specific formatting provider which determines localized placement of mask characters for DateTimeChar sections</param>
		public string CalcDefaultDateMask( IFormatProvider formatProvider )
		{
			DateTimeFormatInfo dateInfo = EditorWithMask.GetDateTimeFormatInfo( formatProvider );
			string shortPattern = dateInfo.ShortDatePattern;
			string mask = null;
			if ( shortPattern != null && shortPattern.Length > 0 )
			{
				// The ordering of month, day and year is determined by the index
				// at which each of the letters first occurs in the ShortDatePattern.
				//
				int indexM = shortPattern.IndexOfAny( new char[] {'m','M' } );
				int indexD = shortPattern.IndexOfAny( new char[] {'d','D' } );
				int indexY = shortPattern.IndexOfAny( new char[] {'y','Y' } );

				// check for yyyy vs. yy - so we know how many chars are in the year portion.
				// if characters == 3 then it must be the long year, which would have 4 characters.
				int dif = shortPattern.LastIndexOfAny( new char[] { 'y', 'Y' } ) - indexY;
				string year = dif > 2 ? "yyyy" : "yy";

				// M before D before Y
				if ( indexM <= indexD && indexM <= indexY )
				{
					if ( indexD < indexY )
						mask = "mm/dd/" + year;
					else
						mask = "mm/" + year + "/dd";
				}
					// D before M before Y
				else if ( indexD <= indexM && indexD <= indexY )
				{
					if ( indexM < indexY )
						mask = "dd/mm/" + year;
					else
						mask = "dd/" + year + "/mm";
				}
				else if ( indexY <= indexM && indexY <= indexD )
				{
					// Y before M before D
					if ( indexM  < indexD )
						mask = year + "/mm/dd";
						// Y before D before M
					else
						mask = year + "/dd/mm" ;
				}
			}

			// For those cultures without a ShortDatePattern
			if ( mask == null ) 
			{	
				mask = "mm/dd/yyyy";
			}
			return mask.Replace( '/', EditorWithMask.GetCultureChar( '/', formatProvider ) );
		}

		/// <summary>
		/// Gets the default mask for Currency values
		/// </summary>
		/// <param name="formatProvider">Culture-specific formatting provider which determines localized placement of mask characters for Currency (decimal) sections</param>
		public string CalcDefaultCurrencyMask( IFormatProvider formatProvider )
		{
			NumberFormatInfo numberFormatInfo =	EditorWithMask.GetNumberFormatInfo( formatProvider );
			int numDigits = 9;
			StringBuilder mask = new  System.Text.StringBuilder( 15 );
			mask.Append( numberFormatInfo.CurrencySymbol );
			mask.Append( ' ' );

			// Do the number part
			int groupNum = 0;
			int iLastCommaIndex = 0;	// so we know when to add a comma

			// CurrencyGroupSizes is the number of digits to be grouped before the next comma
			int[] groupSizes = numberFormatInfo.CurrencyGroupSizes;

			// We'll run through the digits backwards, then reverse
			StringBuilder reversedMask = new System.Text.StringBuilder( 15 );
			// Nine digits are built right to left, with a comma inserted each time a group fills.
			// For example, group sizes {3} give "nnn,nnn,nnn". Sizes past the end of the array
			// repeat the last size.
			for ( int i = 0; i < numDigits; i++ )
			{
				int groupDigits;
				if ( groupNum < groupSizes.Length )
					groupDigits = groupSizes[groupNum];
				else
					// If we run past the end, use the last group size over and over
					groupDigits = groupSizes[groupSizes.Length-1];

				// At this point, it's time to put in the comma
				if ( i == iLastCommaIndex + groupDigits )
				{
					iLastCommaIndex = i;
					reversedMask.Append( ',' );
					++groupNum;
				}

				// Always add the current digit
				reversedMask.Append( 'n' );
			}

			// We've got the number part backwards, so reverse it and add to the end of our mask
			for ( int i = reversedMask.Length-1; i >= 0; i-- )
			{
				mask.Append( reversedMask[i] );
			}

			// The decimal places follow the culture. For example, 2 appends ".nn". The '.' and ','
			// here are mask characters, not culture characters.
			if ( numberFormatInfo.CurrencyDecimalDigits > 0 )
			{
				mask.Append( '.' );
				mask.Append( new string( 'n', numberFormatInfo.CurrencyDecimalDigits ) );
			}
			return mask.ToString();
		}

		/// <summary>
		/// Gets the default  mask for Double and Single float values
		/// </summary>
		/// <param name="formatProvider">Culture-specific formatting provider which determines localized placement of mask characters for Double and Single sections</param>
		public string CalcDefaultDoubleMask( IFormatProvider formatProvider )
		{
			NumberFormatInfo numberFormatInfo =	EditorWithMask.GetNumberFormatInfo( formatProvider );
			int numDigits = 9;
			StringBuilder mask = new System.Text.StringBuilder( 15 );

			// Do the number part
			int groupNum = 0;
			int iLastCommaIndex = 0;	// so we know when to add a comma

			// NumberGroupSizes is the number of digits to be grouped before the next comma
			int[] groupSizes = numberFormatInfo.NumberGroupSizes;

			// We'll run through the digits backwards, then reverse
			StringBuilder reversedMask = new StringBuilder( 15 );
			for ( int i = 0; i < numDigits; i++ )
			{
				int groupDigits;
				if ( groupNum < groupSizes.Length )
					groupDigits = groupSizes[groupNum];
				else
					// If we run past the end, use the last group size over and over
					groupDigits = groupSizes[groupSizes.Length-1];

				// At this point, it's time to put in the comma
				if ( i == iLastCommaIndex + groupDigits )
				{
					iLastCommaIndex = i;
					reversedMask.Append( ',' );
					++groupNum;
				}

				// Always add the current digit
				reversedMask.Append( 'n' );
			}

			// We've got the number part backwards, so reverse it and add to the end of our mask
			for ( int i = reversedMask.Length-1; i >= 0; i-- )
			{
				mask.Append( reversedMask[i] );
			}

			if ( numberFormatInfo.NumberDecimalDigits > 0 )
			{
				mask.Append( '.' );
				mask.Append( new string( 'n', numberFormatInfo.NumberDecimalDigits ) );
			}
			return mask.ToString();
		}

		/// <summary>
		/// Determines whether the specied Mask matches DataType
		/// </summary>
		public static bool IsMaskValidForDataType( Type dataType, string mask, IFormatProvider formatProvider )
		{
			if ( null == mask )
				return false;

			ParsedMask maskParseResult = new ParsedMask( mask, formatProvider );
			SectionsCollection sections = maskParseResult.Sections;

			Type type = dataType;

			if ( typeof( DateTime ) == type )
			{
				int nMonth = 0;
				int nDay = 0;
				int nYear = 0;
				int nHour = 0;
				int nMinute = 0;
				int nSecond = 0;
				int nAMPM = 0;

				for ( int i = 0 ; i < sections.Count; i++ )
				{
					SectionBase section = sections[ i ];

					if ( section is Infragistics.Win.UltraWinMaskedEdit.DaySection )
					{
						++nDay;
					}
					else if ( section is Infragistics.Win.UltraWinMaskedEdit.YearSection)
					{
						++nYear;
					}
					else if ( section is Infragistics.Win.UltraWinMaskedEdit.MonthSection)
					{
						++nMonth;
					}
					else if ( section is Infragistics.Win.UltraWinMaskedEdit.MinuteSection)
					{
						++nMinute;
					}
					else if ( section is Infragistics.Win.UltraWinMaskedEdit.HourSection) 
					{
						++nHour;
					}
					else if( section is Infragistics.Win.UltraWinMaskedEdit.SecondSection )
					{
						++nSecond;
					}
					else if (section is Infragistics.Win.UltraWinMaskedEdit.AMPMSection ) 
					{
						++nAMPM;
					}
					else if ( !(section is Infragistics.Win.UltraWinMaskedEdit.LiteralSection ) )
					{
						// No, if any of these fail, you cannot have a datetime mask.
						//
						return false;
					}
				}

				// Each date/time part may occur at most once and at least one of
				// month, day, year or hour must be present.
				//
				bool isValid = nMonth <= 1 && nDay <= 1 && nYear <= 1 && nHour <= 1 && nMinute <= 1 && nSecond <= 1 && nAMPM <= 1;
				isValid = isValid &&  ( 1 == nMonth || 1 == nDay || 1 == nYear || 1 == nHour );
				return isValid;
			}
			else if( typeof( byte ) == type ||
				typeof( SByte ) == type ||
				typeof( Int16 ) == type ||
				typeof( UInt16 ) == type ||
				typeof( short ) == type ||
				typeof( Int32 ) == type ||
				typeof( UInt32 ) == type ||
				typeof( int ) == type ||						
				typeof( UInt64 ) == type ||
				typeof( Int64 ) == type ||
				typeof( long ) == type )
			{
				int numericSections = 0;
				for ( int i = 0 ; i < sections.Count; i++ )
				{
					if ( EditorWithMask.IsSectionNumeric( sections[ i ] ) )
					++numericSections;
					
					// Integers need exactly one numeric section, so the scan stops at two.
					if ( numericSections >= 2 )
						break;
				}
				return ( 1 == numericSections );
			}
			else if ( typeof( double ) == type ||
				typeof( Single ) == type ||
				typeof( decimal ) == type	)
			{
				SectionBase wholePart = null;
				SectionBase fractionPart = null;
				bool foundSeparator = false;
				for ( int i = 0 ; i < sections.Count; i++ )
				{
					if ( Infragistics.Win.EditorWithMask.IsSectionNumeric( sections[i] ) )
					{
						if ( false == foundSeparator )
						{
							wholePart = sections[ i ] ;
						}
						else if ( null == fractionPart )
						{
							fractionPart = sections[ i ] ;
						}
						else
						{
							return false;
						}
					}
					else if ( sections[ i ] is Infragistics.Win.UltraWinMaskedEdit.LiteralSection
						&& 1 == sections[ i ].DisplayChars.Count 
						&& sections[ i ].CommaChar == sections[ i ].DisplayChars[ 0 ].Char )
					{
						// A comma literal before the separator resets the whole part, so digit
						// groups split by commas are still accepted. A comma after the separator
						// rejects the mask.
						if ( false == foundSeparator )
							wholePart = null; // Set the wholepart back to null as it's in searching for valid whole/fractional-part mode
						else
							return false;
					}
					else if ( ( sections[ i ] is Infragistics.Win.UltraWinMaskedEdit.LiteralSection
						&& 1 == sections[ i ].DisplayChars.Count 
						&& sections[ i ].DecimalSeperatorChar == sections[ i ].DisplayChars[ 0 ].Char  )  )
					{
						foundSeparator = true;
					}
					else // If none of these are the case, then you can't possibly have a masked input, invalid mask or whatever
					{
						if ( ( null != wholePart || null != fractionPart ) || foundSeparator )
							return false;
					}
				}
				return( null != wholePart || null != fractionPart );
			}
			else if ( typeof( string ) == type  )
				return true; // Any mask is a valid string mask, obviously.
			else
				return false; // Everything else is used for casting.
		}
		#endregion Static Methods

		#region Clip Operations

		/// <summary>
		/// Returns a string composed of the specified maskMode (e.g. IncludeLiteralsAndPromptChars), for instance: 025-37-1653 (IncludeLiteralsAndPromptChars).
		/// </summary>
		/// <param name="maskMode">Determines the format of the returned value</param>
		public string GetText( MaskMode maskMode ) 
		{			
			this.EnsureInEditMode();
			return this.MaskedEditElementBeingEdited.EditInfo.GetText( maskMode );
		}

		/// <summary>
		/// Sets the text of the masked edit control
		/// </summary>
		/// <param name="text">The text to set in the masked edit.</param>
		public void SetText( string text )
		{
			this.EnsureInEditMode();
			this.MaskedEditElementBeingEdited.EditInfo.SetText( text );
		}
		#endregion Clip Operations

		#region SelectableText Related
		
		#region SelectedTextBackColor

		/// <summary>
		/// Determines the backcolor for selected edit text.
		/// </summary>
		/// <remarks>
		/// <p class="body">You can change the default selection colors to suit a specific EditorWithMask by setting the SelectedTextBackColor property.</p> 
		/// <p class="body">Note: The SelectedTextBackColor property is very useful when you place multiple masked edit controls on a form with permanent selection disabled since each individually owned element can display different selection colors.  Sometimes there could be an issue whereby the user can't see the selection highlighting because the user as set an unusal colors for SelectedTextForeColor and SelectedTextBackColor from system settings.</p>
		/// </remarks>
		[LocalizedDescription("LD_EditorWithMask_P_SelectedTextBackColor")]
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		[ Browsable (false) ]
		public System.Drawing.Color SelectedTextBackColor
		{
			get
			{
				// Color.Empty stands for "use the system highlight color", so that color is
				// returned until another color is set.
				return System.Drawing.Color.Empty == 
					this.selectedTextBackColor ? 
					System.Drawing.SystemColors.Highlight :
					this.selectedTextBackColor;
			}
			set
			{
				if ( value != this.selectedTextBackColor )
				{
					this.selectedTextBackColor = value;
					this.NotifyPropChange( Infragistics.Win.UltraWinMaskedEdit.PropertyIds.SelectedTextBackColor );
				}
			}
		}

		/// <summary>
		/// Resets the SelectedTextBackColor to its default appearance values.
		/// </summary>
		public void ResetSelectedTextBackColor ()
		{
			this.SelectedTextBackColor = System.Drawing.SystemColors.Highlight ;
		}
		#endregion SelectedTextBackColor
	
		#region SelectedTextForeColor

		/// <summary>
		/// Determines the forecolor for selected edit text.
		/// </summary>
		/// <remarks>
		/// <p class="body">You can change the default selection colors to suit a specific EditorWithMask by setting the SelectedTextForeColor property.</p> 
		/// <p class="body">Note: The SelectedTextForeColor property is very useful when you place multiple masked edit controls on a form with permanent selection disabled since each individually owned element can display different selection colors.  Sometimes there could be an issue whereby the user can't see the selection highlighting because the user as set an unusal colors for SelectedTextForeColor and SelectedTextBackColor from system settings.</p>
		/// </remarks>
		[LocalizedDescription("LD_EditorWithMask_P_SelectedTextForeColor")]
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		[ Browsable (false) ]
		public System.Drawing.Color SelectedTextForeColor
		{
			get
			{
				// As with the back color, Color.Empty means the system highlight text color is
				// used.
				return System.Drawing.Color.Empty == 
					this.selectedTextForeColor ? 
					System.Drawing.SystemColors.HighlightText :
					this.selectedTextForeColor;
			}
			set
			{
				if ( value != this.selectedTextForeColor )
				{
					this.selectedTextForeColor = value;
					this.NotifyPropChange( Infragistics.Win.UltraWinMaskedEdit.PropertyIds.SelectedTextForeColor );
				}
			}			
		}
		
		/// <summary>
		/// Resets the SelectedTextForeColor to its default appearance values.
		/// </summary>
		public void ResetSelectedTextForeColor ()
		{
			this.SelectedTextForeColor = System.Drawing.SystemColors.HighlightText ;
		}
		#endregion SelectedTextForeColor
	
		/// <summary>
		/// Gets or sets the value that determines whether values are inserted or overtyped (or replaced) in edit areas.
		/// </summary>
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		[ Browsable (false) ]
		public bool InsertMode 
		{ 
			get
			{
				this.EnsureInEditMode();
				return this.MaskedEditElementBeingEdited.EditInfo.InsertMode;
			}
			set
			{
				this.EnsureInEditMode();
				this.MaskedEditElementBeingEdited.EditInfo.InsertMode = value;
			}
		}

		/// <summary>
		/// Selects all the edit areas in a masked edit control.
		/// </summary>
		public void SelectAll()
		{
			this.EnsureInEditMode();
			this.MaskedEditElementBeingEdited.EditInfo.SelectAll();
		}

		/// <summary>
		/// Deletes the selected edit areas in the masked edit control.
		/// </summary>
		public bool Delete()
		{
			this.EnsureInEditMode();
			return this.MaskedEditElementBeingEdited.EditInfo.Delete ();
		}

		/// <summary>
		/// Copies the selected edit areas from a masked edit control to the clipboard.
		/// </summary>
		public void Copy()
		{
			this.EnsureInEditMode();
			this.MaskedEditElementBeingEdited.EditInfo.Copy();
		}

		/// <summary>
		/// Copies the selected edit areas from a masked edit control to clipboard and deletes the selected edit areas from the masked edit control.
		/// </summary>
		public void Cut()
		{
			this.EnsureInEditMode();
			this.MaskedEditElementBeingEdited.EditInfo.Cut();
		}

		/// <summary>
		/// Inserts the clipboard contents into a masked edit control.
		/// </summary>
		public void Paste()
		{
			this.EnsureInEditMode();
			this.MaskedEditElementBeingEdited.EditInfo.Paste();
		}

		/// <summary>
		/// Toggles the control between insert and overtype modes.
		/// </summary>
		public void ToggleInsertMode()
		{
			this.EnsureInEditMode();
			this.MaskedEditElementBeingEdited.EditInfo.ToggleInsertMode();
		}
		#endregion SelectableText Related

		#region Action Mapping Related

		
		/// <summary>
		/// Determines the current state of the cursor or caret, which indicates whether the Masked EdiText control is in edit mode, and cursor's location in relation to the mask sections or literal chars.	
		/// </summary>
	    [ DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		[ Browsable (false) ]
		public MaskedEditState CurrentState
		{
			get
			{
				MaskedEditState state = MaskedEditState.None;

				if ( this.IsInEditMode && null != this.MaskedEditElementBeingEdited )
					state = this.MaskedEditElementBeingEdited.EditInfo.CurrentState;
				else
					state = MaskedEditState.NotInEditMode;
				
				return state;
			}
		}


		/// <summary>
		/// Determines the List of action mappings services that relate to method PerformAction.
		/// </summary>
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		[ Browsable (false) ]
		public Infragistics.Win.UltraWinMaskedEdit.KeyActionMappings KeyActionMappings
		{
			get
			{
				if ( this.keyActionMappings == null )
					this.keyActionMappings = new Infragistics.Win.UltraWinMaskedEdit.KeyActionMappings();

				return this.keyActionMappings;
			}
		}


		/// <summary>
		/// Provides a way to execute any of the action mappings within Masked Editor environment.
		/// </summary>
		/// <seealso cref="CurrentState" />
		/// <seealso cref="KeyActionMappings" />
		public bool PerformAction( Infragistics.Win.UltraWinMaskedEdit.MaskedEditAction actionCode, bool shift, bool control )
		{
			this.EnsureInEditMode();

			// The action runs only if the key mappings allow it in the current state. Otherwise
			// the method returns false without acting.
			return this.KeyActionMappings.IsActionAllowed( (Enum)actionCode, (int)this.CurrentState ) ? this.EditInfo.PerformAction( actionCode, shift, control ) : false;
		}

		#endregion Action Mapping Related

		#region DisplayNullTextWhenNotFocused
		/// <summary>
		/// Indicates whether to display the contents of the control's <see cref="EmbeddableEditorBase.ValueWhenUnfocused"/> property when unfocused and the cell value is null.
		/// </summary>
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		[ Browsable (false) ]
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public bool DisplayNullTextWhenNotFocused
		{
			get
			{
				return this.displayNullTextWhenNotFocused;
			}
			set
			{
				this.displayNullTextWhenNotFocused = value;
			}
		}
		#endregion DisplayNullTextWhenNotFocused

		#region ParsedMask Caching Infrastructure

		internal class MaskCache
		{
			private string mask;
			private IFormatProvider formatProvider;

			internal MaskCache( string mask, IFormatProvider formatProvider )
			{
				if ( null == mask )
					throw new ArgumentNullException( "mask" );

				this.mask = mask;
				this.formatProvider = formatProvider;
			}

			public override bool Equals( object obj )
			{
				MaskCache objAsMaskCache = obj as MaskCache;
			
				if ( null != objAsMaskCache )
				{
					if ( false == objAsMaskCache.mask.Equals( this.mask ) )
						return false;

					// Providers match by reference or by Equals. One null and one non-null
					// provider never match. The hash uses only the mask, so it stays consistent
					// with Equals.
					if ( object.ReferenceEquals( this.formatProvider, objAsMaskCache.formatProvider ) )
						return true;

					if ( null != this.formatProvider && null != objAsMaskCache.formatProvider )
						return this.formatProvider.Equals( objAsMaskCache.formatProvider );
				}

				return false;
			}

			public override int GetHashCode()
			{
				return this.mask.GetHashCode();
			}
		}

		internal Hashtable ParsedMaskCache
		{
			get
			{
				if ( null == this.parsedMaskHash )
				{
					this.parsedMaskHash = new Hashtable( 10 );
				}

				return this.parsedMaskHash;
			}
		}


		#endregion // ParsedMask Caching Infrastructure

		#region Cloning and Text Conversion

		/// <summary>
		/// Returns the default input mask for the specified format provider, or null to use the mask for the data type.
		/// </summary>
		/// <param name="formatProvider">Culture-specific formatting provider.</param>
		protected internal virtual string GetDefaultInputMask( IFormatProvider formatProvider )
		{
			return null;
		}

		/// <summary>
		/// Called when a property of a sub object has changed.
		/// </summary>
		/// <param name="info">Information about the change.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo info )
		{
			base.OnSubObjectPropChanged( info );
		}

		object ICloneable.Clone( )
		{
			EditorWithMask editor = new EditorWithMask( );
			editor.InitializeFrom( this );
			return editor;
		}

		/// <summary>
		/// Initializes the editor settings.
		/// </summary>
		/// <param name="source">The other editor.</param>
		protected override void InitializeFrom( EmbeddableEditorBase source )
		{
			base.InitializeFrom( source );

			EditorWithMask editor = source as EditorWithMask;
			// The setting is copied from the source argument into this editor, which is the editor
			// being initialized here.
			if ( editor != null )
				this.spinButtonDisplayStyle = editor.spinButtonDisplayStyle;
		}

		internal string InternalBaseDataValueToText( object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			return base.DataValueToText( valueToConvert, owner, ownerContext );
		}

		/// <summary>
		/// Converts the value to its masked display text.
		/// </summary>
		/// <param name="valueToConvert">The value to convert.</param>
		/// <param name="owner">The owner of the editor.</param>
		/// <param name="ownerContext">The owner context.</param>
		public override string DataValueToText( object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			// A fresh MaskInfo is built for each call, so the text always uses the owner's current
			// mask and value rather than the edit state.
			MaskInfo maskInfo = new MaskInfo( this, owner, ownerContext );
			maskInfo.InternalRefreshValue( );
			return maskInfo.GetDisplayText( );
		}

		#endregion Cloning and Text Conversion

		#region Constants

		internal static int      DEFAULT_PADDING					= 1;
		internal static int      DEFAULT_CARET_WIDTH_IN_INSERT_MODE = 1;
		internal static int      DEFAULT_CARET_INTERVAL           = 500;
		internal static char     DEFAULT_PROMPT_CHAR              = '_';
		internal static char     DEFAULT_PAD_CHAR                 = ' ';
		internal static MaskMode DEFAULT_DISPLAY_MODE             = MaskMode.IncludeBoth;
		internal static MaskMode DEFAULT_DATA_MODE				  = MaskMode.IncludeLiterals;
		internal static MaskMode DEFAULT_CLIP_MODE				  = MaskMode.IncludeLiterals;
		internal static string	 LOCALIZED_ESCAPE_SEQUENCE		  = "{LOC}";
        #endregion Constants

		#region Delegates and Event Handlers

	#region --- Delegates ---

		// When Mask is invalid, EditorWithMask raises InvalidOperation event, which would expose information.
		/// <summary>
		/// Events handler for the InvalidOperation event.  Occurs when an invalid operation is performed on the control.
		/// </summary>
		public delegate void InvalidOperationEventHandler(object sender,Infragistics.Win.UltraWinMaskedEdit.InvalidOperationEventArgs e);

		/// <summary>
		/// Events handler for the InvalidChar event.  Occurs when an inappropriate user input is detected.
		/// </summary>
		public delegate void InvalidCharEventHandler(object sender,Infragistics.Win.UltraWinMaskedEdit.InvalidCharEventArgs e);

	#endregion

	#endregion Delegates and Event Handlers
	}
}
