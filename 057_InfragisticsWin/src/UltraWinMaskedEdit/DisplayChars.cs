using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Globalization;

using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    #region DisplayCharBase Class

    /// <summary>
    /// Abstract base class for all display chars.
    /// </summary>
    public abstract class DisplayCharBase : SubObjectBase
    {
        #region Private Variables

        /// <summary>
        /// Case filter applied by Filter to every char before it is matched or stored.
        /// </summary>
        private FilterType filterType;

        private DisplayCharIncludeMethod includeMethod;

		private SectionBase section = null;

		private bool required = false;

		/// <summary>
		/// Cached position in the owning section's DisplayChars, -1 until first looked up; Index
		/// revalidates it on every read.
		/// </summary>
		private int index = -1;
		
		#endregion // Private Variables

		#region Abstract Members

		internal abstract bool MatchChar( char c );

		internal abstract bool IsEditable
		{
			get;
		}

		internal abstract char Char
		{
			get;
			set;
		}

		internal abstract DisplayCharBase InternalClone( SectionBase section );

		#endregion // Abstract Members

		#region Constructor
		

        internal DisplayCharBase() { }

            internal DisplayCharBase( SectionBase section ) 
        { 
            this.Initialize( section );
        }
		#endregion //Constructor

		#region Initialize

		internal void Initialize( SectionBase section )
		{
			this.section = section;
		}

		#endregion // Initialize
        
		#region FilterType

		internal FilterType FilterType
		{
			get
			{
				return this.filterType;
			}
			set
			{
				this.filterType = value;
			}
		}
		#endregion // FilterType

		#region Section

		internal SectionBase Section
		{
			get 
			{
				return this.section;
			}
		}

		#endregion // Section

		#region Index

		internal int Index
        {
            get
            {
				// The cache is trusted only when the slot still holds this instance, so inserting
				// or removing chars in the section falls back to a linear IndexOf.
				DisplayCharsCollection chars = Section.DisplayChars;

				int count = chars.Count;

				if ( this.index >= 0 && this.index < count && this == chars[ this.index ] )
					return this.index;

				// IndexOf yields -1 when this char is no longer in its section, and that -1 is
				// cached and returned.
				this.index = chars.IndexOf(this);

				return this.index;
            }
        }
		#endregion // Index

		#region OverallIndexInEdit

		internal int OverallIndexInEdit
		{
			get
			{
				// A section not placed in the edit has no overall position.
				if ( Section.Index < 0 ) 
					return -1;
				if ( Section.Index == 0 )
					return Index;
				if ( null == Section.PrevSection )
					return Index;
				
                DisplayCharBase dispChar = Section.PrevSection.LastDisplayChar;

				// The offset is derived recursively from the previous section's last char.
				// Example: previous section ends at overall index 4 and this char has Index 2,
				// giving 4 + 1 + 2 = 7. An empty previous section contributes 0, so the chain
				// restarts at this section.
				return ( dispChar != null ? dispChar.OverallIndexInEdit + 1 : 0 ) + this.Index;
			}
		}
		#endregion // OverallIndexInEdit

		#region IsEmpty

		internal virtual bool IsEmpty
		{
			get
			{
				return '\0' == this.Char;
			}
		}
		#endregion // IsEmpty

		#region IsSelected

		internal bool IsSelected
		{
			get
			{
				// SSP 7/26/02 Bug fix
				// VS picks IsSelected property to put into the quick watch and it crashes.
				// Do the null-check on MaskedEditElementBeingEdited.
				//
				if ( null != this.MaskedEdit && null != this.MaskedEdit.MaskedEditElementBeingEdited &&
					// SSP 5/29/02
					// There is another place we need to do this. If the element being edited is different
					// from this display char but has the same mask as this element's mask then we need
					// to return false from here. This is so that when the navigation happens with select
					// all in, don't select all the characters in this element.
					//
					this.MaskedEdit.MaskedEditElementBeingEdited.MaskInfo == this.MaskInfo )
				{
					EditInfo info = this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo;

					if ( null != info )
					{
						// The selection range is half-open: start 3 with length 2 selects overall
						// indexes 3 and 4 only.
						int overallIndexInEdit = this.OverallIndexInEdit;

						return overallIndexInEdit >= info.SelectionStart && 
							overallIndexInEdit < info.SelectionStart + info.SelectionLength;
					}
				}

				return false;
			}
		}
		#endregion // IsSelected

		#region DrawSelected

		internal bool DrawSelected
		{
			get
			{
				// Selection colours are used only while the mask is being edited and has focus; an
				// unfocused selection draws as plain text.
				return this.IsSelected && this.MaskInfo.IsBeingEditedAndFocused;
			}
		}
		#endregion // DrawSelected

		#region Appearance & HasAppearance Property

		// SSP 2/18/02
		// Added the Appearance and HasAppearance properties.
		//
		private AppearanceHolder appearanceHolder = null;

		/// <summary>
		/// Appearance object used for drawing this display char.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public AppearanceBase Appearance
		{
			get
			{
				if ( null == this.appearanceHolder )
				{
					this.appearanceHolder = new AppearanceHolder();
					// The holder is created lazily and hooked to the change handler on first
					// access, so a char that never touches Appearance allocates nothing.
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.appearanceHolder.Appearance;
			}
			set
			{
				// The assignment is skipped only when an appearance already exists and is the same
				// instance, which avoids a redundant Appearance notification.
				if ( null == this.appearanceHolder || !this.appearanceHolder.HasAppearance || value != this.appearanceHolder.Appearance )
				{
					if ( null == this.appearanceHolder )
					{
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.appearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the a non-default Appearance object was allocated for this display character.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasAppearance
		{
			get
			{
				return null != this.appearanceHolder && this.appearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true if the Appearance's property values should be serialized.
		/// </summary>
		private bool ShouldSerializeAppearance()
		{
			// HasAppearance is checked first because appearanceHolder may still be null.
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the appearance object to new instance.
		/// </summary>
		private void ResetAppearance( )
		{
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.Appearance );
			}
		}

        #endregion // Appearance & HasAppearance Property

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a property of a sub object changes.
		/// </summary>
		/// <param name="info"></param>
		protected override void OnSubObjectPropChanged( Infragistics.Shared.PropChangeInfo info )
		{
			// Appearance changes are forwarded up through the section's collection so the owner
			// hears them as a collection-level Appearance change.
			if ( this.HasAppearance && info.Source == this.appearanceHolder.RootAppearance )
				this.Section.DisplayChars.NotifyPropChange( PropertyIds.Appearance );
		}

		#endregion // OnSubObjectPropChanged

		#region OnDispose

		// SSP 2/14/02
		// Added OnDispose method. Release the allocated object.
		//
		/// <summary>
		/// Called when the object is being disposed.
		/// </summary>
		protected override void OnDispose( )
		{
			if ( null != this.appearanceHolder )
			{
				// Unhooking before Reset keeps the reset from raising change notifications into a
				// char that is being disposed.
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				this.appearanceHolder.Reset( );
				this.appearanceHolder = null;
			}

			base.OnDispose( );
		}
		#endregion // OnDispose

		#region ResolveAppearance

		// SSP 2/20/02
		// Added ResolveAppearance() method that takes in the UltraWinMaskedEdit below so it
		// has access to the UltraWinMaskedEdit's appearance.
		//
		internal void ResolveAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps,
			EditorWithMaskEmbeddableUIElement maskedEditEmbeddableElement,
			bool forceLiterals )
		{
			// SSP 10/30/02
			// UWL54
			// Save the FontData flag of requestedProps so it can be added back before
			// the section resolves its appearance.
			//
			bool fontDataFlag = 0 != ( requestedProps & AppearancePropFlags.FontData );

			// These flags are masked out before merging the char's own appearance, so the char
			// never resolves them; FontData is saved above because this mask may clear it and it
			// must reach the section later.
			requestedProps &= ~(AppearancePropFlags)0x3E00008L;

			if ( HasAppearance )
			{
				this.Appearance.MergeData( ref appData, ref requestedProps );

				// If the char's own appearance satisfied every remaining request and no font was
				// asked for, the section and prompt-char resolution is skipped.
				if ( 0 == (long)requestedProps && ! fontDataFlag  )
					return;
			}

			AppearancePropFlags epBackground = 
				AppearancePropFlags.Image | AppearancePropFlags.ImageBackground | AppearancePropFlags.BackColor2 |
				AppearancePropFlags.BackColorDisabled2 | AppearancePropFlags.BackGradientStyle;
			// SSP 3/5/03
			// Clear out the background appearance props (image background and the other ones)
			// so they are not resolved for the display char.
			//
			requestedProps &= ~epBackground;

			// An empty char takes the prompt-char appearance ahead of the section's, so prompts
			// can be styled apart from typed text.
			if ( this.IsEmpty )
				MaskedEdit.ResolvePromptCharAppearance( ref appData, ref requestedProps,
					maskedEditEmbeddableElement );

			// SSP 10/30/02
			// UWL54
			// Add back the font flag if it was set at the beginning.
			//
			if ( fontDataFlag )
				requestedProps |= AppearancePropFlags.FontData;

			Section.ResolveAppearance( ref appData, ref requestedProps,
				maskedEditEmbeddableElement, forceLiterals );

			// The selection back colour is applied after all other resolution so it always wins
			// for selected chars.
			if ( this.DrawSelected )
			{
				appData.BackColor = this.MaskedEdit.SelectedTextBackColor;
				requestedProps &= ~( AppearancePropFlags.BackColor );
			}
			
			// SSP 3/5/03
			// Set the background appearance props back.
			//
			requestedProps |= epBackground;

		}
		#endregion // ResolveAppearance

		/// <summary>
		/// Cases not listed pass the char through unchanged.
		/// </summary>
		internal char Filter( char c )
		{
			switch ( this.filterType )
			{
				case FilterType.UpperCase:
					c = char.ToUpper( c, CultureInfo.CurrentCulture );
					break;
				case FilterType.LowerCase:
					c = char.ToLower( c, CultureInfo.CurrentCulture );
					break;
				case FilterType.Unchanged:
					break;
			}

			return c;
		}

		#region PrevDisplayChar Property

		internal DisplayCharBase PrevDisplayChar
		{
			get
			{
				if ( null == Section )
					return null;
				DisplayCharsCollection coll = Section.DisplayChars;
				if ( null == coll )
					return null;
				
                int i = this.Index;

				// At the start of a section the walk continues into the previous section, so the
				// returned char may belong to another section.
				if ( i - 1 >= 0 )
					return coll[ i - 1 ];

                if ( this.Section.PrevSection != null )
                    return Section.PrevSection.LastDisplayChar;
                else
                    return null;
			}
		}
		#endregion // PrevDisplayChar

		#region NextDisplayChar Property

		internal DisplayCharBase NextDisplayChar
		{
			get
			{
				if ( null == Section )
					return null;
				DisplayCharsCollection coll = Section.DisplayChars;
				if ( null == coll )
					return null;

				int i = this.Index;

				if ( 1 + i < coll.Count ) 
					return coll[ 1 + i ];

                if ( this.Section.NextSection != null )
                    return this.Section.NextSection.FirstDisplayChar;
                else
                    return null;
			}
		}
		#endregion // NextDisplayChar
        
		#region NextEditableDisplayChar

		internal DisplayCharBase NextEditableDisplayChar
		{
			get
			{
				if ( null == Section )
					return null;
				DisplayCharsCollection coll = Section.DisplayChars;
				if ( null == coll )
					return null;
				for ( int i = 1 + this.Index; i < coll.Count; i++ )
				{
					DisplayCharBase dispChar = coll[ i ];
					if ( null != dispChar && dispChar.IsEditable )
						return dispChar;
				}

				if ( null != Section.NextEditSection )
				{
					// The next edit section may begin with a literal, so the search continues from
					// its first char when that char is not editable.
					if ( Section.NextEditSection.FirstDisplayChar.IsEditable )
						return Section.NextEditSection.FirstDisplayChar;
					else
						return Section.NextEditSection.FirstDisplayChar.NextEditableDisplayChar;
				}

				return null;
			}
		}

		#endregion NextEditableDisplayChar

		#region IncludeMethod

		/// <summary>
		/// Specifies whether the display chars should be included in the resulting text
		/// when text is separated using the MaskInfo.GetText method.
		/// </summary>
		public DisplayCharIncludeMethod IncludeMethod
		{
			get
			{
				return this.includeMethod;
			}
			set
			{
				// Undefined enum values are rejected so GetChar's switch never sees them.
				if ( ! Enum.IsDefined( typeof(DisplayCharIncludeMethod), value ) )
					throw new ArgumentOutOfRangeException( SR.GetString("LER_ArgumentException_139"),
						(int)value, SR.GetString("LER_ArgumentException_140") );

				this.includeMethod = value;
			}
		}
		#endregion // IncludeMethod

		#region GetChar Methods

		internal char GetChar( MaskMode maskMode, char promptChar, char padChar )
		{            
			// Get the char from the mask or from the underlying object (section in this case)
			char ch = this.Char;

			// SSP 6/7/02 UWC58
			// Include method means when to include the display char in the text value
			// that is the result of MaskInfo.GetText call.
			//
			switch ( this.IncludeMethod )
			{
				// Never excludes the char in every mask mode, even IncludeLiterals.
				case DisplayCharIncludeMethod.Never:
					return '\0';
                case DisplayCharIncludeMethod.Always:
                    // SSP 1/13/03
                    // Include char if a fraction part follows and the fraction part has
                    // some non empty chars.
                    //
                    if( this.NextDisplayChar != null &&
                        this.NextDisplayChar.Section is FractionPart )
                    {
                        Debug.Assert(this.Char == '.', "What happened to the '.' in the fraction!");

                        FractionPart fraction = (FractionPart)this.NextDisplayChar.Section;
                        bool empty = true;

                        // Check to see if all the chars in the fraction part are empty. If all are
                        // empty then don't include the '.' afterwards.
                        //
                        for ( int i = 0; i < fraction.DisplayChars.Count; i++ )
                        {
                            DisplayCharBase child = fraction.DisplayChars[i];
                            // Recursion with the same mode means an Always char inside the
                            // fraction also counts as non-empty.
                            if ( null != child && '\0' != child.GetChar( maskMode, promptChar, padChar ) )
                            {
                                empty = false;
                                break;
                            }
                        }

                        if ( empty )
                            return '\0';
                    }

                    // An empty Always char falls through to the mask-mode switch so it can still
                    // get a prompt or pad char.
                    if ( '\0' != ch )
                        return ch;
					break;
			}

			//  return the interested character
			char returnChar = '\0';

			// A mode not listed here returns '\0'.
			switch ( maskMode )
			{
				case MaskMode.Raw:
					// return the input character if any, regardless of editability
					//
					if ( this.IsEditable )
						returnChar = ch;
					break;
				case MaskMode.IncludeLiterals:
					// return all character regardless of editability
					//
					returnChar = ch;
					break;
				case MaskMode.IncludePromptChars:
					// return only editable characters (with prompt char if char is empty )
					//
					if ( this.IsEditable )
					{
						returnChar = ch;
						if ( '\0' == returnChar )
							returnChar = promptChar;
					}
					break;
				case MaskMode.IncludeBoth:
					// return all character regardless of editability
					// (with prompt on editable chars if char is empty)
					//
					returnChar = ch;
					// Unlike IncludePromptChars, this mode returns literals too; a literal is
					// never empty, so only editable chars get the prompt.
					if ( '\0' == returnChar )
						returnChar = promptChar;
					break;
				case MaskMode.IncludeLiteralsWithPadding:
					returnChar = ch;
					if ( '\0' == returnChar )
						returnChar = padChar;
					break;
			}

			return returnChar;
		}

		internal char GetChar( MaskMode maskMode )
		{
			Infragistics.Win.UltraWinMaskedEdit.MaskInfo maskInfo = this.MaskInfo;

			// Without mask info there are no prompt or pad chars, so the raw stored char is
			// returned.
			if ( null == maskInfo )
				return this.Char;

			return this.GetChar( maskMode, maskInfo.PromptChar, maskInfo.PadChar );
		}

		// SSP 3/24/03 - Trim empty text feature
		// Added virtual GetDrawChar method.
		//
		/// <summary>
		/// Returns character to draw.
		/// </summary>
		internal virtual char GetDrawChar( )
		{
			MaskInfo info = this.MaskInfo;
			if ( null == info )
				return this.Char;

			// While focused, prompts and literals are always shown so the user sees every slot,
			// whatever DisplayMode says.
			if ( info.IsBeingEditedAndFocused )
				return this.GetChar( MaskMode.IncludeBoth );

			return this.GetChar( info.DisplayMode );
		}

		#endregion // GetChar Methods

        #region DrawComma Override

		// SSP 3/24/03 - Trim empty text feature
		// Added virtual DrawComma property.
		//
		internal virtual bool DrawComma
		{
			get
			{
				return false;
			}
		}

		#endregion // DrawComma Override

		#region MaskedEdit

		internal EditorWithMask MaskedEdit
		{
			get
			{
				return null != this.Section ? this.Section.MaskedEdit : null;
			}
		}

		#endregion // MaskedEdit

		#region MaskInfo Property

		internal MaskInfo MaskInfo
		{
			get
			{
				// Throws when the char has not been initialized with a section.
				return this.Section.MaskInfo;
			}
		}
		#endregion // MaskInfo Property

		#region Required

		internal bool Required
		{
			get
			{
				return this.required;
			}
			set
			{
				this.required = value;
			}
		}

		#endregion // Required

		#region InternalCopy

		internal virtual void InternalCopy( DisplayCharBase dest )
		{
			// The copy needs matching runtime types because subclasses cast dest to their own type
			// after calling this.
			if ( this.GetType( ) != dest.GetType( ) )
				throw new ArgumentException( SR.GetString("LE_ArgumentException_143"),
					SR.GetString("LE_ArgumentException_144") );

			// The appearance is shared by reference, not cloned; a dest without a source
			// appearance has its own appearance reset so it cannot keep a stale one.
			if ( HasAppearance )
				dest.Appearance = this.Appearance;
			else if ( dest.HasAppearance )
				dest.ResetAppearance( );

			dest.filterType = this.filterType;
			dest.includeMethod = this.includeMethod;
			dest.required = this.required;
		}
		#endregion // InternalCopy
    }
    #endregion // DisplayCharBase Class

    #region InputCharBase Class
    internal abstract class InputCharBase : DisplayCharBase
    {
        #region Private Variables
        private char inputChar;
        #endregion //Private Variables
        
		#region Constructor
		internal InputCharBase() : base() { }
		internal InputCharBase( SectionBase section ) : base( section ) { }
		#endregion //Constructor

		#region IsEditable
		internal override bool IsEditable
		{
			get
			{
				return true;
			}
		}
		#endregion //IsEditable

		#region Char Property

		internal override char Char
		{
			get
			{
				return inputChar;
			}
			set
			{
				// '\0' is always accepted and clears the char; any other value must pass MatchChar
				// or an exception is thrown.
				if ( '\0' != value && ! this.MatchChar( value ) )
					throw new ArgumentException( SR.GetString("LE_ArgumentException_47") );
                
                // The stored value is the filtered one, so with UpperCase set, assigning 'a'
                // stores 'A'.
                if ( value != inputChar )
					inputChar = this.Filter( value );
			}
		}
		#endregion //Char Property

        // SSP 3/24/03 - Trim empty text feature
		//
		internal override char GetDrawChar( )
		{
			char ret = base.GetDrawChar( );

			// The prefix sign shortcuts are '-' and '+'. When in such a mode, show 
			// the prompt char as the sign instead of the digit following it because
			// setting of the sign will result in the numeric part shifting left.
			//
			if ( '\0' == this.Char )
			{
				NumberSection numberSection = this.Section as NumberSection;
				if ( null != numberSection && SignDisplayType.ShowAlways == numberSection.SignType && ! numberSection.IsNegative )
				{
					DisplayCharBase ff = numberSection.FirstFilledChar;
					DisplayCharBase prev = null != ff ? ff.PrevDisplayChar : null;
					// Only the empty slot immediately before the first filled char shows the plus
					// sign. Example: with "__12" the second slot draws '+'.
					if ( this == prev )
						ret = numberSection.PlusSignChar;
				}
			}
			
			return ret;
		}

		internal override void InternalCopy( DisplayCharBase dest )
		{
			base.InternalCopy( dest );
			
			InputCharBase destInputChar = (InputCharBase)dest;
			destInputChar.inputChar = this.inputChar;
		}
    }
    #endregion // InputCharBase Class
    
    #region LiteralChar Class

    internal class LiteralChar : InputCharBase
    {
        #region Private Variables
        protected char literal;
        #endregion Private Variables

        internal LiteralChar( char literal ) : base() 
        {
            this.literal = literal;
        }

		internal LiteralChar( char literal, SectionBase section ) : base( section )
		{
			this.literal = literal;
		}

		internal override bool MatchChar( char c )
		{
			// Both sides are filtered, so under UpperCase or LowerCase the literal matches either
			// case of input.
			return this.Filter( c ) == this.Filter( literal );
		}
        
		#region IsEditable
		internal override bool IsEditable
		{
			get
			{
				return false;
			}
		}
		#endregion //IsEditable

		#region Char Property
		internal override char Char
		{
			get
			{
				return this.literal;
			}
			set
			{
				// Literals are fixed by the mask and cannot be assigned.
				throw new ArgumentException( SR.GetString("LE_ArgumentException_48") );
			}
		}
		#endregion	//Char Property
        
        internal override void InternalCopy( DisplayCharBase dest )
		{
			base.InternalCopy( dest );

			LiteralChar destLiteralChar = (LiteralChar)dest;
			destLiteralChar.literal = this.literal;
		}

		internal override DisplayCharBase InternalClone( SectionBase section )
		{
			LiteralChar lit = new LiteralChar( this.literal, section );

			this.InternalCopy( lit );

			return lit;
		}
    }
    #endregion //LiteralChar

	#region DecimalSeperatorChar Class
	internal sealed class DecimalSeperatorChar : LiteralChar
	{

		internal DecimalSeperatorChar( char decimalSeperatorChar )
			: base( decimalSeperatorChar )
		{ }

		#region Char Property

		internal override char Char
		{
			get
			{
				// The separator is read from the section each time, so it follows the section's
				// current setting rather than the char given at construction.
				if ( null != this.Section )
					return this.Section.DecimalSeperatorChar;
				return base.Char;
			}
			set
			{
				throw new ArgumentException( SR.GetString( "LE_ArgumentException_48" ) );
			}
		}

		#endregion	//Char Property
		#region InternalClone

		internal override DisplayCharBase InternalClone( SectionBase section )
		{
			// Built without a section and attached only after InternalCopy.
			DecimalSeperatorChar decSep = new DecimalSeperatorChar( this.literal );

			this.InternalCopy( decSep );

			decSep.Initialize( section );

			return decSep;
		}
		#endregion InternalClone
	}
	#endregion //DecimalSeperatorChar

    #region DigitChar Class

    internal class DigitChar : InputCharBase
    {
        #region Private Variables
		
		// SSP 1/30/02
		// Added HasComma property.
		//
		private bool hasComma = false;

        #endregion //Private Variables
        
		#region Constructor

			internal DigitChar() : base() { }
			internal DigitChar( SectionBase section ) : base( section ) { }
        #endregion //Constructor
		
		#region MatchChar

		internal override bool MatchChar( char c )
		{
			char filterChar = this.Filter( c );

			// SSP 11/21/02 UWC169
			// Negative values should be allowed when IgnoreStrictSignChecking is on.
			// When IgnoreStrictSignChecking is on, the '-' and '+' char can go in
			// any location in the mask.
			//
			NumberSection section = this.Section as NumberSection;
			// Sign chars are considered only when the section allows negative values; otherwise
			// '+' and '-' fail the digit test below.
			if ( null != section && section.MinValue < 0 )
			{
				char plusChar = section.PlusSignChar;
				char minusChar = section.MinusSignChar;

				// The raw input is compared, not the filtered one, so signs are matched exactly.
				if ( plusChar == c || minusChar == c )
				{
					// When IgnoreStrictSignChecking is off, make sure that the chars
					// in the mask that preceed this mask are all empty or contain '-'
					// or '+' sign chars. When the ignore strict sign check is on,
					// simply allow the sign to be entered anywhere in the mask because
					// it will either move to wherever that was entered or will revert
					// back to where it should be.
					//
					if ( ! section.IgnoreStrictSignChecking )
					{
						// Every char up to and including this one must be empty or a sign; any
						// digit before the insertion point rejects the sign.
						for ( int i = 0; i < section.DisplayChars.Count; i++ )
						{
							DisplayCharBase tmpDispChar = section.DisplayChars[ i ];
							if ( ! tmpDispChar.IsEmpty )
							{
								if ( plusChar != tmpDispChar.Char && minusChar != tmpDispChar.Char )
									return false;
							}

							if ( this == tmpDispChar )
								break;
						}
					}

					return true;
				}

				// A digit is refused in front of a sign already entered later in the section, so
				// the sign stays leftmost. The Index check skips this when the char is not in its
				// section.
				if ( char.IsDigit( c ) && ! section.IgnoreStrictSignChecking && 0 <= this.Index )
				{
					// When IgnoreStrictSignChecking is off, make sure that if any of the chars
					// in this section following this display char is a sign char, then 
					// return false.
					//
					for ( int i = section.DisplayChars.Count, j = 1 + this.Index; j < i; j++ )
					{
						DisplayCharBase tmpDispChar = section.DisplayChars[ j ];
						if ( null != tmpDispChar && ! tmpDispChar.IsEmpty )
						{
							if ( plusChar == tmpDispChar.Char || minusChar == tmpDispChar.Char )
								return false;
						}
					}
				}
			}

			return char.IsDigit( filterChar );
		}
		#endregion //MatchChar

		#region ShouldIncludeComma

		// SSP 1/30/02
		// Added ShouldIncludeComma method.
		//
		internal virtual bool ShouldIncludeComma( MaskMode maskMode )
		{
			// The thousands separator follows only a filled digit, and never a sign char.
			if ( ! this.HasComma )
				return false;

			NumberSection numberSection = this.Section as NumberSection;
			if ( null == numberSection )
				return false;

			// If the char is empty then don't include the comma.
			//
			if ( '\0' == this.Char )
				return false;
			
			if ( numberSection.MinusSignChar == this.Char || numberSection.PlusSignChar == this.Char )
				return false;

			// Separators appear only in modes that include literals; Raw and IncludePromptChars
			// omit them.
			switch ( maskMode )
			{
				case MaskMode.IncludeLiterals:
				case MaskMode.IncludeBoth:
				case MaskMode.IncludeLiteralsWithPadding :
					return true;
				default:
					return false;
			}
		}

		#endregion // ShouldIncludeComma

        #region DrawComma Override

		internal override bool DrawComma
		{
			get
			{
				// The mode is chosen the same way as in GetDrawChar, so the separator appears
				// exactly when literals are drawn.
				return null != this.MaskInfo ? this.ShouldIncludeComma( this.MaskInfo.IsBeingEditedAndFocused ? MaskMode.IncludeBoth : this.MaskInfo.DisplayMode ) : false;
			}
		}

		#endregion // DrawComma Override

        #region HasComma
		// SSP 1/30/02
		// Added HasComma property.
		//
		internal virtual bool HasComma
		{
			get
			{
				return this.hasComma;
			}
			set
			{
				this.hasComma = value;
			}
		}
		#endregion // HasComma Property

		#region InternalCopy

		internal override void InternalCopy( DisplayCharBase dest )
		{
			base.InternalCopy( dest );

			DigitChar digitDest = (DigitChar)dest;
			digitDest.hasComma = this.hasComma;
		}

		#endregion	// InternalCopy

		internal override DisplayCharBase InternalClone( SectionBase section )
		{
			DigitChar cln = new DigitChar( section );
			this.InternalCopy( cln );
			return cln;
		}

    }
    #endregion //DigitChar Class

    #region AlphaChar Class
    /// <summary>
    /// AlphaChar class
    /// </summary>
    internal sealed class AlphaChar : InputCharBase
    {
        #region Constructor

			internal AlphaChar() : base() { }
			internal AlphaChar( SectionBase section ) : base( section ) { }
        #endregion //Constructor

		#region MatchChar

		internal override bool MatchChar( char c )
		{
			char filterChar = this.Filter( c );

			return char.IsLetter( filterChar );
		}
		#endregion //MatchChar

		#region InternalClone

		internal override DisplayCharBase InternalClone( SectionBase section )
		{
			AlphaChar a = new AlphaChar( section );
			this.InternalCopy( a );
			return a;
		}
		#endregion	//InternalClone
    }
    #endregion // AlphaChar Class

    #region AlphaNumericChar Class
    /// <summary>
    /// AlphaNumericChar class
    /// </summary>
    internal sealed class AlphaNumericChar : InputCharBase
    {
        #region Constructor

			internal AlphaNumericChar() : base() { }
			internal AlphaNumericChar( SectionBase section ) : base( section ) { }
        #endregion //Constructor
		
		#region MatchChar

		internal override bool MatchChar( char c )
		{
			char filterChar = this.Filter( c );

			return char.IsLetterOrDigit( filterChar );
		}
		#endregion //MatchChar

		#region InternalClone

		internal override DisplayCharBase InternalClone( SectionBase section )
		{
			AlphaNumericChar a = new AlphaNumericChar( section );
			this.InternalCopy( a );
			return a;
		}
		#endregion //InternalClone
    }
    #endregion // AlphaNumericChar Class

    #region KeyboardAndForeignChar Class
    /// <summary>
    /// KeyboardAndForeignChar class
    /// </summary>
    internal sealed class KeyboardAndForeignChar : InputCharBase
    {
        #region Constructor

			internal KeyboardAndForeignChar() : base() { }
			internal KeyboardAndForeignChar( SectionBase section ) : base( section ) { }
        #endregion //Constructor

		#region MatchChar

		internal override bool MatchChar( char c )
		{
			char filterChar = this.Filter( c );

			int keyAscii = (int) filterChar;
			// Accepts every char from space upward except DEL (127), so control chars below 32 are
			// rejected and non-ASCII chars are allowed.
			return keyAscii > 31 && keyAscii != 127;
		}
		#endregion //MatchChar

		#region InternalClone

		internal override DisplayCharBase InternalClone( SectionBase section )
		{
			KeyboardAndForeignChar a = new KeyboardAndForeignChar( section );
			this.InternalCopy( a );
			return a;
		}
		#endregion //InternalClone
    }
    #endregion // KeyboardAndForeignChar Class

    #region DisplayCharsCollection Class
    
    /// <summary>
    /// A strongly typed collection of <see cref="DisplayCharBase" /> objects.
    /// </summary>
	public class DisplayCharsCollection : SubObjectsCollectionBase
    {
		private SectionBase section;

			internal DisplayCharsCollection() { }

			internal DisplayCharsCollection( SectionBase section )
			{
				this.section = section;
			}
			
		#region InitialCapacity

		/// <summary>
		/// Returns the initial capacity of the underlying list.
		/// Setting this to a non-zero value is useful
		/// if the collection instance contains more
		/// than 4 elements.
		/// </summary>
		protected override int InitialCapacity { get { return 5; } }
		#endregion // InitialCapacity
		
		#region IsReadOnly
		
		/// <summary>
		/// Returns true since users are not allowed to manipulate the collection.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return true;
			}
		}
		#endregion // IsReadOnly
        
		#region Add

		internal void Add( DisplayCharBase displayChar )
		{
			this.InternalAdd( displayChar );
			// Each added char is hooked so its property changes reach OnSubObjectPropChanged;
			// Clear unhooks them.
			displayChar.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}
		#endregion // Add

		#region this[int] Property

		/// <summary>
		/// Returns the item in the collection at the specified index.
		/// </summary>
		/// <param name="index">Integer index</param>
		/// <returns>DisplayCharBase instance</returns>
		public DisplayCharBase this[int index]
		{
			get
			{
				return (DisplayCharBase)this.GetItem( index );
			}
		}
		#endregion // this[int] Property
		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a property of a sub object changes.
		/// </summary>
		/// <param name="info"></param>
		protected override void OnSubObjectPropChanged( Infragistics.Shared.PropChangeInfo info )
		{
			// Char changes are raised from the section's collection with the DisplayChar id.
			if ( info.Source is DisplayCharBase && null != this.section )
				this.section.DisplayChars.NotifyPropChange( PropertyIds.DisplayChar );
		}

		#endregion // OnSubObjectPropChanged

        #region Clear

		// AS 8/3/05 NAS 5.3 Clone operator
		// We shouldn't be calling clear on a public collection since that will 
		// call ValidateReset which would throw an exception. We have internal
		// clear methods to call so that we bypass the check for the read only status.
		//
        internal void Clear()
        {
            // Handlers are detached before the internal clear so removed chars no longer notify
            // this collection.
            for ( int i = 0; i < this.Count; i++ )
				this[i].SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.InternalClear();
        }

		#endregion // Clear
		#region OnDispose

		/// <summary>
		/// Called when the object is being disposed.
		/// </summary>
		protected override void OnDispose( )
		{
			this.Clear( );
			base.OnDispose( );
		}

		#endregion	// OnDispose

		#region InternalClone

		internal DisplayCharsCollection InternalClone( SectionBase section )
		{
			DisplayCharsCollection cln = new DisplayCharsCollection( section );

			for ( int i = 0; i < this.Count; i++ )
				cln.Add( this[i].InternalClone( section ) );

			return cln;
		}
		#endregion // InternalClone

		#region CopyTo

		/// <summary>
		/// Copies the elements of the <see cref="DisplayCharsCollection"/> to an Array, starting at a particular Array index.
		/// </summary>
		/// <param name="array">The one-dimensional Array that is the destination of the elements copied from <see cref="DisplayCharsCollection"/>. The Array must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in <paramref name="array"/> at which copying begins.</param>
		/// <exception cref="ArgumentNullException"><paramref name="array"/> is a null reference (Nothing in Visual Basic).</exception>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="arrayIndex"/> is less than zero.</exception>
		/// <exception cref="ArgumentException">
		/// <para>The number of elements in the source <see cref="DisplayCharsCollection"/> is greater than the available space from arrayIndex to the end of the destination array. </para>
		/// -or-
		/// <para>The type of the source <see cref="DisplayCharsCollection"/> cannot be cast automatically to the type of the destination array. </para>
		/// </exception>
		/// <remarks>
		/// The Array must use zero-based indexing. arrayIndex is the zero-based index in array at which copying begins.
		/// <para><b>Note:</b> In collections of contiguous elements, such as lists, the elements are copied to the Array in the same order in which the enumerator iterates through the collection. In collections of non-contiguous elements, such as dictionaries, the elements are copied to the Array in the same order in which the collection's enumerator iterates through the collection.</para>
		///</remarks>
		public void CopyTo( DisplayCharBase[] array, int arrayIndex )
		{
			base.CopyTo( array, arrayIndex );
		} 
		#endregion // CopyTo
    }
    #endregion //DisplayCharsCollection Class

    #region DisplayCharUIElement Class

	/// <summary>
	/// Display char element
	/// </summary>
    public class DisplayCharUIElement : UIElement
    {
		#region Constructor

        // SSP 11/29/01
		// Changed the constructor to accept the parent element.
		//
		// SSP 2/14/02
		// Added displayChar parameter to the constructor.
		//
		public DisplayCharUIElement( SectionUIElement parent, DisplayCharBase displayChar ) : base( parent )
		{
			this.Initialize( displayChar );
		}
		#endregion // Constructor

		#region Initialize

		internal void Initialize( DisplayCharBase displayChar )
		{
			if ( null == displayChar )
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_49") );

			// The char is stored as the primary context, which the DisplayChar property casts
			// back.
			this.PrimaryContext = displayChar;
		}
		#endregion // Initialize
        
		#region MaskedEditEmbeddableElement

		// SSP 2/20/02
		// Added property which finds the ancestor embeddable element.
		//
		internal EditorWithMaskEmbeddableUIElement MaskedEditEmbeddableElement
		{
			get
			{
				return (EditorWithMaskEmbeddableUIElement)this.GetAncestor( typeof( EditorWithMaskEmbeddableUIElement ) );
			}
		}
		#endregion // MaskedEditEmbeddableElement

		#region MaskedEdit

		/// <summary>
		/// Editor that owns the display char 
		/// </summary>
		internal EditorWithMask MaskedEdit
		{
			get
			{
				return (EditorWithMask)this.GetContext( typeof( EditorWithMask ), true );
			}
		}

		#endregion // MaskedEdit

		#region MaskInfo

		internal MaskInfo MaskInfo
		{
			get
			{
				return null != this.MaskedEditEmbeddableElement ? this.MaskedEditEmbeddableElement.MaskInfo : null;
			}
		}
		#endregion // MaskInfo

		#region CharHeight
		// SSP 9/17/04 UWM413
		// Enhanced the UltraMaskedEdit.ImageBackground to work for the individual
		// UIElementes.
		//
		private int charHeight = 0;
        internal int CharHeight
		{
			get
			{
				return this.charHeight;
			}
			set
			{
				this.charHeight = value;
			}
		}
		#endregion // CharHeight

		#region DisplayChar Property

		/// <summary>
		/// Returns the primary context object (DisplayChar) for this UI element.
		/// </summary>
		public DisplayCharBase DisplayChar
		{
			get
			{
				return (DisplayCharBase)this.PrimaryContext;
			}
		}
		#endregion // DisplayChar Property

		#region InitAppearance
		
		/// <summary>
		/// Called to setup the appearance used to draw this element.
		/// </summary>
		/// <param name="appData">Appearance structure to update with the formatting information.</param>
		/// <param name="requestedProps">Flags to indicate what property are requested for the element.</param>
		protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			// SSP 2/18/02
			// Added custom appearance for the display chars. These custom appearance resolutions
			// are not going to be cached.
			//
			this.DisplayChar.ResolveAppearance( ref appData, ref requestedProps,
				this.MaskedEditEmbeddableElement, false );
		}
		#endregion //InitAppearance

		#region DrawImageBackground

		// SSP 3/5/03
		// Override DrawImageBackground to prevent drawing of any image backgorund.
		//
		/// <summary>
		/// Draws the element's image background.
		/// </summary>
		/// <param name="drawParams">Shared drawing parameters.</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
		}
		#endregion // DrawImageBackground

		#region DrawBackColor

		// SSP 3/5/03
		// Only call base.DrawBackColor if the char has its BackColor set.
		//
		/// <summary>
		/// Draws back color of the element.
		/// </summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			AppearanceData appData = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.BackColor;
			this.DisplayChar.ResolveAppearance( ref appData, ref flags,
				this.MaskedEditEmbeddableElement, false );

			// Back colour is painted only when something in the char's chain set one; otherwise
			// the parent's background shows through.
			if ( appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				base.DrawBackColor (ref drawParams);
		}
		#endregion // DrawBackColor

		#region DrawComma Method

		private void DrawComma( ref UIElementDrawParams drawParams,
			Rectangle rect, StringFormat format, Brush foreBrush1, Brush foreBrush2, Font baseFont )
		{
			// For the comma figure out the backcolor and forecolor
			//
			AppearanceData appData = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.AllRender;
			// forceLiterals is true here so the separator resolves like a literal.
			this.DisplayChar.ResolveAppearance( ref appData, ref flags,
				this.MaskedEditEmbeddableElement, true );

			if ( appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				// JD 8/29/02
				AppearanceData tempAppData = new AppearanceData();
				AppearancePropFlags tempFlags = 
					AppearancePropFlags.BackColor | 
					AppearancePropFlags.BackColor2 |
					AppearancePropFlags.BackGradientStyle;

				InitAppearance( ref tempAppData, ref tempFlags );

				bool redrawImage = false;

				// JD 8/29/02
				if ( tempAppData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) == false ||
					! tempAppData.BackColor.Equals( appData.BackColor ) )
					redrawImage = true;

				if ( redrawImage )
					DrawUtility.DrawBackColor( 
						drawParams.ControlElement != null ? drawParams.ControlElement.Control : null, 
						drawParams.Graphics, 
						ref appData,
						rect, 
						rect,
						true,
						drawParams.AlphaBlendMode );
			}

			// Navigation font is derived from control's font or the passed in base font, if specified.
			//
			Font navFont = baseFont;
			Font tmpFont = appData.CreateFont( baseFont );
			if ( null != tmpFont )
				navFont = tmpFont;
									
			bool allocatedFore = false;
			if ( appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				Brush foreBrush = drawParams.CreateSolidBrush( appData.ForeColor );

				if ( null != foreBrush )
				{
					allocatedFore = true;
					foreBrush1 = foreBrush;
				}
			}

            // The separator glyph comes from the section's CommaChar, which is not necessarily
            // ','.
            string commaString = new string(this.DisplayChar.Section.CommaChar, 1);
            
			if ( this.DisplayChar.DrawSelected )
			{
                // Selection brushes follow the same rule as the char: when the next char is
                // selected too, the whole glyph uses the selected brush.
                if ( this.DisplayChar.NextDisplayChar != null && this.DisplayChar.NextDisplayChar.DrawSelected )
				{
					format.FormatFlags |= StringFormatFlags.NoClip;

					// draw the text using fore color1 and back color2...
					//
                    drawParams.Graphics.DrawString( commaString, navFont, foreBrush2, rect, format );
				}
				else
				{
					format.FormatFlags |= StringFormatFlags.NoClip;

					// draw the text using fore color1 and back color1 ...
					//
                    drawParams.Graphics.DrawString( commaString, navFont, foreBrush1, rect, format );	

					format.FormatFlags &= ~ StringFormatFlags.NoClip;
	
					// draw the text using the fore color ( back is transparent ) 
					// to display the overlap...
					//
                    drawParams.Graphics.DrawString( commaString, navFont, foreBrush2, rect, format );	
				}
			}
            else if (this.DisplayChar.NextDisplayChar != null && this.DisplayChar.NextDisplayChar.DrawSelected )
			{
				format.FormatFlags |= StringFormatFlags.NoClip;

				// draw the text using fore color1 and back color2...
				//
                drawParams.Graphics.DrawString( commaString, navFont, foreBrush2, rect, format );	

				format.FormatFlags &= ~ StringFormatFlags.NoClip;

				// draw the text using the fore color ( back is transparent ) 
				// to display the overlap...
				//
                drawParams.Graphics.DrawString( commaString, navFont, foreBrush1, rect, format );
			}
			else
			{
				format.FormatFlags |= StringFormatFlags.NoClip;

				// draw the text using fore color1 and back color1 ...
				//
                drawParams.Graphics.DrawString( commaString, navFont, foreBrush1, rect, format );	
			}

			// Clean up...
			//
			if ( null != tmpFont )
				tmpFont.Dispose( );
			
			tmpFont = null;

			// Only a brush created here is disposed; the passed-in brush belongs to the caller.
			if ( allocatedFore )
				foreBrush1.Dispose( );

			foreBrush1 = null;

		}
		#endregion // DrawComma Method

		#region DrawForeground
		
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			// SSP 9/16/04 UWM413
			// Enhanced the UltraMaskedEdit.ImageBackground to work for the individual
			// UIElementes.
			//
			Rectangle clipRect = this.RectInsideBorders;
			// When CharHeight is set, the text is confined to the bottom CharHeight pixels.
			// Example: inner height 20 with CharHeight 14 draws in the lower 14 pixels.
			if ( this.CharHeight > 0 && this.CharHeight < clipRect.Height )
			{
				clipRect.Y = clipRect.Bottom - this.CharHeight;
				clipRect.Height = this.CharHeight;
			}

			char drawChar = this.DisplayChar.GetDrawChar( );
			// A '\0' draw char means the slot is hidden in the current mode, so nothing is drawn.
			if ( '\0' == drawChar )
				return;

			Font font = null;
            font = drawParams.Font;
            if (font == null)
                font = this.MaskedEditEmbeddableElement.Owner.GetControl( this.MaskedEditEmbeddableElement.OwnerContext ).Font;
            
			// GenericTypographic is shared, so a clone is changed instead; the clone is disposed
			// at the end.
			StringFormat sf = (StringFormat)StringFormat.GenericTypographic.Clone( );
			// JDN 3/6/03 - Text Overflow cutting off characters
			// Clear the FitBlackBox, LineLimit and NoWrap flags inherited from "StringFormat.GenericTypographic".
			//
			sf.FormatFlags &= ~(StringFormatFlags.FitBlackBox);
			sf.FormatFlags &= ~(StringFormatFlags.LineLimit);
			sf.FormatFlags &= ~(StringFormatFlags.NoWrap);
				
			string s = new string( drawChar, 1 );

			// For the comma figure out its width.
			//
			int commaWidth = 0;

			if ( this.DisplayChar.DrawComma )
			{
				Size size, spaceSize;
				// Only the comma width is used from this measurement; the char glyph then draws in
				// the remaining width.
				this.DisplayChar.Section.MeasureChar( drawParams.Graphics, this.DisplayChar, out size, out spaceSize, out commaWidth, this.MaskInfo );
			}

			// Subtract comma width from the rect we draw the char in.
			//
			clipRect.Width -= commaWidth;

			Brush brush1 = drawParams.TextBrush;
			// A brush is created for every draw even when nothing is selected, and is disposed at
			// the end.
			Brush brush2 = drawParams.CreateSolidBrush( this.MaskedEdit.SelectedTextForeColor );

			if ( this.DisplayChar.DrawSelected )
			{
				// With a separator after it, a selected char is drawn whole in the selected
				// colour, since the separator sits between it and the next char.
				if ( this.DisplayChar.DrawComma ||
					( null != this.DisplayChar.NextDisplayChar && this.DisplayChar.NextDisplayChar.DrawSelected ) )
				{
					sf.FormatFlags |= StringFormatFlags.NoClip;

					// draw the text using fore color1 and back color2...
					//
					drawParams.Graphics.DrawString( s, font, brush2, clipRect, sf );
				}
				else
				{
					sf.FormatFlags |= StringFormatFlags.NoClip;

					// draw the text using fore color1 and back color1 ...
					//
					drawParams.Graphics.DrawString( s, font, brush1, clipRect, sf );	

					// The second pass re-clips the text, so overlap beyond the cell takes the
					// first brush and the inner part the second.
					sf.FormatFlags &= ~ StringFormatFlags.NoClip;
	
					// draw the text using the fore color ( back is transparent ) 
					// to display the overlap...
					//
					drawParams.Graphics.DrawString( s, font, brush2, clipRect, sf );	
				}
			}
			else if ( ! this.DisplayChar.DrawComma &&
				null != this.DisplayChar.NextDisplayChar && this.DisplayChar.NextDisplayChar.DrawSelected )
			{
				sf.FormatFlags |= StringFormatFlags.NoClip;

				// draw the text using fore color1 and back color2...
				//
				drawParams.Graphics.DrawString( s, font, brush2, clipRect, sf );	

				sf.FormatFlags &= ~ StringFormatFlags.NoClip;

				// draw the text using the fore color ( back is transparent ) 
				// to display the overlap...
				//
				drawParams.Graphics.DrawString( s, font, brush1, clipRect, sf );
			}
			else
			{
				sf.FormatFlags |= StringFormatFlags.NoClip;

				// draw the text using fore color1 and back color1 ...
				//
				drawParams.Graphics.DrawString( s, font, brush1, clipRect, sf );	
			}

			if ( this.DisplayChar.DrawComma )
			{
				// The separator takes the full inner rect, not the CharHeight-trimmed one, and is
				// centred in the right commaWidth pixels.
				clipRect = this.RectInsideBorders;
				clipRect.X = clipRect.Right - commaWidth;
				clipRect.Width = commaWidth;
				sf.Alignment = StringAlignment.Center;

				this.DrawComma( ref drawParams, clipRect, sf, brush1, brush2, font );
			}

			if ( null != brush2 )
				brush2.Dispose( );

			if ( null != sf ) 
				sf.Dispose( );
		}
		#endregion // DrawForeground
    }
    #endregion // DisplayCharUIElement Class
}
