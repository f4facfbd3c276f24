#region Using directives
using System;
using System.Drawing;

using System.ComponentModel;

using Infragistics.Shared;
using System.Windows.Forms;
using Act.Shared.Diagnostics;
using Infragistics.Win;

#endregion // Using directives

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// EditInfo object. Implements infrastrucuture for editing masked input
	/// </summary>
	/// <remarks>
	/// <para class="body">This class encapsulates the editing functionality in EditorWithMask. It keeps track of current position while editing etc.</para>
	/// </remarks>
    internal class EditInfo : SubObjectBase
    {
		private MaskInfo maskInfo;
		private EditorWithMaskEmbeddableUIElement maskEditEmbeddableElement;
		internal int editAreaElementOffset;
		private bool insertMode;
		private Bitmap cachedCaretBitmapOrig;
		private Bitmap cachedCaretBitmapInverted;
		private Bitmap lastCreatedCaretBitmap;
		private int caretPosition;
		private int pivotPosition;
		private char lastIllegalChar;
		private DisplayCharBase lastIllegalDisplayChar;
		private bool inOnAfterDraw;
		private Rectangle oldCaretRect = Rectangle.Empty;

		/// <summary>
		/// Constructor.
		/// </summary>
		internal EditInfo( MaskInfo maskInfo, 
						EditorWithMaskEmbeddableUIElement maskEditEmbeddableElement )
		{
			this.Initialize( maskInfo, maskEditEmbeddableElement );
		}

		private void Initialize( MaskInfo maskInfo, EditorWithMaskEmbeddableUIElement maskEditEmbeddableElement )
		{
			this.Reset();
		
			if ( null == maskInfo )
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_61"), SR.GetString("LE_ArgumentNullException_62") );

			if ( null == maskEditEmbeddableElement )
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_63"), SR.GetString("LE_ArgumentNullException_64") );

			this.maskInfo = maskInfo;
			this.maskEditEmbeddableElement = maskEditEmbeddableElement;
		}

		private void Reset( )
		{
            if (this.cachedCaretBitmapInverted != null)
                this.cachedCaretBitmapInverted.Dispose();
			this.cachedCaretBitmapInverted = null;
            if (this.cachedCaretBitmapOrig != null)
                this.cachedCaretBitmapOrig.Dispose();
			this.cachedCaretBitmapOrig	   = null;
            if (this.lastCreatedCaretBitmap != null)
                this.lastCreatedCaretBitmap.Dispose();
			this.lastCreatedCaretBitmap	   = null;

			this.caretPosition			 = 0;
			this.pivotPosition			 = 0;
			this.insertMode				 = true;
			this.editAreaElementOffset	 = 0;
			
			oldCaretRect				 = Rectangle.Empty;

			this.lastIllegalChar			= '\0';
			this.lastIllegalDisplayChar		= null;

		}		

		/// <summary>
		/// MaskInfo object
		/// </summary>
		internal MaskInfo MaskInfo
		{
			get
			{
				return maskInfo;
			}
		}


		/// <summary>
		/// DesignMode
		/// </summary>
		internal bool DesignMode
		{
			get
			{
				return this.MaskInfo.DesignMode;
			}
		}

		/// <summary>
		///  EditorWithMaskEmbeddableUIElement
		/// </summary>
		internal EditorWithMaskEmbeddableUIElement MaskEditEmbeddableElement
		{
			get
			{
				return maskEditEmbeddableElement;
			}
		}

		/// <summary>
		///  MaskedEditUIElement
		/// </summary>
		internal MaskedEditUIElement MaskEditElement
		{
			get
			{
				UIElement elem = this.MaskEditEmbeddableElement;
				return (null == elem ) ? null : (MaskedEditUIElement)elem.GetDescendant( typeof( MaskedEditUIElement )) ;
			}
		}

		/// <summary>
		/// Shows/hides caret
		/// </summary>
		internal void ShowCaret( )
		{
			ShowCaret( true );
		}

		/// <summary>
		/// Shows/hides caret
		/// </summary>
		internal void ShowCaret( bool show )
		{
			Control control = this.MaskInfo.Owner.GetControl( this.MaskInfo.OwnerContext );
			if ( control == null )
				return;
			if ( !control.Created || !control.Visible )
				return;

			Graphics gr = control.CreateGraphics( );
			Rectangle caretRect = this.CaretRect;
			
			// If the caret has moved since it was last shown, the old location is restored first.
			// Otherwise two carets would stay visible. If the location is unchanged, the inverted
			// image is simply drawn again over it.
			if ( show )
			{
				if ( Rectangle.Empty != this.oldCaretRect )
				{
					if ( caretRect != this.oldCaretRect )
					{
						if (cachedCaretBitmapOrig != null)
							gr.DrawImage( cachedCaretBitmapOrig, this.oldCaretRect, new Rectangle( Point.Empty, cachedCaretBitmapOrig.Size ), GraphicsUnit.Pixel );
					}

					this.oldCaretRect = Rectangle.Empty;
				}

                if (cachedCaretBitmapInverted != null)
                    gr.DrawImage(cachedCaretBitmapInverted, caretRect, new Rectangle(Point.Empty, cachedCaretBitmapInverted.Size), GraphicsUnit.Pixel);
			    

				// oldCaretRect remembers where the inverted image currently sits, so that hiding
				// the caret restores exactly that area.
				this.oldCaretRect = caretRect;
			}
			else
			{
				if ( Rectangle.Empty != this.oldCaretRect )
				{
					if (cachedCaretBitmapOrig != null)
                        gr.DrawImage(cachedCaretBitmapOrig, this.oldCaretRect, new Rectangle(Point.Empty, cachedCaretBitmapOrig.Size), GraphicsUnit.Pixel);

					this.oldCaretRect = Rectangle.Empty;
				}
			}

			// The Graphics is created here, so it is disposed here. If DrawImage throws, it is not
			// disposed.
			gr.Dispose( );
		}

		/// <summary>
		/// Hides cursor
		/// </summary>
		internal void HideCaret( )
		{
			ShowCaret( false );
		}

		/// <summary>
		/// Called when disposed
		/// </summary>
		protected override void OnDispose( )
		{
			base.OnDispose( );
		}
		
		#region Events

		#region OnInvalidOperation
		/// <summary>
		/// Serves as a hook for the OnInvalidOperation event
		/// </summary>
		/// <param name="e">
		/// The parameter provides additional information for the OnInvalidOperation event. 
		/// It is an instance of the InvalidOperationEventArgs class and has a read/write 
		/// boolean property called Beep. By setting Beep to false 
		/// the sender could prevent the Beep function from being called in the default event handler. 
		/// </param>
		internal void OnInvalidOperation( InvalidOperationEventArgs e )
		{
			this.MaskInfo.MaskEditor.OnInvalidOperation( e );
		}
		#endregion OnInvalidOperation
		
		#region OnInvalidChar
		/// <summary>
		/// Called when an invalid character was typed in.
		/// </summary>
		internal void OnInvalidChar( InvalidCharEventArgs e )
		{
			this.MaskInfo.MaskEditor.OnInvalidChar( e );
		}
		#endregion OnInvalidChar

		#region OnTextChanged
		/// <summary>
		/// Called when Text within MaskedEditUIElement has changed.
		/// </summary>
		internal void OnTextChanged( )
		{
			this.MaskInfo.MaskEditor.RaiseValueChangedEvent( );
		}
		#endregion OnTextChanged
		#endregion Events

		/// <summary>
		/// Get current field
		/// </summary>
		internal SectionBase GetCurrentSection( )
		{
			DisplayCharBase currDisplayChar = this.GetCurrentDisplayChar( );
			return ( null != currDisplayChar ) ? currDisplayChar.Section : null;
		}

		/// <summary>
		/// Gets text
		/// </summary>
		/// <param name="maskMode"></param>
		internal string GetText( MaskMode maskMode )
		{
			return EditorWithMask.GetText( this.Sections, maskMode, this.MaskInfo );			
		}

		/// <summary>
		/// Set text
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		internal int SetText( string text )
		{
			// The text before the change is captured so that the value-changed notification fires
			// only when the full text, including prompt and literals, actually differs. The
			// comparison runs in finally, so it still happens if setting the text throws partway
			// through.
			string origText = this.GetText( MaskMode.IncludeBoth );

			try
			{
				int retVal = 0;

				retVal = EditorWithMask.SetText( this.Sections, text, this.PromptChar, this.PadChar );

				this.DirtyMaskElement( );

				return retVal;
			}
			finally
			{
				if ( null == origText )
					origText = "";

				string newText = this.GetText( MaskMode.IncludeBoth );

				// Fire value changed only if we actually changed the text.
				//
				if ( 0 != string.Compare( origText, newText, false, System.Globalization.CultureInfo.CurrentCulture ) )
				{
					this.OnTextChanged( );
				}
			}
		}

		/// <summary>
		/// Dirties element
		/// </summary>
		internal void DirtyMaskElement( )
		{
			this.MaskEditEmbeddableElement.DirtyChildElements( );
		}

		/// <summary>
		/// Is this a numeric section
		/// </summary>
		internal bool IsSectionNumeric( SectionBase section )
		{
			return EditorWithMask.IsSectionNumeric( section );
		}

		/// <summary>
		/// Returns the first section of the specified type.
		/// </summary>
		/// <param name="sections"></param>
		/// <param name="sectionType"></param>
		/// <returns></returns>
		internal SectionBase GetFirstSectionWithType( SectionsCollection sections, System.Type sectionType )
		{
			if ( null != sections )
				for ( int i = 0; i < sections.Count; i++ )
					if ( sections[i].GetType( ) == sectionType )
						return sections[i];

			return null;
		}
		

		/// <summary>
		/// Set value.
		/// </summary>
		internal void SetValue( object val )
		{
			// Same pattern as SetText: the element is always redrawn, and the change event fires
			// only for a real change in the rendered text, even when the conversion throws.
			string origText = this.GetText( MaskMode.IncludeBoth );

			try
			{
				EditorWithMask.SetDataValue( this.Sections, this.MaskInfo.DataType, val, this.MaskInfo);
			}
			finally
			{
				this.DirtyMaskElement( );

				string newText = this.GetText( MaskMode.IncludeBoth );

				// Fire value changed only if we actually changed the text.
				//
				if ( 0 != string.Compare( origText, newText, false, System.Globalization.CultureInfo.CurrentCulture ))
				{
					this.OnTextChanged( );
				}
			}
		}

		/// <summary>
		/// Determines whether null value is allowed.
		/// </summary>
		internal bool Nullable
		{
			get
			{
				return this.MaskInfo.Owner.IsNullable( this.MaskInfo.OwnerContext );
			}
		}

		/// <summary>
		/// Checks every edit section, then checks the month/day/year combination. It returns false
		/// together with a message key that says which rule failed. The message is reassigned
		/// before each stage, so on failure it describes the stage that failed.
		/// </summary>
		private bool IsInputValid( out string MaskValidationErrorMessage )
		{
			MaskValidationErrorMessage = Infragistics.Shared.SR.GetString("MaskValidationErrorInputDoesNotMatchMask");

			for ( int i = 0; i < this.Sections.Count; i++ )
			{
				EditSectionBase editSection = this.Sections[i] as EditSectionBase;
				if ( null != editSection )
				{
					// If the number section is empty then ignore its validation.
					// 
					if ( typeof(NumberSection) == editSection.GetType() )
					{
						NumberSection ns = (NumberSection)editSection;
						string text = ns.GetText( MaskMode.Raw );
						if ( null == text || 0 == text.Length )
							continue;
					}

					if ( ! editSection.ValidateSection(false) )
						return false;
				}
			}

			MaskValidationErrorMessage = Infragistics.Shared.SR.GetString("MaskValidationErrorInvalidDate");

			MonthSection monthSection = EditorWithMask.GetSection( this.Sections, typeof( MonthSection ) ) as MonthSection;
			DaySection daySection = EditorWithMask.GetSection( this.Sections, typeof( DaySection ) ) as DaySection;
			YearSection yearSection = EditorWithMask.GetSection( this.Sections, typeof( YearSection ) ) as YearSection;

			// The date checks run only when the mask has both a month and a day section. A year
			// section alone adds nothing.
			if ( null != monthSection && null != daySection )
			{
				int month = monthSection.ToInt();
				int day = daySection.ToInt( );

				// Feb can't have more than 29 days
				if ( 2 == month && day > 29 )
					return false;

				// Determine the number of days in the month based on the fact that
				// the number of days in a month equal 30 + (month + (month < 8 ? 0 : 1)) mod 2
				if ( day > ( 30 + ( month + ( month < 8 ? 0 : 1 ) ) % 2 ) )
				{
					string dayOfMonthErrorMsg = SR.GetString("MaskValidationErrorInvalidDayOfMonth");
					MaskValidationErrorMessage = dayOfMonthErrorMsg;																 
					return false;
				}

				// If there is a year section, let the system determine whether the day
				// is valid for the month and year.
				//
				if ( null != yearSection )
				{
					// With a year, leap years count, so day 29 of month 2 passes only in a leap
					// year. DateTime.DaysInMonth throws ArgumentOutOfRangeException for a year
					// outside 1..9999 or a month outside 1..12. Here that exception reaches the
					// Value getter, which treats it like any other invalid input.
					int year = yearSection.ToInt( );

					if ( day > DateTime.DaysInMonth( year, month ) )
					{
						string daysInMonthErrorMsg = SR.GetString("MaskValidationErrorInvalidDayOfMonth");
						MaskValidationErrorMessage = daysInMonthErrorMsg;
						return false;
					}
				}
			}

			MaskValidationErrorMessage = string.Empty;
			return true;
		}

		/// <summary>
		/// Gets/sets value depending upon the data type we are supposed to edit.
		/// </summary>
		internal object Value 
		{
			// Reading the value validates the whole mask first, so partial input throws instead of
			// producing a half-filled value. When the owner allows null, an empty raw text or one
			// that is only "." gives DBNull.Value instead of the exception. Any other failure is
			// rethrown unchanged.
			get 
			{
				try 
				{
					string MaskValidationErrorMessage = null;
					if ( !this.IsInputValid( out MaskValidationErrorMessage ) )
						throw new System.Exception( MaskValidationErrorMessage );

					return EditorWithMask.GetDataValue( this.Sections, this.MaskInfo.DataType, this.MaskInfo );
				}
				catch ( System.Exception ) 
				{	
					// return DBNull.Value if one or more exception occured as a result 
					// of the text not formattable as the data type
					if ( this.Nullable ) 
					{
						string txt = this.GetText( MaskMode.Raw );
						if ( null == txt || 0 == txt.Length || ".".Equals(txt) ) 
							return DBNull.Value;
					}
					
					throw;
				}							
			}
			set 
			{
				this.SetValue( value );
			}
		}
		
		/// <summary>
		/// Gets the prompt character.
		/// </summary>
		[ LocalizedDescription("LD_EditInfo_P_PromptChar") ]
		internal char PromptChar
		{
			get
			{
				return this.MaskInfo.PromptChar;				
			}			
		}

		/// <summary>
		/// Gets the pad character.
		/// </summary>
		[ LocalizedDescription("LD_EditInfo_P_PadChar") ]
		internal char PadChar
		{
			get
			{
				return this.MaskInfo.PadChar;				
			}			
		}

		/// <summary>
		/// Gets collection of sections this mask comprises of
		/// </summary>
		internal SectionsCollection Sections
		{
			get
			{
				return this.MaskInfo.Sections;
			}
		}

		/// <summary>
		/// Returns whether the owner is read-only.
		/// </summary>
		internal bool ReadOnly
		{
			get
			{
				bool readOnly = this.MaskInfo.Owner.IsReadOnly( this.MaskInfo.OwnerContext );
				return readOnly;
			}			
		}

		/// <summary>
		/// Current state, e.g. First section, last field etc.
		/// </summary>		
		internal MaskedEditState CurrentState
		{
			// Builds a set of flags describing where the caret is, which key handling uses to
			// choose actions. When initialized, there is always exactly one of Character or
			// AfterLastCharacter.
			get
			{
				if ( !this.IsInitialized )
					return MaskedEditState.UnInitialized;

				MaskedEditState state = 0;

				if ( null != this.GetCurrentDisplayChar( ) )
					state |= MaskedEditState.Character;
				else 
					state |= MaskedEditState.AfterLastCharacter;

				// get selection status
				if ( this.SelectionLength > 0 )
					state |= MaskedEditState.Selected;

				if ( null != this.FirstSection && this.CurrentSection == this.FirstSection )
					state |= MaskedEditState.FirstSection;
				if ( null != this.LastSection && this.CurrentSection == this.LastSection )
					state |= MaskedEditState.LastSection;
				if ( null != this.FirstEditSection && this.CurrentSection == this.FirstEditSection )
					state |= MaskedEditState.FirstEditSection;
				// If at the first character after the number section then 
				// set MaskedEditState.FirstEditSection.
				//
				else if ( null != this.FirstEditSection 
					&& this.FirstEditSection is NumberSection
					&& ((NumberSection)this.FirstEditSection).LastDisplayChar.NextDisplayChar == this.GetCurrentDisplayChar( ) )
					state |= MaskedEditState.FirstEditSection;
					
				if ( null != this.LastEditSection && this.CurrentSection == this.LastEditSection )
					state |= MaskedEditState.LastEditSection;

				if ( null != this.FirstSection && this.GetCurrentDisplayChar( ) == this.FirstSection.FirstDisplayChar )
					state |= MaskedEditState.FirstCharacter;
				if ( null != this.LastSection && this.GetCurrentDisplayChar( ) == this.LastSection.LastDisplayChar )
					state |= MaskedEditState.LastCharacter;

				if ( null != this.CurrentSection && this.CurrentSection.FirstDisplayChar == this.GetCurrentDisplayChar( ) )
					state |= MaskedEditState.FirstCharacterInSection;
				if ( null != this.CurrentSection && this.CurrentSection.LastDisplayChar == this.GetCurrentDisplayChar( ) )
					state |= MaskedEditState.LastCharacterInSection;

				// When the PrevDisplayChar to the current position belongs to a first RTL
				// section then set the MaskEditState.FirstSection because effectively we
				// are at the first edittable character.
				//
				if ( 0 == (state & MaskedEditState.FirstSection) )
				{
					DisplayCharBase currentDispChar = this.GetCurrentDisplayChar( );
					if ( null != currentDispChar && null != currentDispChar.PrevDisplayChar )
					{
						SectionBase cs = currentDispChar.PrevDisplayChar.Section;

						if ( null != cs && null == cs.PrevSection )
						{
							if ( this.IsRightToLeft( cs ) )
								state |= MaskedEditState.FirstSection;
						}
					}
				}
				
				return state;
			}
		}

		/// <summary>
		/// Validates the section being left before changing to another section.
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		/// <returns></returns>
		internal bool ValidateChangeSection( SectionBase from, SectionBase to )
		{
			EditSectionBase editSection = from as EditSectionBase;
			if ( null != editSection )
				editSection.ValidateSection( );

			return true;
		}

		/// <summary>
		/// Validates every edit section and returns false if any fails. The &amp;&amp;
		/// short-circuits, so once one section fails, later sections are not validated, though
		/// fractions may still be padded. It returns false when there is no mask.
		/// </summary>
		internal bool ValidateAllSections( )
		{
			if ( !this.IsInitialized )
				return false;

			bool retVal = true;
			for ( int i = 0; i < this.Sections.Count; i++ )
			{
				EditSectionBase currSection = this.Sections[i] as EditSectionBase;
				if ( null != currSection )
					retVal = retVal && currSection.ValidateSection( );

				// Just because a section's valid doesn't imply it should be padded with
				// zeros. For example if a number section is empty then we should leave it
				// empty.
				//
				if ( currSection is FractionPart )
				{
					NumberSection prevNumSection = currSection.PrevEditSection as NumberSection;
					bool numSectionFilled = false;
					if ( null != prevNumSection )
					{
						string text = prevNumSection.GetText( MaskMode.Raw );
						if ( null != text && text.Length > 0 )
							numSectionFilled = true;
					}

					// Only pad the fraction part with zeros if some digits have been entered in
					// the previous number section or in the fraction part itself
					//
					if ( numSectionFilled == false )
					{
						string fracText = ((FractionPart)currSection).GetText( MaskMode.Raw );
						if ( null != fracText && fracText.Length > 0 )
							numSectionFilled = true;
					}

					if ( numSectionFilled )
						((FractionPart)currSection).PadWithZero( );
				}
			}

			return retVal;
		}

		internal bool IsAnyTextSelected
		{
			get
			{
				return this.CaretPosition != this.PivotPosition;
			}
		}

		/// <summary>
		/// Is caret after last edittable character
		/// </summary>
		internal bool IsAfterLastCharacter
		{
			get
			{
				return this.CaretPosition >= GetTotalNumberOfDisplayChars( );
			}
		}
		
		internal bool IsAtFirstChar
		{
			get
			{
				return ( 0 == this.CaretPosition );
			}
		}


		/// <summary>
		/// Reports whether Delete can succeed without moving characters into another section. With
		/// no selection, a number section only needs a non-empty current character, since it erases
		/// rather than shifts.
		/// </summary>
		internal bool CanDeleteWithoutShiftingAcrrossSectionBoundaries( )
		{
			if ( !this.IsAnyTextSelected ) 
			{
				if ( this.IsAfterLastCharacter )
					return false;

				DisplayCharBase currDisplayChar = this.GetCurrentDisplayChar( );
				if ( null == currDisplayChar )
					return false;

				EditSectionBase section = currDisplayChar.Section as EditSectionBase;
				if ( null == section )
					return false;

				// If the section is number section then there is not need to shift any chars
				// when deleting. Just erase all the chars.
				//
				if ( section is NumberSection )
				{
					NumberSection nsection = section as NumberSection;
					return ! currDisplayChar.IsEmpty;
				}
				
				return section.CanShiftLeft( currDisplayChar.Index, 1 );
			}
			else 
			{
				// selEnd is inclusive. For example, start 4 and length 3 gives selEnd 6.
				int selBegin = this.SelectionStart;
				int selLen = this.SelectionLength;
				int selEnd = selBegin + selLen - 1;

				bool success = true;

				for ( int i = 0; i < this.Sections.Count; i++ )
				{	
					EditSectionBase section = this.Sections[i] as EditSectionBase;
					if ( null == section || 
						section.LastDisplayChar.OverallIndexInEdit < selBegin )
						continue;

					// Sections completely inside of the selection simply get erased.
					// Otherwise do the shift as necessary
					//
					if ( section.FirstDisplayChar.OverallIndexInEdit >= selBegin &&
						section.LastDisplayChar.OverallIndexInEdit <= selEnd )
					{
						continue;
					}
					else if ( section.LastDisplayChar.OverallIndexInEdit < selBegin )
					{
						int length = Math.Min( selEnd, section.LastDisplayChar.OverallIndexInEdit ) - selBegin + 1;
						DisplayCharBase beginDisplayChar = this.GetDisplayCharAtPosition( selBegin );

						if ( null != beginDisplayChar )
						{
							if ( !section.CanShiftLeft( beginDisplayChar.Index, length ) )
							{
								success = false;
								break;
							}
						}
					}					
				}

				return success;
			}
		}

		/// <summary>
		/// Delete.
		/// </summary>
		internal bool DeleteWithoutShiftingAcrrossSectionBoundaries( )
		{
			if (this.CanDelete())
            {
                if ( !this.IsAnyTextSelected ) 
			    {				
				    DisplayCharBase currDisplayChar = this.GetCurrentDisplayChar( );

				    EditSectionBase section = currDisplayChar.Section as EditSectionBase;

				    return null != section && section.DeleteCharAndShift( currDisplayChar.Index );
			    }
			    else 
			    {
				    int selBegin = this.SelectionStart;
				    int selLen = this.SelectionLength;
				    int selEnd = selBegin + selLen - 1;

				    bool success = true;

				    for ( int i = 0; i < this.Sections.Count; i++ )
				    {	
					    EditSectionBase section = this.Sections[i] as EditSectionBase;
					    if ( null == section || 
						    section.LastDisplayChar.OverallIndexInEdit < selBegin )
						    continue;

					    // first check to see if the overlap completely
					    // if so, simply delete the entire section
					    //
					    if ( section.FirstDisplayChar.OverallIndexInEdit >= selBegin &&
						    section.LastDisplayChar.OverallIndexInEdit <= selEnd )
					    {
						    section.EraseAllChars( );
					    }
					    else if ( section.LastDisplayChar.OverallIndexInEdit >= selBegin )
					    {
						    // erase chars overlapping the selected area
						    //
						    section.EraseChars( this.GetDisplayCharAtPosition(selBegin).Index, 
							    section.DisplayChars.Count - 1 );
					    }
						// otherwise do the shift as necessary
						//
					    else 
					    {
						    int length = Math.Min( selEnd, section.LastDisplayChar.OverallIndexInEdit ) - selBegin + 1;

						    DisplayCharBase beginDisplayChar = this.GetDisplayCharAtPosition( selBegin );

						    if ( null != beginDisplayChar )
						    {
							    if ( !section.ShiftLeft( beginDisplayChar.Index, length ) )
								    success = false;
						    }
					    }					
				    }

				    return success;
			    }
            }
			return false;
		}


		/// <summary>
		/// Inserts c at position from by pushing the characters in from..to one step to the right,
		/// without crossing positions that are not editable. Pass 1 only checks that every moved
		/// character matches its new position. Pass 2 moves them. This way a failure leaves the
		/// text untouched, except on the paths noted below.
		/// </summary>
		private bool InsertCharAtShiftGlobalHelper( char c, int from, int to )
		{
			DisplayCharBase targetDispChar = null;

			// When the range is one position, c can only go there if that position is empty and
			// accepts c. Once the character is placed, the insert is complete.
			if ( from == to )
			{
				targetDispChar = this.GetDisplayCharAtPosition( from );
				if ( null != targetDispChar && targetDispChar.IsEmpty && targetDispChar.MatchChar( c ) )
				{
					targetDispChar.Char = c;
					return true;
				}
				else
					return false;
			}

			// Go back from to and find the last empty character. Everything between
			// from and that character gets shifted forward.
			//
			bool foundEmptyChar = false;
			for ( int pos = to; pos >= from; pos-- )
			{
				DisplayCharBase dispChar = this.GetDisplayCharAtPosition( pos );
				if ( dispChar.IsEmpty )
				{
					foundEmptyChar = true;
					to = pos;
					break;
				}
			}

			// If there is nothing to shift then just put the character at from.
			//
			if ( ! foundEmptyChar || from == to )
			{
				targetDispChar = this.GetDisplayCharAtPosition( from );
				if ( null != targetDispChar && targetDispChar.IsEmpty && targetDispChar.MatchChar( c ) )
					targetDispChar.Char = c;
				else
					return false;
			}

			// First make sure that every character can be moved into its new position
			// skipping over the non-editable characters.
			//
			int reverseShift = 1;
			// reverseShift is how far the current source lands. Passing over a non-editable source
			// widens the gap by one. When the target is non-editable, the gap shrinks and the same
			// source is tried again one step further left. The gap never drops below 1.
			for ( int toPos = to - 1; toPos >= from; toPos-- )
			{
				DisplayCharBase sourceDispChar = this.GetDisplayCharAtPosition( toPos );
				DisplayCharBase targetDispChar2 = this.GetDisplayCharAtPosition( toPos + reverseShift );

				if ( null != sourceDispChar && ! sourceDispChar.IsEditable )
				{
					reverseShift++;
				}
				else if ( null != targetDispChar2 && ! targetDispChar2.IsEditable )
				{
					reverseShift--;
					if ( reverseShift > 0 )
						toPos++;
					else
						reverseShift = 1;
				}
				else
				{
					// If the character can't be shifted into the target then try with
					// a smaller range.
					//
					if ( ! sourceDispChar.IsEmpty && ! targetDispChar2.MatchChar( sourceDispChar.Char ) )
						return this.InsertCharAtShiftGlobalHelper( c, from, toPos - 1 );

					// At the first position, the new character itself must be accepted there, or
					// the insert fails before anything has moved.
					if ( toPos == from && ! sourceDispChar.MatchChar( c ) )
						return false;
				}
			}

			// Now shift the characters forward and put the new character at the
			// vacated from position.
			// 
			reverseShift = 1;
			for ( int toPos = to - 1; toPos >= from; toPos-- )
			{
				DisplayCharBase sourceDispChar = this.GetDisplayCharAtPosition( toPos );
				DisplayCharBase targetDispChar2 = this.GetDisplayCharAtPosition( toPos + reverseShift );

				if ( null != sourceDispChar && ! sourceDispChar.IsEditable )
				{
					reverseShift++;
				}
				else if ( null != targetDispChar2 && ! targetDispChar2.IsEditable )
				{
					reverseShift--;
					if ( reverseShift > 0 )
						toPos++;
					else
						reverseShift = 1;
				}
				else
				{
					// Pass 2 repeats the match test from pass 1. When the two agree, it does not
					// fail here.
					if ( ! sourceDispChar.IsEmpty && ! targetDispChar2.MatchChar( sourceDispChar.Char ) )
						return false;

					targetDispChar2.Char = sourceDispChar.Char;
						
					if ( toPos == from )
						sourceDispChar.Char = c;
				}
			}

			return true;
		}


		/// <summary>
		/// Global insert is attempted only at positions that are in left-to-right sections and not
		/// in a fraction part. Those two cases have their own handling in InternalProcessChar.
		/// </summary>
		private bool InsertCharAtShiftGlobal( char c, int pos )
		{
			DisplayCharBase dispChar = this.GetDisplayCharAtPosition( pos );

			if ( null == dispChar ||
				this.IsRightToLeft( dispChar.Section ) )
				return false;
			if ( null == dispChar || dispChar.Section is FractionPart )
				return false;

			int totalNumChars = this.GetTotalNumberOfDisplayChars( );

			if ( pos < 0 || pos >= totalNumChars )
				return false;

			DisplayCharBase lastNonRightToLeftDispChar = null;

			// The last char in the mask can be right aligned. In that case we can't move
			// all the characters up all the way to the last position because the right
			// most section is going to occupy those locations.
			// So find the last character going backwards that doesn't belong to a right
			// aligned section.
			//
			for ( int pos2 = totalNumChars - 1; pos2 >= pos; pos2-- )
			{
				dispChar = this.GetDisplayCharAtPosition( pos2 );
				if ( this.IsRightToLeft( dispChar.Section ) )
					lastNonRightToLeftDispChar = null;
				else if ( null == lastNonRightToLeftDispChar )
					lastNonRightToLeftDispChar = dispChar;
			}

			// If no chars are available the cannot shift so return failure.
			if ( null == lastNonRightToLeftDispChar )
				return false;

			int fromPosition = pos;
			int toPosition = lastNonRightToLeftDispChar.OverallIndexInEdit;

			return this.InsertCharAtShiftGlobalHelper( c, fromPosition, toPosition );
		}
		
		internal bool CanDelete( )
		{
			if ( !this.IsAnyTextSelected )
			{
				if ( this.IsAfterLastCharacter )
					return false;

				DisplayCharBase currDisplayChar = this.GetCurrentDisplayChar( );
				if ( null == currDisplayChar )
					return false;

				EditSectionBase section = currDisplayChar.Section as EditSectionBase;
				if ( null == section )
					return false;
				
				return true;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Moves every character from from + positionsToShift onward left by positionsToShift,
		/// skipping literals, and returns how many positions were written. Positions past the end
		/// get '\0', which empties them. It stops early at the first character its new position
		/// will not accept, or at a right-aligned section that has no room. A start outside the
		/// mask, a negative count, or a shift that runs past the end does nothing and returns 0.
		/// </summary>
		private int ShiftGlobalLeft( int from, int positionsToShift )
		{
			int totalNumChars = this.GetTotalNumberOfDisplayChars( );

			// Bounds checking
			if ( from < 0 || from >= totalNumChars )
				return 0;

			if ( positionsToShift < 0 )
				return 0;

			// Shifting items out of the mask.
			if ( from + positionsToShift > totalNumChars )
				return 0;

			int numShifted = 0;
			int shiftBackwards = positionsToShift;

			for ( int pos = from; pos < totalNumChars; pos++ )
			{
				DisplayCharBase toDispChar = this.GetDisplayCharAtPosition( pos );
				DisplayCharBase fromDispChar = this.GetDisplayCharAtPosition( pos + positionsToShift );

				EditSectionBase section = toDispChar.Section as EditSectionBase;
				// A right-aligned section keeps its own contents packed against its right edge.
				// The shift stops before entering it unless the removed block reaches past the
				// section's end, in which case the section is passed over.
				if ( null != toDispChar && null != section && Orientation.RightToLeft == section.Orientation )
				{
					int lastDispCharOverallIndexInEdit = section.LastDisplayChar.OverallIndexInEdit + 1;
					if ( shiftBackwards <= lastDispCharOverallIndexInEdit - pos )
					{
						break;
					}
					else if ( from + shiftBackwards >= lastDispCharOverallIndexInEdit )
					{
						continue;
					}
					else
						break;
				}

				// A literal at the target keeps its character, and the source offset shrinks by
				// one so the next editable target takes the character meant for it.
				if ( null != toDispChar && ! toDispChar.IsEditable )
				{
					positionsToShift--;
					continue;
				}

				// Skip over non editable chars at the end.
				//
				if ( null != fromDispChar && ! fromDispChar.IsEditable )
				{
					// Literals at the source are skipped, and the offset grows by their count for
					// the rest of the loop. For example, with shift 1 and a one-character literal
					// at pos + 1, the character at pos + 2 is copied into pos.
					int numNonEditable = 0;
					while( null != fromDispChar && ! fromDispChar.IsEditable )
					{
						numNonEditable++;
						fromDispChar = this.GetDisplayCharAtPosition( pos + positionsToShift + numNonEditable );
					}
					positionsToShift += numNonEditable;
				}

				// Get the character at the position we are shifting from - or - use
				// the default value (\0) which will erase the char at toDispChar.
				//
				char fromChar = '\0';
				if ( null != fromDispChar )
					fromChar = fromDispChar.Char;
				else
				{
					if ( null == toDispChar )
						break;
				}

				// Copy the char into toDispChar only if it matches.
				//
				if ( null != toDispChar && ( '\0' == fromChar || toDispChar.MatchChar( fromChar ) ) )
				{
					toDispChar.Char = fromChar;

					// Measure of how many chars have successfully shifted.
					numShifted++;
				}
				else 
				{
					// If we cannot copy the char then exit out of the loop.
					//
					break;
				}
			}

			return numShifted;
		}

		/// <summary>
		/// Sets the pivot of the selection to the current caret position.
		/// </summary>
		/// <remarks>
		/// <para class="body">Sets the point at which the 
		/// selection begins (before the pivot) and ends (after the pivot) 
		/// to be at the current selection area.</para>
		///</remarks>
		internal void SetPivot()
		{
			// Collapses the selection to the caret. Most edits call this afterward, so typing
			// never leaves a stale highlight.
			this.PivotPosition = this.CaretPosition;
		}
		
		/// <summary>
		/// Delete character at current location. 
		/// </summary>
		/// <returns></returns>
		/// <remarks>
		/// <para class="body">
		/// Delete character at current location, shifting other characters also if
		///	required. 
		///</para>
		///</remarks>
		internal bool Delete()
		{
			// Delete with no selection removes the character under the caret. In a left-to-right
			// section the rest of the mask shifts left across sections. In a right-aligned section
			// the section packs its own characters, and the caret moves to the right of the
			// deleted position. If nothing can be deleted, it still returns true after collapsing
			// the selection.
			if ( this.ReadOnly )
				return false;

			if ( !this.IsAnyTextSelected )
			{
				if ( this.CanDelete() )
				{
					DisplayCharBase currDisplayChar = this.GetCurrentDisplayChar( );
					if ( null == currDisplayChar )
						return false;

					if ( ! currDisplayChar.IsEditable )
						return false;

					EditSectionBase section = currDisplayChar.Section as EditSectionBase;
					if ( null == section )
						return false;

					// For LTR sections.
					// 
					if ( ! this.IsRightToLeft( section ) )
					{
						this.ShiftGlobalLeft( currDisplayChar.OverallIndexInEdit, 1 );
					}
					// For RTL sections.
					//
					else
					{
						// Shift must be successful for erase to occur.
						//
						if ( section.DeleteCharAndShift( currDisplayChar.Index ) )
						{
							this.CaretPosition = 1 + currDisplayChar.OverallIndexInEdit;
							this.SetPivot( );
							return true;
						}
						
						return false;
					}
				}
					
				this.SetPivot();
				return true;
			}
			else
			{	
				// With a selection, the selected characters are erased first and then everything
				// after is pulled left by the selection length. The caret then goes to the start
				// of the selection. If that start is in a right-aligned section, the caret goes to
				// where the remaining text begins instead.
				if ( this.CanDelete() )
				{
					// Delete the selected area.
					this.EraseSelectedText();
					
					int selBegin     = this.SelectionStart;
					int selLen		 = this.SelectionLength;
					int selEnd       = selBegin + selLen - 1;

					// Now shift all characters after selEnd by amount slLen.
					//
					this.ShiftGlobalLeft( selBegin, selLen );

					bool done = false;

					// Set the caretPosition to appropriate place based on the left or rigt
					// aligned sections.
					//
					DisplayCharBase targetDispChar = this.GetDisplayCharAtPosition( selBegin );
					EditSectionBase targetSection  = targetDispChar.Section as EditSectionBase;
					if ( null != targetDispChar &&
						null != targetSection &&
						this.IsRightToLeft( targetSection ) )
					{
						targetDispChar = 
							this.GetDisplayCharAtPosition( Math.Min( selEnd, targetSection.LastDisplayChar.OverallIndexInEdit ) );

						if ( null != targetDispChar )
							targetSection = targetDispChar.Section as EditSectionBase;

						if ( null != targetDispChar )
						{
							if ( null != targetSection 
								&& null != targetSection.FirstFilledChar 
								&& selEnd < targetSection.FirstFilledChar.OverallIndexInEdit - 1 )
							{
								this.caretPosition = 
									targetSection.FirstFilledChar.OverallIndexInEdit - 1;
								this.SetPivot( );
							}
							else if ( null != targetDispChar )
							{
								int position = targetDispChar.OverallIndexInEdit;

								if ( this.IsRightToLeft( targetDispChar.Section ) )
								{
									EditSectionBase ts = targetDispChar.Section as EditSectionBase;

									if ( null != ts  )
									{
										// Otherwise the caret is placed one past the end of the
										// deleted span, moved right to the first filled character
										// if that is further right. If the section is empty, it
										// goes one past the section's end.
										position = 1 + Math.Min( selEnd, ts.LastDisplayChar.OverallIndexInEdit ) ;

										int filledCharPos = ts.LastDisplayChar.OverallIndexInEdit + 1;
										if ( null != ts.FirstFilledChar )
											filledCharPos = ts.FirstFilledChar.OverallIndexInEdit;

										if ( position < filledCharPos )
											position = filledCharPos;
									}
								}

								this.caretPosition = position;
								this.SetPivot( );
							}

							done = true;
						}
					}

					if ( ! done )
					{
						this.CaretPosition = selBegin;
						this.SetPivot( );
					}

					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Go to start of section
		/// </summary>
		/// <param name="section"></param>
		internal void GotoSection( SectionBase section )
		{
			this.GotoSection( section, false );
		}

		/// <summary>
		/// Moves the caret into a section, first validating the section being left. For a
		/// right-aligned section, "start" means its first filled character, or just past its end if
		/// it is empty. positionToRight puts the caret past its last character. For a left-to-right
		/// section, positionToRight means on its last character rather than past it.
		/// </summary>
		internal void GotoSection( SectionBase section, bool positionToRight )
		{
			if ( null == section )
				return;

			// Validate the section being left before going into a new section.
			//
			if ( null != section && section != this.CurrentSection
				// If ValidateChanage fails, bail.
				&& !ValidateChangeSection( this.CurrentSection, section ) )
			{
				return;
			}

			EditSectionBase editSection = section as EditSectionBase;
			if ( null != editSection && this.IsRightToLeft( editSection ) )
			{
				if ( positionToRight )
					this.CaretPosition = 1 + editSection.LastDisplayChar.OverallIndexInEdit;
				else
					this.CaretPosition = null != editSection.FirstFilledChar 
						? editSection.FirstFilledChar.OverallIndexInEdit 
						: 1 + editSection.LastDisplayChar.OverallIndexInEdit;
			}
			else
			{
				if ( positionToRight )
					this.CaretPosition = section.LastDisplayChar.OverallIndexInEdit;
				else
					this.CaretPosition = section.FirstDisplayChar.OverallIndexInEdit;
			}
		}
		
		/// <summary>
		/// Goto the next char. 
		/// </summary>
		internal void GotoNextChar()
		{
			// if the next char goes out of bounds, bail
			//
			if ( IsAfterLastCharacter )
			{
				string errorString = SR.GetString( "IllegalOperationMessageAtLastCharacter" );
				this.IllegalOperation( errorString );
				return;
			}

			DisplayCharBase currDisplayChar = this.GetCurrentDisplayChar( );
			DisplayCharBase nextDisplayChar = this.GetDisplayCharAtPosition( this.CaretPosition + 1 );
			if ( null != currDisplayChar && null != nextDisplayChar &&
				currDisplayChar.Section != nextDisplayChar.Section )
			{
				EditSectionBase currSection = currDisplayChar.Section as EditSectionBase;

				this.GotoSection( nextDisplayChar.Section );
			}
			else
			{
				// In overwrite mode the caret must stay on a character, because there must always
				// be something to replace. Insert mode allows the position just past the end, like
				// a text box.
				if ( !this.InsertMode )
				{
					// When overwrite mode, make sure that we do not go past the very last character.
					// However in insert mode, we put the caret out past of the last character 
					// which is what text boxes do.
					//
					if ( this.CaretPosition + 1 < GetTotalNumberOfDisplayChars( ) )
						this.CaretPosition++;
				}
				else
				{
					this.CaretPosition++;
				}
			}
		}

		/// <summary>
		/// Go to the previous edit section 
		/// </summary>
		internal void GotoPrevEditSection()
		{
			// With the caret past the end, the last section counts as the current one, so
			// "previous" starts from there.
			SectionBase prevSection = ( null != this.CurrentSection ) ? this.CurrentSection : this.LastSection;

			DisplayCharBase prevDispChar  = this.GetDisplayCharAtPosition( this.CaretPosition - 1 );
			if ( null != prevDispChar )
			{
				EditSectionBase prevEditSection = prevDispChar.Section as EditSectionBase;
				if ( null != prevEditSection )
				{
					// An empty character just before the caret in a right-aligned section means
					// that section has no text on that side, so the move goes on to the section
					// before it. A filled character means the move stays inside it.
					if ( this.IsRightToLeft( prevEditSection ) )
					{
						if ( prevDispChar.IsEmpty )
						{
							if ( null != prevEditSection.PrevEditSection )
							{
								this.GotoSection( (SectionBase)prevEditSection.PrevEditSection );
								return;
							}
						}
						else
						{
							this.GotoSection( prevEditSection );
							return;
						}
					}
					else
					{
						this.GotoSection( prevEditSection );
						return;
					}
				}
			}

			if ( null != prevSection.PrevEditSection )
			{
				this.GotoSection( (SectionBase)prevSection.PrevEditSection );
				return;
			}
				
			string errorString = SR.GetString("IllegalOperationMessageNoPrevEditSection");
				
			this.IllegalOperation( errorString );
		}

		/// <summary>
		/// Goto the next edit section
		/// </summary>
		internal void GotoNextEditSection()
		{
			SectionBase currSection = this.CurrentSection;
			if ( null == currSection )
			{
				string errorString = SR.GetString("IllegalOperationMessageNoNextEditSection");
				this.IllegalOperation( errorString );
			}
			else if ( null != currSection && null != currSection.NextEditSection )
			{
				// Go to the section by skipping the literals.
				//
				this.GotoSection( currSection.NextEditSection );
			}
			else
			{	
				string errorString = SR.GetString("IllegalOperationMessageNoNextEditSection");
				this.IllegalOperation( errorString );
			}
		}

		/// <summary>
		/// Previous character
		/// </summary>
		internal void GotoPrevChar( )
		{
			// Past the end with a right-aligned last section: stepping back lands on its last
			// character only if that character holds text. An empty section moves on to the
			// previous edit section.
			if ( this.IsAfterLastCharacter )
			{
				EditSectionBase lastSection = this.LastSection as EditSectionBase;
				if ( this.IsRightToLeft(lastSection) )
				{
					if ( ! lastSection.LastDisplayChar.IsEmpty )
						this.CaretPosition = this.GetTotalNumberOfDisplayChars( ) - 1;
					else
						this.GotoPrevEditSection( );
				}
				else
					this.CaretPosition = this.GetTotalNumberOfDisplayChars( ) - 1;	
			
				return;
			}

			if ( this.IsAtFirstChar )
			{
				string errorString = SR.GetString("IllegalOperationMessageNoPrevCharacter");
				this.IllegalOperation( errorString );

				return;
			}

			DisplayCharBase currDispChar = this.GetCurrentDisplayChar( ),
							prevDispChar = this.GetDisplayCharAtPosition( this.CaretPosition - 1 );

			if ( null != currDispChar && null != prevDispChar &&
				currDispChar.Section == prevDispChar.Section )
			{

				EditSectionBase currDispCharSection = currDispChar.Section as EditSectionBase;
				if ( this.IsRightToLeft(currDispCharSection) )
				{
					// Go to the previous section if the prev char in the right to left section is empty.
					//
					if ( prevDispChar.IsEmpty )
					{
						if ( null != currDispCharSection.PrevEditSection )
							this.GotoSection( (SectionBase)currDispCharSection.PrevEditSection, true );
					}
					else
						this.CaretPosition--;
				}
				else
					this.CaretPosition--;
			}
			else 
				if ( null != currDispChar && null != prevDispChar )
			{
				EditSectionBase prevDispCharSection = prevDispChar.Section as EditSectionBase;
				if ( null != prevDispCharSection && this.IsRightToLeft( prevDispCharSection ) )
				{
					// The caret enters a right-aligned section on its last character. The section
					// being left is validated by hand here, because this path does not go through
					// GotoSection.
					if ( ! prevDispCharSection.LastDisplayChar.IsEmpty )
					{
						if ( currDispChar.Section != prevDispCharSection )
							this.ValidateChangeSection( currDispChar.Section, prevDispCharSection );

						this.CaretPosition = prevDispCharSection.LastDisplayChar.OverallIndexInEdit;
					}
					else
						this.GotoPrevEditSection( );
				}
				else
				{
					
					if (  null != prevDispChar.Section )
						this.GotoSection( prevDispChar.Section, true );
					else
					{
						string errorString = SR.GetString("IllegalOperationMessageCannotMoveToPrevCharacter");
						this.IllegalOperation( errorString );
					}
				}
			}

		}

		/// <summary>
		/// Process action code
		/// </summary>
		/// <param name="actionCode"></param>
		/// <param name="shift"></param>
		/// <param name="control"></param>
		/// <returns></returns>
		internal bool PerformAction( MaskedEditAction actionCode, bool shift, bool control )
		{
			// Runs one editing or navigation action, then validates the section the caret left,
			// fires the change event if the full text changed, and refreshes the element.
			// bSectionChanged means the content may have changed, so child elements are rebuilt.
			// bSelectChanged means only the highlight or caret moved, so a repaint is enough. It
			// always returns true. Failures are reported through IllegalOperation instead.
			bool bSectionChanged = false;
			bool bSelectChanged  = false;
			SectionBase initSection = this.GetCurrentSection( );

			if ( this.IsInitialized && !this.DesignMode )
			{
				NumberSection section = null;
				DisplayCharBase currDisplayChar = null,
								prevDisplayChar = null;

				EditSectionBase nextSection = null;

				// Captured before the switch so that only a real text change fires the event.
				// Moving the caret with no edit never does.
				string origText = this.GetText( MaskMode.IncludeBoth );

				switch ( actionCode )
				{
					case MaskedEditAction.SetPivot:
						this.SetPivot( );
						bSelectChanged = true;
						break;

					case MaskedEditAction.Backspace:
						if ( !this.ReadOnly )
						{
							currDisplayChar = this.GetCurrentDisplayChar( );
							prevDisplayChar = this.GetDisplayCharAtPosition( this.CaretPosition - 1 );

							// If anything was selected then just call this.Delete( ) to delete
							// it.
							//
							if ( this.IsAnyTextSelected )
							{
								if ( ! this.Delete( ) )
								{
									string errorString = SR.GetString("IllegalOperationMessageCannotDelete");
									this.IllegalOperation( errorString );
								}
							}
							else if ( this.IsAfterLastCharacter )
							{
								EditSectionBase lastSection = this.LastSection as EditSectionBase;
								if ( this.IsRightToLeft(lastSection) )
								{
									currDisplayChar = lastSection.LastDisplayChar;
									if ( ! currDisplayChar.IsEmpty )
									{
										section = currDisplayChar.Section as NumberSection;
										if ( null != section && !section.DeleteCharAndShift( currDisplayChar.Index ) )
										{
											string errorString = SR.GetString("IllegalOperationMessageGeneral");
											this.IllegalOperation( errorString );
										}
									}
									else if ( null != lastSection.PrevEditSection )
									{
										this.GotoSection( lastSection.PrevEditSection, true );
										this.SetPivot( );
									}
									else
									{
										string errorString = SR.GetString("IllegalOperationMessageNoPrevEditableCharacter");
										this.IllegalOperation( errorString );
									}
								}
								else
								{
									currDisplayChar = this.GetDisplayCharAtPosition( this.CaretPosition - 1 );
									lastSection = currDisplayChar.Section as EditSectionBase;
									if ( null != lastSection )
									{
										lastSection.DeleteCharAndShift( currDisplayChar.Index );
										this.CaretPosition -= 1;
										this.SetPivot( );
									}
									else
									{
										this.CaretPosition -= 1;
										this.SetPivot( );
									}
								}
							}
							else if ( this.IsAtFirstChar )
							{
								string errorString = SR.GetString("IllegalOperationMessageNoPrevCharacter");
								this.IllegalOperation( errorString );
							}
							else if ( null != currDisplayChar )
							{
								EditSectionBase currDispCharSection = currDisplayChar.Section as EditSectionBase;

								if ( this.IsRightToLeft( currDispCharSection ) )
								{
									prevDisplayChar = this.GetDisplayCharAtPosition( 
										currDisplayChar.OverallIndexInEdit - 1 );

									// The character before the caret belongs to the previous
									// section. When it is editable, the caret moves onto it and
									// Delete runs there. If it cannot be deleted, the caret goes
									// back, so a failed backspace never moves the caret.
									if ( prevDisplayChar.Section != currDispCharSection )
									{
										if ( prevDisplayChar.IsEditable )
										{
											int backupCaretPosition = this.CaretPosition;

											this.CaretPosition--;

											// If the prevDisplayChar can't be deleted then restore
											// the caret position.
											//
											if ( this.CanDelete( ) )
												this.Delete( );
											else
												this.CaretPosition = backupCaretPosition;

											this.SetPivot( );
										}
										else
										{
											// If not editable (e.g. space literal) then jump to that
											// position.
											//
											this.caretPosition = prevDisplayChar.OverallIndexInEdit;
											this.SetPivot( );
										}
									}
									else if ( ! prevDisplayChar.IsEmpty )
									{
										if ( ! currDispCharSection.DeleteCharAndShift( prevDisplayChar.Index ) )
										{
											string errorString = SR.GetString("IllegalOperationMessageGeneral");
											this.IllegalOperation( errorString );
										}
									}
									else
									{
										if ( null != currDispCharSection.PrevEditSection )
										{
											this.GotoSection( currDispCharSection.PrevEditSection, true );
											this.SetPivot( );
										}
										else
										{
											string errorString = SR.GetString("IllegalOperationMessageNoPrevEditableCharacter");
											this.IllegalOperation( errorString );
										}
									}
								}
								else if ( this.IsAtFirstChar )
								{
									string errorString = SR.GetString("IllegalOperationMessageNoPrevCharacter");
									this.IllegalOperation( errorString );
								}
								else
								{
									prevDisplayChar = this.GetDisplayCharAtPosition( this.CaretPosition - 1 );
									EditSectionBase prevDispCharSection = prevDisplayChar.Section as EditSectionBase;
									if ( null != prevDispCharSection )
									{
										if ( this.IsRightToLeft( prevDispCharSection ) )
										{
											if ( ! prevDisplayChar.IsEmpty )
											{
												prevDispCharSection = prevDisplayChar.Section as EditSectionBase;
												if ( !prevDispCharSection.DeleteCharAndShift( prevDisplayChar.Index ) )
												{
													string errorString = SR.GetString("IllegalOperationMessageGeneral");
													this.IllegalOperation( errorString );
												}
											}
											else
											{
												if ( null != prevDispCharSection.PrevEditSection )
												{
													this.GotoSection( prevDispCharSection.PrevEditSection, true );
													this.SetPivot( );
												}
												else
												{
													string errorString = SR.GetString("IllegalOperationMessageNoPrevEditableCharacter");
													this.IllegalOperation( errorString );
												}
											}
										}
										else
										{
											int backupCaretPosition = this.CaretPosition;
											this.CaretPosition--;
											if ( this.CanDelete( ) )
												this.Delete( );
											else
												this.CaretPosition = backupCaretPosition;

											this.SetPivot( );
										}
									}
									else
									{
										this.CaretPosition--;
										this.SetPivot( );
									}
								}
							}
							
							bSectionChanged = true;
						}
						break;

					// Delete.
					//
					case MaskedEditAction.Delete:
						if ( !this.ReadOnly )
						{
							if ( ! this.Delete( ) )
							{
								string errorString = SR.GetString("IllegalOperationMessageGeneral");
								this.IllegalOperation( errorString );
							}
							
							bSectionChanged = true;
						}
						break;

					// Beginning of field.
					//
					case MaskedEditAction.FirstCharacter:
						SectionBase firstSection = this.FirstSection;
						// Home reads the live Shift key state, not the shift argument. Shift+Home
						// selects back to position 0. Plain Home in a right-aligned first section
						// goes to where its text begins.
						bool shiftDown = (Control.ModifierKeys & Keys.Shift) != 0;
						if ( ! shiftDown && this.IsRightToLeft(firstSection) )
						{
							EditSectionBase firstEditSection = firstSection as EditSectionBase;
							if ( null != firstEditSection )
							{
								if ( null != firstEditSection.FirstFilledChar )
									this.CaretPosition = firstEditSection.FirstFilledChar.OverallIndexInEdit;
								else
									this.CaretPosition = 1 + firstEditSection.LastDisplayChar.OverallIndexInEdit;
							}
						}
						else
						{
							this.CaretPosition = 0;
						}
						bSelectChanged  = true;
						break;

					// End of field.
					//
					case MaskedEditAction.AfterLastCharacter:
						this.CaretPosition = this.GetTotalNumberOfDisplayChars( );
						bSelectChanged	   = true;
						break;

					// Next char.
					//
					case MaskedEditAction.NextCharacter:
						this.GotoNextChar( );
						bSelectChanged  = true;
						break;

					// Previous char.
					//
					case MaskedEditAction.PrevCharacter:
						this.GotoPrevChar( );
						bSelectChanged  = true;
						break;

					// Next section.
					//
					case MaskedEditAction.NextSection:
						this.GotoNextEditSection();
						bSelectChanged  = true;
						break;

					// Previous section.
					//
					case MaskedEditAction.PrevSection:
						this.GotoPrevEditSection( );
						bSelectChanged  = true;
						break;

					// Spin the current field.
					case MaskedEditAction.UpKeyAction:
					case MaskedEditAction.DownKeyAction:
					if ( !this.ReadOnly )
					{
						this.Spin( (MaskedEditAction.UpKeyAction == actionCode), false, false );

						bSectionChanged = true;
					}
					break;

					// Toggle insert/overwrite mode.
					//
					case MaskedEditAction.ToggleInsertionMode:
						this.ToggleInsertMode( );
						break;

					// Select section.
					//
					case MaskedEditAction.SelectSection:
						// Selects only the filled span of the current section, from the first
						// filled character up to just past the last one. Nothing happens in an
						// empty section.
						nextSection = this.CurrentSection as EditSectionBase;
						if ( null != nextSection && null != nextSection.FirstFilledChar )
						{
							this.CaretPosition = nextSection.FirstFilledChar.OverallIndexInEdit;
							this.PivotPosition = 1 + nextSection.LastFilledChar.OverallIndexInEdit;
							bSelectChanged = true;
						}
						break;

					// Copy the selected text to the clipboard.
					case MaskedEditAction.Copy:
						this.Copy();
						break;

					// Cut the selected text to the clipboard.
					case MaskedEditAction.Cut:
						this.Cut();

						bSectionChanged = true;
						break;

					// Paste the text from the clipboard.
					case MaskedEditAction.Paste:
						this.Paste();

						bSectionChanged = true;
						break;
				}

				// Leaving a section by any action validates it here. Most paths that go through
				// GotoSection validate it again; validation is not expected to do anything more on
				// the second call.
				SectionBase currSection = this.GetCurrentSection( );
				if ( null != initSection && initSection != currSection )
				{
					EditSectionBase initEditSection = initSection as EditSectionBase;
					if ( null != initEditSection )
						initEditSection.ValidateSection( );
				}

				string newText = this.GetText( MaskMode.IncludeBoth );

				// Fire value changed only if we actually changed the text.
				//
				if ( ! newText.Equals( origText ) )
				{
					this.OnTextChanged( );
				}
			}
			else
			{
				string errorString = SR.GetString("IllegalOperationMessageNoMaskSpecified");
				this.IllegalOperation( errorString );
			}

			if ( bSectionChanged )
				this.DirtyMaskElement();
			else if ( bSelectChanged )
				this.MaskEditEmbeddableElement.Invalidate( );
			

			return true;
		}

		/// <summary>
		/// Spins the section at the caret up or down, within the owner's limits as CanSpin decides.
		/// setToLimit is passed to the section. The section's result is returned, or false when
		/// nothing was spun.
		/// </summary>
		internal bool Spin( bool up, bool setToLimit, bool fireValueChanged )
		{
			if ( !this.CanSpin( up ) )
				return false;

			// It is the caller's responsibility to pass appropriate value in
			// fireValueChanged argument.
			//
			string origText = null;
			// When fireValueChanged is false, the caller takes care of the change event.
			// PerformAction does this itself.
			if ( fireValueChanged )
				origText = this.GetText( MaskMode.IncludeBoth );

			try
			{
				// If a date mask is empty and the user spins, set the current date.
				// 
				if ( this.SelectionStart + this.SelectionLength >= this.GetTotalNumberOfDisplayChars( ) &&
					EditorWithMask.IsMaskValidForDataType(typeof(DateTime), this.MaskInfo.ResolvedInputMask, this.MaskInfo.FormatProvider) )
				{
					string currText = this.GetText( MaskMode.Raw );

					if ( null == currText || 0 == currText.Length )
					{
						this.Value = System.DateTime.Now;
                        
						return true;
					}
				}

                EditSectionBase spinSection = this.GetSpinSection();

				if ( null != spinSection && spinSection.SupportsSpinning )
				{
					return spinSection.Spin( up, setToLimit );
				}
			}
			finally
			{
				this.DirtyMaskElement( );

				if ( fireValueChanged )
				{
					string newText = this.GetText( MaskMode.IncludeBoth );
					// Fire value changed only if we actually changed the text.
					//
					if ( null != newText && null != origText
						&& 0 != System.String.Compare( origText, newText, false, System.Globalization.CultureInfo.CurrentCulture ) )
					{
						this.OnTextChanged( );
					}
				}
			}

			return false;
		}


		/// <summary>
		/// Returns the section that gets spinned when the spin buttons are pressed.
		/// </summary>
		/// <returns>Section that gets spinned or null if no spin section is available.</returns>
		internal EditSectionBase GetSpinSection()
		{
			// The section at the caret is used, or else the section of the character just before
			// the caret. This lets spinning work with the caret just past the end of a section or
			// of the mask.
			EditSectionBase editSection = this.CurrentSection as EditSectionBase;

			if ( null != editSection
                && editSection.SupportsSpinning )
			{
				return editSection;
			}
			else
			{
				DisplayCharBase prevDispChar = this.GetDisplayCharAtPosition( this.CaretPosition - 1 );
				if ( null != prevDispChar )
				{
					editSection = prevDispChar.Section as EditSectionBase;
					if ( null != editSection
                        && editSection.SupportsSpinning )
					{
						return editSection;
					}
				}
			}

			return null;
		}
		
		/// <summary>
		/// Compares two values, converting the second to the type of the first if necessary.
		/// </summary>
		/// <returns>True if the comparison succeeded.</returns>
		private bool InternalCompareNumerical( object o1, object o2, out int result )
		{
			result = 0;
			bool success = false;

			if ( null == o1 || null == o2 )
				return false;

			if ( o1.GetType( ) != o2.GetType( ) )
			{
				System.IFormatProvider formatInfo = null;
				if ( null != this.MaskInfo && null != this.MaskInfo.Owner )
				{
					string mask;
					this.MaskInfo.Owner.GetFormatInfo( this.MaskInfo.OwnerContext, out mask, out formatInfo );
				}


				// It's Ok if conversions fail.
				//
				try
				{
					if ( o1 is IComparable )
						o2 = System.Convert.ChangeType( o2, o1.GetType( ), formatInfo );
					else if ( o2 is IComparable )
						o1 = System.Convert.ChangeType( o1, o2.GetType( ), formatInfo );
				}
				catch ( System.Exception e ) 
				{			
					Trace.WriteLine( e, TraceCategory.Util, System.Diagnostics.TraceLevel.Info );		
				}
				
			}

			if ( o1.GetType( ) == o2.GetType( ) && o1 is IComparable )
			{
				try
				{
					result = ((IComparable)o1).CompareTo( o2 );
					success = true;
				}
				catch ( System.Exception ) 
				{ 
					success = false;
				}
			}
			else
			{
				return false;
			}

			return success;
		}

		/// <summary>
		/// Can spin
		/// </summary>
		/// <param name="up"></param>
		/// <returns></returns>
		internal bool CanSpin( bool up )
		{
			// Cannot edit when readonly.
			//
			if ( this.ReadOnly )
				return false;

			if ( EditorWithMask.IsMaskValidForDataType( typeof( DateTime ), this.MaskInfo.ResolvedInputMask, 
				this.MaskInfo.FormatProvider ) )
			{
				string text = this.GetText( MaskMode.Raw );

				// if the date mask is empty allow spinning.
				//	
				if ( null == text || 0 == text.Length )
				{
					return true;
				}
			}

            EditSectionBase spinSection = this.GetSpinSection();

			if ( null != spinSection && spinSection.SupportsSpinning )
			{
				if( ! spinSection.CanSpin( up ) )
					return false;

				if ( null == this.MaskInfo ||
					null == this.MaskInfo.Owner ||
					null == this.MaskInfo.MaskEditor )
					return true;

				// At this point the section has a valid value within it.
				//

				// if its a nummber section then do range comparison
				//
				if ( up )
				{
					object maxVal = this.MaskInfo.Owner.GetMaxValue( this.MaskInfo.OwnerContext );
					maxVal = this.MaskInfo.MaskEditor.ValueToDataValue( maxVal, this.MaskInfo.Owner, this.MaskInfo.OwnerContext );

					if ( null != maxVal )
					{
						NumberSection numSection =  null;

						if ( spinSection is NumberSection )
							numSection = (NumberSection)spinSection;
						else if ( spinSection is FractionPart )
							numSection = spinSection.PrevEditSection as NumberSection;

						// The fraction is compared only when the integer part could not be
						// compared. A successful integer comparison that does not block clears
						// fractionCheck. For example, with a max of 10 and an integer part of 9,
						// spinning the fraction is not limited by the fraction's own value.
						bool fractionCheck = true;

						if ( null != numSection && typeof( NumberSection ) == numSection.GetType( ) )
						{
							try
							{
								decimal val = numSection.ToDecimal( );

								int res;
								// Up is refused once the integer part has reached or passed the
								// max. For example, with a max of 100, the value 100 cannot spin
								// up.
								if ( this.InternalCompareNumerical( val, maxVal, out res ) && res >= 0 )
								{
									return false;
								}

								fractionCheck = false;
							}
							catch ( System.Exception e ) 
							{
								Trace.WriteLine( e, TraceCategory.Util, System.Diagnostics.TraceLevel.Info );
							}
						}

						if ( fractionCheck && spinSection is FractionPart )
						{
							numSection = spinSection.PrevEditSection as NumberSection;
							double fractionValue = ((FractionPart)spinSection).GetFractionValue( );

							int res;
							if ( this.InternalCompareNumerical( fractionValue, maxVal, out res ) && res >= 0 )
							{
								return false;
							}
						}
						else if ( spinSection is YearSection )
						{
							try 
							{
								int year = ((YearSection)spinSection).GetYear( );
								// The year check applies only when the limit converts to a
								// DateTime. For example, with a max date in 2030, spinning the
								// year up stops at 2030.
								if ( maxVal is DateTime )
								{
									if ( year >= ((DateTime)maxVal).Year )
									{
										return false;
									}
								}
							}
							catch ( System.Exception e ) 
							{
								Trace.WriteLine( e, TraceCategory.Util, System.Diagnostics.TraceLevel.Info );
							}
						}
					}
				}
				else
				{
					object minVal = this.MaskInfo.Owner.GetMinValue( this.MaskInfo.OwnerContext );
					minVal = this.MaskInfo.MaskEditor.ValueToDataValue( minVal, this.MaskInfo.Owner, this.MaskInfo.OwnerContext );

					if ( null != minVal )
					{
						NumberSection numSection =  null;

						if ( spinSection is NumberSection )
							numSection = (NumberSection)spinSection;
						else if ( spinSection is FractionPart )
							numSection = spinSection.PrevEditSection as NumberSection;

						bool fractionCheck = true;

						if ( null != numSection && typeof( NumberSection ) == numSection.GetType( ) )
						{
							try
							{
								decimal val = numSection.ToDecimal( );

								int res;
								// Down is refused below the min, and at the min when the integer
								// section itself is spinning. At the min, the fraction part may
								// still spin down.
								if ( this.InternalCompareNumerical( val, minVal, out res ) )
								{
									if ( res < 0 )
										return false;
									else if ( res == 0 && spinSection == numSection )
										return false;
								}

								fractionCheck = false;
							}
							catch ( System.Exception e ) 
							{
								Trace.WriteLine( e, TraceCategory.Util, System.Diagnostics.TraceLevel.Info );
							}
						}

						if ( fractionCheck && spinSection is FractionPart )
						{
							numSection = spinSection.PrevEditSection as NumberSection;
							double fractionValue = ((FractionPart)spinSection).GetFractionValue( );
							
							int res;
							if ( this.InternalCompareNumerical( fractionValue, minVal, out res ) && res <= 0 )
							{
								return false;
							}
						}
						else if ( spinSection is YearSection )
						{
							try 
							{
								int year = ((YearSection)spinSection).GetYear( );
								if ( minVal is DateTime )
								{
									if ( year <= ((DateTime)minVal).Year )
									{
										return false;
									}
								}
							}
							catch ( System.Exception e ) 
							{
								Trace.WriteLine( e, TraceCategory.Util, System.Diagnostics.TraceLevel.Info );
							}
						}
					}
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Error handling
		/// </summary>
		/// <param name="message"></param>
		internal void IllegalOperation( string message )
		{
			// Raises the invalid-operation event first, so a handler can turn the beep off through
			// e.Beep before it happens.
			InvalidOperationEventArgs e = new InvalidOperationEventArgs( message );

			OnInvalidOperation( e );

			// Use user's setting to Beep.
			//
			if ( e.Beep )				
				this.MaskInfo.MaskEditor.Beep( );
		}

		/// <summary>
		/// The char and display char are recorded so that ProcessKeyPress and the SelectedText
		/// setter can tell, after InternalProcessChar returns, whether the keystroke was rejected.
		/// displayChar may be null when the caret was past the end.
		/// </summary>
		private void IllegalCharPressed( DisplayCharBase displayChar, char c )
		{
			InvalidCharEventArgs e = new InvalidCharEventArgs( c, displayChar );
			this.OnInvalidChar( e );
			if ( e.Beep )				
				this.MaskInfo.MaskEditor.Beep( );
	
			this.lastIllegalChar = c;
			this.lastIllegalDisplayChar = displayChar;

			return;
		}

		/// <summary>
		/// Erases the block of highlighted text
		/// </summary>
		internal void EraseSelectedText()
		{
			// Empties the selected positions and keeps literals. A right-aligned section is not
			// blanked position by position: the selected part is deleted with a shift so its text
			// stays packed right, and then the loop jumps past that section.
			int totalNumChars = this.GetTotalNumberOfDisplayChars( );

			if ( this.SelectionLength > 0 )
			{
				int start    = this.SelectionStart;
				int end      = start + this.SelectionLength;

				for ( int pos = start; pos < end; pos++ )
				{
					// If we hit the end of the edit then break.
					//
					if ( pos >= totalNumChars )
						break;

					DisplayCharBase dispChar = null;

					int getPos = pos;

					dispChar = this.GetDisplayCharAtPosition( getPos );

					EditSectionBase section = dispChar.Section as EditSectionBase;
					if ( null != section && Orientation.RightToLeft == section.Orientation )
					{
						int newEndPos = Math.Min( end - 1, section.LastDisplayChar.OverallIndexInEdit );
						DisplayCharBase newEndDispChar = this.GetDisplayCharAtPosition( newEndPos );
						if ( null != newEndDispChar )
							newEndPos = newEndDispChar.Index;
						else
							newEndPos = dispChar.Index;

						// The count is the smaller of the selection remaining from this character
						// and the number of characters left in the section. For example, with a
						// section spanning 5..9, a selection of 7..12 removes 3 characters.
						section.DeleteCharsAndShift( newEndPos, Math.Min( end - dispChar.OverallIndexInEdit,
							1 + section.LastDisplayChar.Index - dispChar.Index ) );
						pos = section.LastDisplayChar.OverallIndexInEdit;
					}					
					else if ( null != dispChar && dispChar.IsEditable )
					{
						dispChar.Char = '\0';
					} 
				}
			}

		}



		/// <summary>
		/// First edit section.
		/// </summary>
		internal EditSectionBase FirstEditSection
		{
			get
			{
				SectionBase firstSection = this.FirstSection;
				if ( null == firstSection )
					return null;

				if ( firstSection is EditSectionBase )
					return (EditSectionBase)firstSection;

				return firstSection.NextEditSection;
			}
		}

		/// <summary>
		/// Last edit section.
		/// </summary>
		internal EditSectionBase LastEditSection
		{
			get
			{
				SectionBase lastSection = this.LastSection;
				if ( null == lastSection )
					return null;

				if ( lastSection is EditSectionBase )
					return (EditSectionBase)lastSection;

				return lastSection.PrevEditSection;
			}
		}

		/// <summary>
		/// Returns first Section of this mask.
		/// </summary>
		internal SectionBase FirstSection
		{
			get
			{
				if ( null ==  this.Sections || this.Sections.Count <= 0 )
					return null;

				return this.Sections[0];
			}
		}
		
		/// <summary>
		/// Returns last Section of this mask.
		/// </summary>
		internal SectionBase LastSection
		{
			get
			{
				if ( null ==  this.Sections || this.Sections.Count <= 0 )
					return null;

				return this.Sections[this.Sections.Count - 1];
			}
		}
		
		/// <summary>
		/// Current Section in focus.
		/// </summary>
		internal SectionBase CurrentSection
		{
			get
			{
				DisplayCharBase curDisplayChar = 
					this.GetCurrentDisplayChar( );

				if ( null == curDisplayChar )
					return null;

				return curDisplayChar.Section;
			}
		}

		internal DisplayCharBase GetCurrentDisplayChar( )
		{
			DisplayCharBase currDisplayChar = null;
			int numDispChars = this.GetTotalNumberOfDisplayChars( );

			if ( this.CaretPosition >= 0 
				&& this.CaretPosition < numDispChars )
			{
				currDisplayChar = this.GetDisplayCharAtPosition( this.CaretPosition );
			}
			
            return currDisplayChar;
		}

		/// <summary>
		/// Toggles insert mode between insert and overwrite modes.
		/// </summary>
		internal void ToggleInsertMode( )
		{
			this.InsertMode = !this.InsertMode;
		}

		/// <summary>
		/// Returns/sets whether the current mode is insert mode.
		/// </summary>
		internal bool InsertMode
		{
			get
			{
				return this.insertMode;
			}
			// Leaving insert mode with the caret past the end pulls it onto the last character,
			// since overwrite needs a character under the caret.
			set
			{
				if ( value != this.insertMode )
				{
					this.insertMode = value;

					// In overwrite mode, the caret position has to be set with in bounds.
					//
					if ( !this.insertMode && this.IsAfterLastCharacter )
						this.CaretPosition = this.GetTotalNumberOfDisplayChars( ) - 1;
					
					if ( null != this.MaskInfo && null != this.MaskInfo.MaskEditor )
						this.MaskInfo.MaskEditor.InternalSetShowHideCaretFlag( true );

					this.DirtyMaskElement( );
					this.NotifyPropChange( PropertyIds.InsertMode );
				}
			}
		}


		internal bool IsRightToLeft( SectionBase section )
		{
			EditSectionBase editSection = section as EditSectionBase;
			return null != editSection && Orientation.RightToLeft == editSection.Orientation;
		}

		/// <summary>
		/// Returns true if the character can be inserted at the specified position.
		/// </summary>
		/// <param name="c">Key pressed</param>
		/// <param name="pos">Position to check at</param>
		/// <returns></returns>
		private bool CanInsertAt( char c, int pos )
		{
			DisplayCharBase dispChar = this.GetDisplayCharAtPosition( pos );
			if ( null == dispChar )
				return false;

			if ( ! dispChar.IsEditable )
				return false;

			SectionBase fromSection = dispChar.Section;
			EditSectionBase es = fromSection as EditSectionBase;

			return null != es && es.CanInsertCharAt( dispChar.Index, c );
		}

		/// <summary>
		/// Moves the caret off positions where typing would not work. An empty character in a
		/// right-aligned section sends the caret to where that section's text begins. An empty
		/// fraction position past the entered digits sends it back to just after the last digit, or
		/// to the fraction's start. Nothing changes when the caret sits just after a right-aligned
		/// section.
		/// </summary>
		private void EnsureNumberSectionState( )
		{
			DisplayCharBase dispChar = this.GetDisplayCharAtPosition( this.CaretPosition );
			DisplayCharBase prevDispChar = this.GetDisplayCharAtPosition( this.CaretPosition - 1 );
			if ( null != dispChar && null != prevDispChar && prevDispChar.Section != dispChar.Section &&
				this.IsRightToLeft( prevDispChar.Section ) )
				return;

			// If the dispChar is an empty char in a right aligned section then move the caret
			// to the first filled char of that section.
			//
			if ( null != dispChar && this.IsRightToLeft( dispChar.Section ) && dispChar.IsEmpty )
			{
				EditSectionBase section = (EditSectionBase)dispChar.Section;
				
				int newCaretPosition = null != section.FirstFilledChar ? section.FirstFilledChar.OverallIndexInEdit 
					: 1 + section.LastDisplayChar.OverallIndexInEdit;

				this.CaretPosition = newCaretPosition;
				this.SetPivot();

				return;
			}

			if ( null != dispChar && dispChar.Section is FractionPart && dispChar.IsEmpty )
			{
				EditSectionBase section = (EditSectionBase)dispChar.Section;

				int max = null != section.LastFilledChar ? 1 + section.LastFilledChar.OverallIndexInEdit
					: section.FirstDisplayChar.OverallIndexInEdit;

				if ( dispChar.OverallIndexInEdit > max )
				{
					this.CaretPosition = max;
					this.SetPivot(); 
				}
			}
		}

		/// <summary>
		/// Called from ProcessChar and ProcessKeyDown. Can be used to process alphabets, numbers and symbols only.
		/// ProcessKeyDown should be used for processing arrow keys, delete, enter etc...
		/// </summary>
		/// <param name="c"></param>
		internal void InternalProcessChar( char c )
		{
			if ( !this.IsInitialized || DesignMode )
				return;

			// if any text is selected, let it delete the text before adding the character
			//
			if ( this.IsAnyTextSelected )
			{
				DisplayCharBase firstDisplayChar = this.GetDisplayCharAtPosition( this.SelectionStart );

				// If the first edit section is number section and the caret is at position
				// zero then discard all the selection when any number key is pressed.
				//
				if ( char.IsDigit( c ) && 
					this.FirstEditSection is NumberSection
					&& this.SelectionStart == 0 )
				{
					this.Delete( );
				}
				else if ( null != firstDisplayChar && firstDisplayChar.IsEditable && ! firstDisplayChar.MatchChar( c ) )
				{
					this.IllegalCharPressed( firstDisplayChar, c );
					return;
				}
				else
				{
					// Preserve the sections but erase all the chars.
					//
					this.Delete();
				}
			}

			this.EnsureNumberSectionState( );

			DisplayCharBase currDisplayChar = this.GetCurrentDisplayChar( );

			if ( null != currDisplayChar )
			{
                NumberSection ns = currDisplayChar.Section as NumberSection;
                if ( null == ns && 
                    currDisplayChar is DecimalSeperatorChar )
                    ns = ( null != currDisplayChar.PrevDisplayChar )
                        ? currDisplayChar.PrevDisplayChar.Section as NumberSection : null;
                if ( null == ns && currDisplayChar.Section is FractionPart )
                    ns = currDisplayChar.Section.PrevEditSection as NumberSection;

				// '+' and '-' set the sign of a number that may be negative, wherever the caret is
				// in the number or its fraction. They are never inserted as characters.
				if ( null != ns && ns.MinValue < (decimal)0 )
				{
					if ( ns.PlusSignChar == c )
					{
						if ( !ns.SetNumberSign( false ) )
							this.IllegalCharPressed( currDisplayChar, c );

						this.DirtyMaskElement( );
						return;
					}
					else if ( ns.MinusSignChar == c )
					{
						if ( !ns.SetNumberSign( true ) )
							this.IllegalCharPressed( currDisplayChar, c );

						this.DirtyMaskElement( );
						return;
					}
				}

				if ( currDisplayChar.IsEditable )
				{
					if ( this.InsertMode )
					{
						EditSectionBase currSection = currDisplayChar.Section as EditSectionBase;
						if ( this.IsRightToLeft( currSection ) )
						{
							// In a right-aligned section, a typed character goes into the position
							// left of the caret and the section shifts its text left. The caret
							// stays put, so text grows to the left of it.
							if ( currDisplayChar.Index - 1 >= 0 &&
								currSection.InsertCharAt( currDisplayChar.Index - 1, c ) )
							{
								this.DirtyMaskElement( );
							}
							else
							{
								DisplayCharBase targetDispChar = null;
								if ( null != currSection.NextLiteralSection )
									targetDispChar = currSection.NextLiteralSection.FirstDisplayChar;

								if ( null == targetDispChar )
								{
									this.IllegalCharPressed( currDisplayChar, c );
								}
								// If the character matches the next literal then just move
								// the caret past it.
								//
								else if ( targetDispChar.MatchChar( c ) )
								{
									DisplayCharBase targetDispChar2 = this.GetDisplayCharAtPosition( 1 + targetDispChar.OverallIndexInEdit );
									if ( null != targetDispChar2 && targetDispChar2.IsEditable )
									{
										EditSectionBase dcEditSection = targetDispChar2.Section as EditSectionBase;
										if ( null != dcEditSection )									
										{
											this.GotoSection( dcEditSection );
											this.SetPivot( );
										}
									}
									else if ( null != targetDispChar2 )
									{
										this.CaretPosition = targetDispChar2.OverallIndexInEdit;
										this.SetPivot( );
									}
									else
									{
										this.IllegalCharPressed( currDisplayChar, c );
									}
								}
								// If the insertion fails then go to the next section and insert 
								// the character there since this section has filled up all
								// its chars.
								//
								else if ( currDisplayChar == currSection.LastDisplayChar )
								{
									EditSectionBase nextEditSection = currSection.NextEditSection;

									if ( null != nextEditSection )
									{
										if ( this.IsRightToLeft( nextEditSection ) )
										{
											// The insertion point in a right-aligned section is
											// just left of its first filled character, or its last
											// position when it is empty.
											int insertPos = -1;
											if ( null != nextEditSection.FirstFilledChar )
												insertPos = nextEditSection.FirstFilledChar.OverallIndexInEdit - 1;
											else
												insertPos = nextEditSection.LastDisplayChar.OverallIndexInEdit;

											if ( this.CanInsertAt( c, insertPos ) )
											{
												this.GotoSection( nextEditSection );
												this.SetPivot();

												this.InternalProcessChar( c );
											}
											else
											{
												this.IllegalCharPressed( currDisplayChar, c );
											}
										}
										else
										{
											int insertPos = nextEditSection.FirstDisplayChar.OverallIndexInEdit;

											if ( this.CanInsertAt( c, insertPos ) )
											{
												this.GotoSection( nextEditSection );
												this.SetPivot();

												this.InternalProcessChar( c );
											}
											else
											{
												this.IllegalCharPressed( currDisplayChar, c );
											}
										}
									}
									else
									{
										this.IllegalCharPressed( currDisplayChar, c );
									}
								}
								else
								{
									this.IllegalCharPressed( currDisplayChar, c );
								}
							}
						}
						else if ( null != currSection &&
							currSection.InsertCharAt(currDisplayChar.Index, c) )
						{
							this.CaretPosition += 1;
							this.SetPivot( );
							this.DirtyMaskElement( );
						}
						else if ( this.InsertCharAtShiftGlobal( c, currDisplayChar.OverallIndexInEdit ) )
						{
							this.CaretPosition += 1;
							this.SetPivot( );

							this.DirtyMaskElement( );
						}
						else
						{
							// If the insert char failed at the caret position, check to see if the literal
							// contains the character in which case simply pass over the literal.
							//
							bool success = false;
							SectionBase section = currDisplayChar.Section;
							if ( null != section.NextLiteralSection 
								&& section.NextLiteralSection.FirstDisplayChar.MatchChar( c ) )
							{
								this.CaretPosition = 1 + section.NextLiteralSection.FirstDisplayChar.OverallIndexInEdit;
								this.SetPivot( );
								success = true;
							}

							if ( ! success )
								this.IllegalCharPressed( currDisplayChar, c );
						}
					}
					else  // overwrite mode
					{
						EditSectionBase currSection = currDisplayChar.Section as EditSectionBase;
						if ( null != currSection && Orientation.RightToLeft == currSection.Orientation )
						{
							if ( currSection.ReplaceCharAt( currDisplayChar.Index, c ) )
							{
								this.DirtyMaskElement( );
							}
							else
							{
								// If the replace char failed at the caret position, check to see if the literal
								// contains the character in which case simply pass over the literal.
								//
								bool success = false;
								SectionBase section = currDisplayChar.Section;
								if ( null != section.NextLiteralSection 
									&& section.NextLiteralSection.FirstDisplayChar.MatchChar( c ) )
								{
									this.CaretPosition = 1 + section.NextLiteralSection.FirstDisplayChar.OverallIndexInEdit;
									this.SetPivot( );
									success = true;
								}

								if ( ! success )
									this.IllegalCharPressed( currDisplayChar, c );
							}
						}
						else if ( null != currSection && currSection.ReplaceCharAt( currDisplayChar.Index, c ) )
						{
							this.CaretPosition += 1;
							this.SetPivot( );
							this.DirtyMaskElement( );
						}
						else
						{
							// If the replace char failed at the caret position, check to see if the literal
							// contains the character in which case simply pass over the literal.
							//
							bool success = false;
							SectionBase section = currDisplayChar.Section;
							if ( null != section.NextLiteralSection 
								&& section.NextLiteralSection.FirstDisplayChar.MatchChar( c ) )
							{
								this.CaretPosition = 1 + section.NextLiteralSection.FirstDisplayChar.OverallIndexInEdit;
								this.SetPivot( );
								success = true;
							}

							if ( ! success )
								this.IllegalCharPressed( currDisplayChar, c );
						}
					}
				}
				else if ( currDisplayChar.MatchChar( c ) ) 
				{
					// Move the caret to the next position.
					//
					DisplayCharBase newDispChar = this.GetDisplayCharAtPosition( 1 + this.CaretPosition );
					if ( null != newDispChar && newDispChar.Section != currDisplayChar.Section )
					{
						this.GotoSection( newDispChar.Section );
					}
					else
					{
						this.CaretPosition++;
						this.SetPivot( );
					}
				} 
				else
				{
					// The caret is on a literal the character does not match. If that literal
					// directly follows a right-aligned section, the character is appended to that
					// section. Otherwise it is tried in the next edit section.
					DisplayCharBase prevDisplayChar = this.GetDisplayCharAtPosition( currDisplayChar.OverallIndexInEdit - 1 );
					
					//  Here we basically go back to the previous section and
					//  try to insert the character
					//
					if ( null != prevDisplayChar && prevDisplayChar.Section != currDisplayChar.Section )
					{
						EditSectionBase prevDisplayCharEditSection = prevDisplayChar.Section as EditSectionBase;
						if ( this.IsRightToLeft( prevDisplayCharEditSection ) )
						{
							DisplayCharBase lastDisplayChar = 
								prevDisplayCharEditSection.LastDisplayChar;

							if ( this.CanInsertAt( c, lastDisplayChar.OverallIndexInEdit ) )
							{
								if ( prevDisplayCharEditSection.InsertCharAt( lastDisplayChar.Index, c ) )
								{
									this.DirtyMaskElement( );
								}
								else if ( lastDisplayChar == prevDisplayCharEditSection.LastDisplayChar )
								{
									EditSectionBase nextEditSection = 
										prevDisplayCharEditSection.NextEditSection;


									if ( null != nextEditSection )
									{
										if ( this.IsRightToLeft( nextEditSection ) )
										{
											int insertPos = -1;
											if ( null != nextEditSection.FirstFilledChar )
												insertPos = nextEditSection.FirstFilledChar.OverallIndexInEdit - 1;
											else
												insertPos = nextEditSection.LastDisplayChar.OverallIndexInEdit;

											if ( this.CanInsertAt( c, insertPos ) )
											{
												this.GotoSection( nextEditSection );
												this.SetPivot();

												this.InternalProcessChar( c );
											}
											else
											{
												this.IllegalCharPressed( currDisplayChar, c );
											}
										}
										else
										{
											int insertPos = nextEditSection.FirstDisplayChar.OverallIndexInEdit;

											if ( this.CanInsertAt( c, insertPos ) )
											{
												this.GotoSection( nextEditSection );
												this.SetPivot();

												this.InternalProcessChar( c );
											}
											else
											{
												this.IllegalCharPressed( currDisplayChar, c );
											}
										}
									}
									else
									{
										this.IllegalCharPressed( currDisplayChar, c );
									}
								}
								else
								{
									this.IllegalCharPressed( currDisplayChar, c );
								}
							}
								// Insert character was unsuccessful
								// 
							else
							{
								EditSectionBase nextEditSection = currDisplayChar.Section.NextEditSection;

								if ( null != nextEditSection )
								{
									if ( this.IsRightToLeft( nextEditSection ) )
									{
										int insertPos = -1;
										if ( null != nextEditSection.FirstFilledChar )
											insertPos = nextEditSection.FirstFilledChar.OverallIndexInEdit - 1;
										else
											insertPos = nextEditSection.LastDisplayChar.OverallIndexInEdit;

										if ( this.CanInsertAt( c, insertPos ) )
										{
											this.GotoSection( nextEditSection );
											this.SetPivot();

											this.InternalProcessChar( c );
										}
										else
										{
											this.IllegalCharPressed( currDisplayChar, c );
										}
									}
									else
									{
										int insertPos = nextEditSection.FirstDisplayChar.OverallIndexInEdit;

										if ( this.CanInsertAt( c, insertPos ) )
										{
											this.GotoSection( nextEditSection );
											this.SetPivot();

											this.InternalProcessChar( c );
										}
										else
										{
											this.IllegalCharPressed( currDisplayChar, c );
										}
									}
								}
								else
								{
									this.IllegalCharPressed( currDisplayChar, c );
								}
							}
							
						} 
						else
						{
							// Left Alignment
							//
							// Go to the next field and call this function again.
							//
							EditSectionBase nextEditSection = currDisplayChar.Section.NextEditSection;

							if ( null != nextEditSection )
							{
								if ( this.IsRightToLeft( nextEditSection ) )
								{
									int insertPos = -1;
									if ( null != nextEditSection.FirstFilledChar )
										insertPos = nextEditSection.FirstFilledChar.OverallIndexInEdit - 1;
									else
										insertPos = nextEditSection.LastDisplayChar.OverallIndexInEdit;

									if ( this.CanInsertAt( c, insertPos ) )
									{
										this.GotoSection( nextEditSection );
										this.SetPivot();

										this.InternalProcessChar( c );
									}
									else
									{
										this.IllegalCharPressed( currDisplayChar, c );
									}
								}
								else
								{
									int position = nextEditSection.FirstDisplayChar.OverallIndexInEdit;
									DisplayCharBase dispChar = this.GetDisplayCharAtPosition( position );

									if ( this.CanInsertAt( c, position ) )
									{
										this.GotoSection( nextEditSection );
										this.SetPivot();

										this.InternalProcessChar( c );
									}
									else if ( ! this.InsertMode && dispChar.MatchChar( c ) )
									{
										this.CaretPosition = position;
										this.SetPivot( );

										this.InternalProcessChar( c );
									}
									else
										this.IllegalCharPressed( currDisplayChar, c );
								}
							}
							else
							{
								this.IllegalCharPressed( currDisplayChar, c );
							}
						}
					}
					else
					{
						// Go to the next field and call this function again. If the character can't
						// go there, try to insert it by shifting the characters forward.
						//
						EditSectionBase nextEditSection = currDisplayChar.Section.NextEditSection;

						if ( null != nextEditSection )
						{
							if ( this.IsRightToLeft( nextEditSection ) )
							{
								int insertPos = -1;
								if ( null != nextEditSection.FirstFilledChar )
									insertPos = nextEditSection.FirstFilledChar.OverallIndexInEdit - 1;
								else
									insertPos = nextEditSection.LastDisplayChar.OverallIndexInEdit;

								if ( this.CanInsertAt( c, insertPos ) )
								{
									this.GotoSection( nextEditSection );
									this.SetPivot();

									this.InternalProcessChar( c );
								}
								else
								{
									this.IllegalCharPressed( currDisplayChar, c );
								}
							}
							else
							{
								int position = nextEditSection.FirstDisplayChar.OverallIndexInEdit;
								DisplayCharBase dispChar = this.GetDisplayCharAtPosition( position );

								if ( this.CanInsertAt( c, position ) )
								{
									this.GotoSection( nextEditSection );
									this.SetPivot();

									this.InternalProcessChar( c );
								}
								else if ( ! this.InsertMode && dispChar.MatchChar( c ) )
								{
									this.CaretPosition = position;
									this.SetPivot( );

									this.InternalProcessChar( c );
								}
								else if ( this.InsertCharAtShiftGlobal( c, position ) )
								{
									this.CaretPosition = 1 + position;
									this.SetPivot( );

									this.DirtyMaskElement( );
								}
								else
									this.IllegalCharPressed( currDisplayChar, c );
							}
						}
						else
						{
							this.IllegalCharPressed( currDisplayChar, c );
						}
					}
				}
			}
				// if current display char null
				//
			else
			{
				// Caret past the end: a sign key still applies to a trailing number, and any other
				// character is appended to a trailing right-aligned section. Anything else is
				// rejected with a null display char.
				DisplayCharBase prevDisplayChar = this.GetDisplayCharAtPosition( this.CaretPosition - 1 );
				EditSectionBase prevDisplaySection = null != prevDisplayChar
					? prevDisplayChar.Section as EditSectionBase : null;

				// Check to see if the new character is a plus/minus sign for the
				// number section that precedes the caret.
				//
				bool resolved = false;
				if ( prevDisplaySection is FractionPart 
					|| prevDisplaySection is NumberSection )
				{
					NumberSection ns = null;

					if ( prevDisplaySection is NumberSection )
						ns = (NumberSection)prevDisplaySection;
					else
						ns = prevDisplaySection.PrevEditSection as NumberSection;

					if ( null != ns && ns.MinValue < (decimal)0 )
					{
						if ( ns.PlusSignChar == c )
						{
							if ( !ns.SetNumberSign( false ) )
								this.IllegalCharPressed( currDisplayChar, c );

							this.DirtyMaskElement( );
							resolved = true;
						}
						else if ( ns.MinusSignChar == c )
						{
							if ( !ns.SetNumberSign( true ) )
								this.IllegalCharPressed( currDisplayChar, c );

							this.DirtyMaskElement( );

							resolved = true;
						}
					}
				}

				if ( !resolved )
				{
					if ( null != prevDisplaySection 
						&& this.IsRightToLeft( prevDisplaySection ) )
					{
						DisplayCharBase rightDispChar = prevDisplaySection.LastDisplayChar;
						
						if ( this.CanInsertAt( c, rightDispChar.OverallIndexInEdit ) )
						{
							if ( prevDisplaySection.InsertCharAt( rightDispChar.Index, c ) )
							{
								this.DirtyMaskElement( );
							}
							else
							{
								this.IllegalCharPressed( rightDispChar, c );
							}
						}
						else
						{
							this.IllegalCharPressed( null, c );
						}
					}
					else
					{
						this.IllegalCharPressed( null, c );
					}
				}
			}

			this.SetPivot( );
		}

		internal bool ProcessKeyPress( KeyPressEventArgs e )
		{
			// If this is a readonly field then don't process the keypress. The user should
			// still be able to select a portion of the text and copy it onto the clipboard.
			//
			if ( this.ReadOnly )
				return false;

			char keyChar = e.KeyChar;
			Keys modifierKeys = Control.ModifierKeys;
			// Backspace, Enter, Tab and any Ctrl or Alt combination are left to key-down handling,
			// which performs their actions.
			if ( 8 == keyChar || '\n' == keyChar || '\r' == keyChar || '\t' == keyChar 
				|| ( modifierKeys & Keys.Control ) != 0 || ( modifierKeys & Keys.ControlKey ) != 0 
				|| ( modifierKeys & Keys.Alt ) != 0 )
			{
				// Return false so that these keys are handled elsewhere.
				//
				return false;
			}

			// Cleared first, so that a character rejected by InternalProcessChar, which sets this
			// field, suppresses the change notification. An accepted key fires it even if the text
			// did not actually change.
			lastIllegalChar = '\0';
			this.InternalProcessChar( e.KeyChar );
			if ( lastIllegalChar == '\0' )
				this.OnTextChanged( );

			return true;
		}


		internal DisplayCharUIElement GetLastVisibleDiplayCharUIElement( )
		{
			if ( !this.IsInitialized )
				return null;

			for ( int i = this.GetTotalNumberOfDisplayChars( ) - 1; i >= 0; i-- )
			{
				DisplayCharBase dc = this.GetDisplayCharAtPosition( i );
				DisplayCharUIElement dcelem = this.MaskEditEmbeddableElement.GetDescendant( typeof( DisplayCharUIElement ), dc ) as DisplayCharUIElement;
				if ( null != dcelem )
				{
					if ( ! dcelem.Rect.IsEmpty )
						return dcelem;
				}
			}
				

			return null;
		}

		
		internal DisplayCharUIElement GetFirstVisibleDiplayCharUIElement( )
		{
			if ( !this.IsInitialized )
				return null;

            
			if ( !this.IsInitialized )
				return null;

			for ( int i = 0, count = this.GetTotalNumberOfDisplayChars( ); i < count; i++ )
			{
				DisplayCharBase dc = this.GetDisplayCharAtPosition( i );
				DisplayCharUIElement dcelem = this.MaskEditEmbeddableElement.GetDescendant( typeof( DisplayCharUIElement ), dc ) as DisplayCharUIElement;
				if ( null != dcelem )
				{
					if ( ! dcelem.Rect.IsEmpty )
						return dcelem;
				}
			}
            
			return null;
		}
		
		private Rectangle GetDisplayCharLocation( DisplayCharBase dc )
		{
			if ( null == dc )
				return Rectangle.Empty;

			DisplayCharUIElement elem = (DisplayCharUIElement)this.MaskEditEmbeddableElement.GetDescendant( typeof( DisplayCharUIElement ), dc );
			
			if ( null == elem )
				return Rectangle.Empty;

			return elem.Rect;
		}

		/// <summary>
		/// Gets the index of the character nearest to the specified point.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		internal int GetNearestDisplayChar( Point point )
		{
			// Returns the first visible character whose horizontal midpoint is at or right of the
			// point. For example, a box at X 10 with width 8 catches any x up to 14. If none
			// qualifies, it returns the past-the-end position.
			int xLoc = point.X;

			if ( !this.IsInitialized )
				return 0;

			int numDispChars = this.GetTotalNumberOfDisplayChars( );
			DisplayCharBase dispChar = null;

			for ( int n = 0; n < numDispChars; n++ )
			{
				if ( numDispChars > 0  )
				{
					dispChar = this.GetDisplayCharAtPosition( n );
					if ( null != dispChar )
					{
						Rectangle rc = this.GetDisplayCharLocation( dispChar );

						if ( ! rc.IsEmpty && xLoc <= rc.X + rc.Width / 2 )
						{
							return n;
						}
					}
				}
			}

			return this.GetTotalNumberOfDisplayChars( );
		}

		/// <summary>
		/// Dragging moves only the caret. The pivot set at mouse-down stays fixed, so the selection
		/// runs between the two.
		/// </summary>
		internal void MouseDragged( Point currentLocation )
		{
			if ( !this.IsInitialized || DesignMode )
				return;

			int nearestDisplayChar = this.GetNearestDisplayChar( currentLocation );

			// Update the end position.
			DisplayCharBase dispChar = this.GetDisplayCharAtPosition( nearestDisplayChar );
			if ( null != dispChar )
			{
				nearestDisplayChar = dispChar.OverallIndexInEdit;
				this.CaretPosition = nearestDisplayChar;
			}
			else
			{
				this.CaretPosition = this.GetTotalNumberOfDisplayChars( );
			}

			if ( null != this.MaskEditEmbeddableElement )
				this.MaskEditEmbeddableElement.Invalidate( );
		}

		/// <summary>
		/// To be called from the OnMouseUp of the MaskedEditUIElement.
		/// </summary>
		/// <param name="point"></param>
		internal void MaskedEditUIElementMouseUp( Point point )
		{
			if ( !this.IsAnyTextSelected )
				this.EnsureNumberSectionState( );
		}

		/// <summary>
		/// To be called by the UIElement when it gets clicked on.
		/// </summary>
		/// <param name="point"></param>
		internal void MaskedEditUIElementClicked( Point point )
		{
			int dcindex = this.GetNearestDisplayChar( point );
			DisplayCharBase dispChar = this.GetDisplayCharAtPosition( dcindex );

			SectionBase originalDispCharSection = this.GetCurrentSection( );
			if ( null == originalDispCharSection )
				originalDispCharSection = this.LastSection;

			if ( null != dispChar )
			{
				// A click in a right-aligned section is not moved to the section's text start
				// here. Mouse-up calls EnsureNumberSectionState, which adjusts it when nothing is
				// selected.
				if ( this.IsRightToLeft( dispChar.Section ) )
				{
					dcindex = dispChar.OverallIndexInEdit;
				}

				this.CaretPosition = dcindex;
				this.SetPivot( );
			}
			else
			{	
				this.CaretPosition = this.GetTotalNumberOfDisplayChars( );
				this.SetPivot( );
			}

			this.ScrollDisplayCharIntoView( this.CaretPosition );

			SectionBase newDispCharSection = this.GetCurrentSection( );
			if ( null != originalDispCharSection && originalDispCharSection != newDispCharSection )
			{
				EditSectionBase section = originalDispCharSection as EditSectionBase;
				if ( null != section )
					section.ValidateSection( );
			}
		}
		
		/// <summary>
		/// Ensures that at least the beginning portion of the masked edit area really gets filled and
		/// not scrolled to the right to an extent that the user can't edit.
		/// </summary>
		internal void EnsureMaskEditAreaFilled( )
		{
			if ( ! this.IsInitialized || null == this.MaskEditEmbeddableElement )
				return;

			// Child elements are rebuilt first, so that the rectangles read below reflect the
			// current text.
			this.MaskEditEmbeddableElement.DirtyChildElements( false );
			this.MaskEditEmbeddableElement.VerifyChildElements( );

			EditAreaUIElement editAreaElem = 
				(EditAreaUIElement)this.MaskEditEmbeddableElement.GetDescendant( typeof( EditAreaUIElement ) );

			// Ensure text get scrolled back as much as possible. 
			//
			if ( null != editAreaElem )
			{
				MaskedEditUIElement maskedEditElem = this.MaskEditElement;
				if ( null == maskedEditElem )
					return;

				Rectangle clipRect	= maskedEditElem.InternalClipRectChildren;
				int initialOffset	= this.editAreaElementOffset;

				AppearanceData appData = new AppearanceData( );

				AppearancePropFlags aflags = AppearancePropFlags.TextHAlign;

				this.MaskInfo.ResolveAppearance( ref appData, ref aflags );

				Rectangle rc = editAreaElem.Rect;

				// If the total text width is less than the max width then always
				// align to the left.
				//
				if ( rc.Width < clipRect.Width )
				{
					this.editAreaElementOffset = 0;
				}
				else
				{
					// If the left edge is greather than or equal to the edge of the visible portion of edit
					// then set the offset to 0 so the beginning of the edit area gets displayed.
					//
					if ( rc.Left >= clipRect.Left )
					{
						this.editAreaElementOffset = 0;
					}
					else
					{
						// Only when the rect is shifted to left and the right edge is to the left
						// of the edge of the visible area, shift to the right, otherwise leave it as is.
						//
						if ( rc.Right < clipRect.Right )
						{
							this.editAreaElementOffset = -( rc.Width - clipRect.Width );
						}
					}
				}
				
				// only dirty the parent if changed.
				//
				if ( initialOffset != this.editAreaElementOffset )
				{
					maskedEditElem.DirtyChildElements( );
				}
			}
		}

		/// <summary>
		/// Called internally. Ensures that the display char at the index specified is in view
		/// in the masked edit control.
		/// </summary>
		/// <param name="index"></param>
		internal void ScrollDisplayCharIntoView( int index )
		{
			// No masked edit input according to the mask. Bail.
			if ( !this.IsInitialized )
				return;

			int numDispChars = this.GetTotalNumberOfDisplayChars( );

			if ( index < 0 )
				index = 0;

			if ( index >= numDispChars )
				index = numDispChars - 1;

			DisplayCharBase dispChar = this.GetDisplayCharAtPosition( index );
			if ( null == dispChar )
				return;
			
			this.MaskEditEmbeddableElement.DirtyChildElements( false );
			this.MaskEditEmbeddableElement.VerifyChildElements( );

			// If the width is zero then there is nothing we can do but wait
			// for the initial verifyelement and then try again.
			//
			if ( this.MaskEditEmbeddableElement.Rect.Width <= 0 )
				return;

			DisplayCharUIElement dcUIElement = 
				(DisplayCharUIElement)this.MaskEditEmbeddableElement.GetDescendant( typeof( DisplayCharUIElement ), dispChar );

			EditAreaUIElement editAreaElem = 
				(EditAreaUIElement)this.MaskEditEmbeddableElement.GetDescendant( typeof( EditAreaUIElement ) );

			MaskedEditUIElement maskedEditElem = this.MaskEditElement;

			if ( null != dcUIElement && null != editAreaElem && null != maskedEditElem )
			{
				Rectangle clipRect	= maskedEditElem.InternalClipRectChildren;
				int initialOffset	= this.editAreaElementOffset;

				// If the left edge is not visible then scroll it into view.
				//
				if ( dcUIElement.Rect.Left <= clipRect.Left )
				{
					this.editAreaElementOffset = editAreaElem.Rect.X - dcUIElement.Rect.Left;

					// If we are close to the beginning of the edit area, set the offset to zero
					// to show as much text as possible.
					//
					if ( Math.Abs( this.editAreaElementOffset ) < 20 )
						this.editAreaElementOffset = 0;
				}
				else if ( dcUIElement.Rect.Right > clipRect.Right - 5 )
				{
					this.editAreaElementOffset = editAreaElem.Rect.X - clipRect.Left 
						+ ( clipRect.Right - 5 - dcUIElement.Rect.Right );
				}

				// only dirty the parent if changed.
				//
				if ( initialOffset != this.editAreaElementOffset && null != this.MaskEditEmbeddableElement )
				{
					this.DirtyMaskElement( );
				}
			}
		}



		/// <summary>
		/// Returns the section that contains the specified global position.
		/// </summary>
		/// <param name="position"></param>
		/// <returns></returns>
		internal SectionBase GetSectionContainingPosition( int position )
		{
			if ( null ==  this.Sections || this.Sections.Count <= 0 )
				return null;

			int pos = 0;
			for ( int i = 0; i < this.Sections.Count; i++ )
			{
				SectionBase section = this.Sections[i];
				if ( position < pos + section.DisplayChars.Count )
					return section;

				pos += section.DisplayChars.Count;
			}

			return null;
		}

		/// <summary>
		/// Gets the display char at the specified position.
		/// </summary>
		/// <param name="position"></param>
		/// <returns></returns>
		internal DisplayCharBase GetDisplayCharAtPosition( int position )
		{
			return EditorWithMask.GetDisplayCharAtPosition( this.Sections, position );
		}

		/// <summary>
		/// Gets total number of display chars in the edit mask.
		/// </summary>
		/// <returns></returns>
		internal int GetTotalNumberOfDisplayChars( )
		{			
			return EditorWithMask.GetTotalNumberOfDisplayChars( this.Sections );
		}

		/// <summary>
		/// Is initialized
		/// </summary>
		internal bool IsInitialized
		{
			// True only when the mask has at least one character. Most actions and the caret and
			// selection setters do nothing until then.
			get
			{
				return null != this.MaskEditEmbeddableElement
					&& null != this.Sections && this.Sections.Count > 0 
					&& this.GetTotalNumberOfDisplayChars() > 0;
			}
		}

		/// <summary>
		/// Sets the caret position and the pivot position to the specified location. It is used by the UIElement.
		/// </summary>
		/// <param name="pos"></param>
		internal void SetCaretPivot( int pos )
		{
			// Sets both ends to the same place, so no text is selected.
			this.CaretPosition = pos;
			this.PivotPosition = pos;
		}

		/// <summary>
		/// Get/set the position of current Caret.
		/// </summary>
		internal int CaretPosition
		{
			get
			{
				return this.caretPosition;
			}
			// Clamps to 0..total, where total means past the last character. For example, with 10
			// characters, 15 becomes 10. Setting it does not move the pivot, so it extends the
			// selection. Assignments made before the mask has characters are ignored.
			set
			{				
				if ( this.IsInitialized && value != this.caretPosition )
				{
					int useValue = value;
					
					// Do a boundary check. 
					//
					if ( useValue < 0 )
						useValue = 0;

					int numDispChars = this.GetTotalNumberOfDisplayChars( ) - 1;
					EditSectionBase lastEditSection = this.LastSection as EditSectionBase;

					if ( useValue > numDispChars )
					{
						useValue = numDispChars + 1;
					}
					
					
					this.caretPosition = useValue;

					// Make sure the display char at the caret position is scrolled into view.
					//
					this.ScrollDisplayCharIntoView  ( this.caretPosition );
								
					// Setting this flag makes the caret show immediately after a move, instead of
					// waiting for the next blink.
					this.MaskInfo.MaskEditor.InternalSetShowHideCaretFlag( true );
					this.MaskEditEmbeddableElement.Invalidate();
				}				
			}
		}

		
		/// <summary>
		/// Get/set the position of end of the selection.
		/// </summary>
		internal int PivotPosition
		{
			get
			{
				return this.pivotPosition;
			}
			set
			{
				if ( this.IsInitialized && value != this.pivotPosition && this.IsInitialized )
				{
					int useValue = value;

					// Do a boundary check. 
					//
					if ( useValue < 0 )
						useValue = 0;

					int numDispChars = this.GetTotalNumberOfDisplayChars( ) - 1;
					if ( useValue > numDispChars )
					{
						useValue = numDispChars + 1;
					}

					this.pivotPosition = useValue;

					this.MaskEditEmbeddableElement.Invalidate( );
				}
				
			}
		}

		/// <summary>
		/// Selects the entire text.
		/// </summary>
		internal void SelectAll( )
		{
			if ( !this.IsInitialized || DesignMode )
				return;

			this.SelectionStart = 0;
			this.SelectionLength = this.GetTotalNumberOfDisplayChars( );
		}

		internal void Select( int start, int length )
		{
			this.SelectionStart = start;
			this.SelectionLength = length;
		}

		/// <summary>
		/// Gets/sets the start of selection
		/// </summary>
		internal int SelectionStart
		{
			get
			{
				DisplayCharBase caretDispChar = this.GetDisplayCharAtPosition( this.CaretPosition );
				DisplayCharBase pivotDispChar = this.GetDisplayCharAtPosition( this.PivotPosition );

				if ( null != caretDispChar && null != pivotDispChar )
					return Math.Min( this.CaretPosition, this.PivotPosition );

				return Math.Min( this.PivotPosition, this.CaretPosition );
			}
			// Keeps the current length: the pivot becomes the new start and the caret its end. A
			// start past the end is clamped to the past-the-end position, and the caret setter
			// clamps the end the same way.
			set
			{
				if ( this.IsInitialized && value != this.SelectionStart )
				{
					int tempSelectionStart = value;

					int totalNum = this.GetTotalNumberOfDisplayChars( );

					if ( tempSelectionStart < 0 )
						tempSelectionStart = 0;
					if ( tempSelectionStart > totalNum )
						tempSelectionStart = totalNum;

					int len = this.SelectionLength;

					this.PivotPosition = tempSelectionStart;
					this.CaretPosition = this.PivotPosition + len;
					this.NotifyPropChange( PropertyIds.SelectionStart );
				}
			}
		}

		/// <summary>
		/// Gets/sets selection length
		/// </summary>
		internal int SelectionLength
		{
			get
			{
				DisplayCharBase caretDispChar = this.GetDisplayCharAtPosition( this.CaretPosition );
				DisplayCharBase pivotDispChar = this.GetDisplayCharAtPosition( this.PivotPosition );

				if ( null != caretDispChar && null != pivotDispChar )
					return Math.Abs( this.PivotPosition - this.CaretPosition );

				return Math.Abs( this.PivotPosition - this.CaretPosition );
			}
			set
			{
				if ( this.IsInitialized && value != this.SelectionLength )
				{
					int tempSelectionLength = value;

					if ( tempSelectionLength < 0 )
						tempSelectionLength = 0;

					int totalNum = this.GetTotalNumberOfDisplayChars( );

					// The length is trimmed so the selection does not run past the end. For
					// example, with 10 characters and a start of 7, a length of 5 becomes 3.
					if ( this.SelectionStart + tempSelectionLength > totalNum )
						tempSelectionLength = totalNum - this.SelectionStart;
						
					int oldPivotPos = Math.Min( this.CaretPosition, this.PivotPosition );

					this.PivotPosition = oldPivotPos;
					this.CaretPosition = oldPivotPos + tempSelectionLength;

					if ( null != this.MaskEditEmbeddableElement )
						this.DirtyMaskElement( );

					this.NotifyPropChange( PropertyIds.SelectionLength );
				}
			}
		}


		/// <summary>
		/// Removes the highlighted text and puts it onto the clipboard.
		/// </summary>
		internal void Cut()
		{
			if ( this.ReadOnly )
				return;

			// The text is read before Delete so it still holds the selection.
			// Clipboard.SetDataObject with true, 3 and 300 keeps the data after exit and retries 3
			// times, 300 ms apart, if the clipboard is busy.
			string selText = this.SelectedText;
			if ( null == selText || selText.Length == 0 )
				return;

			this.Delete();		
			this.SetPivot();

			Clipboard.SetDataObject( selText, true, 3, 300 );
            
			this.OnTextChanged( );

			if ( null != this.MaskEditEmbeddableElement )
            	this.DirtyMaskElement();
		}
		
		/// <summary>
		/// Pastes from clipboard into the edit mask.
		/// </summary>
		internal void Paste()
		{
			// skip if we are read-only
			//
			if ( null != this.MaskEditEmbeddableElement	
				&& null != this.MaskEditEmbeddableElement.Owner
				&& this.MaskEditEmbeddableElement.Owner.IsReadOnly( this.MaskEditEmbeddableElement.OwnerContext ) )
				return;

			IDataObject data = Clipboard.GetDataObject( );
			if ( null == data )
				return;
			
			object textData = data.GetData( typeof( System.String ) );
			if ( null == textData )
				return;

			// Paste types the clipboard text one character at a time through the normal input
			// rules, so the mask filters it. A string that is not text leaves the field unchanged.
			this.SelectedText = textData.ToString( );

			if ( null != this.MaskEditEmbeddableElement )
				this.DirtyMaskElement( );

			this.OnTextChanged( );
        }

		/// <summary>
		/// Copies the highlighted text and puts it onto the clipboard.
		/// </summary>
		internal void Copy()
		{
			string text = this.SelectedText;

			// In the default clip mode drop a trailing decimal separator.
			//
			if ( null != text && text.Length > 1 && null != this.MaskInfo 
				&& null != this.MaskEditElement && null != this.MaskEditElement.MaskedEditEmbeddableElement
				&& this.MaskInfo.ClipMode == EditorWithMask.DEFAULT_CLIP_MODE )
			{
				string decStrChar = this.MaskInfo.DecimalSeperatorChar.ToString( ) ?? "";
				if ( text.EndsWith( decStrChar ) )
					text = text.Substring( 0, text.Length - 1 );
			}
			
			Clipboard.SetDataObject( text, true, 3, 300 );
		}

		/// <summary>
		/// Gets highlighted text (empty if no text is highlighted)
		/// </summary>
		internal string SelectedText 
		{
			get
			{
				#region Code

				if ( !this.IsInitialized )
					return string.Empty;

				int begin = this.SelectionStart;
				int end = begin + this.SelectionLength;

				if ( begin == end )
					return string.Empty;

				// Each position contributes what the clip mode says it should; '\0' means "omit".
				// Digits may also add a thousands separator after them, so the result can be
				// longer than the selection.
				System.Text.StringBuilder retVal = new System.Text.StringBuilder(1 + this.SelectionLength );
				
				for ( int i = begin; i < end; i++ )
				{					
					DisplayCharBase dispChar = this.GetDisplayCharAtPosition( i );
					char c = '\0';
					if ( null != dispChar )
						c = dispChar.GetChar( this.MaskInfo.ClipMode );

					if ( '\0' != c )
					{
						retVal.Append( c );

						if ( dispChar is DigitChar && 
							((DigitChar)dispChar).ShouldIncludeComma( MaskInfo.ClipMode ) )
							retVal.Append( dispChar.Section.CommaChar );
					}
				}

				return retVal.ToString();

				#endregion // Code
			}

			set
			{
				string text = value;

				if ( null == text )
					text = string.Empty;

				// If something is already highlighted, just delete it.
				//
				if ( this.IsAnyTextSelected )
				{
					this.Delete( );
				}

				// Process every character in the text string.
				//
				for (int i = 0; i < text.Length; ++i)
				{
					// Reset for each character, so that the first character the mask rejects stops
					// the paste. The characters before it stay entered.
					this.lastIllegalDisplayChar = null;

					char c = text[ i ];
					this.InternalProcessChar(c);	// Does not raise a notification
                
					// Stop at the first character that couldn't be entered.
					//
					if ( null != this.lastIllegalDisplayChar )
                    {
						break;
					}
				}

                // After typing, every section is validated so that partly filled parts are
                // completed or corrected. A fraction is padded with zeros only when its number or
                // the fraction itself holds digits.
                this.ValidateAllSections();

				// For a right aligned section, call GotoSection to set the caret
				// position at the right place.
				//
				if ( this.IsRightToLeft( this.CurrentSection ) )
				{
					EditSectionBase currSection = this.CurrentSection as EditSectionBase;
					if ( null != currSection )
						this.GotoSection( currSection );
				}

				this.NotifyPropChange( PropertyIds.SelectedText );
			}
		}

		/// <exclude />
		/// <summary>
		/// Gets the location where the carat should be rendered.
		/// </summary>
		/// <value></value>
		internal Rectangle CaretRect
		{
			// Where the caret is drawn. On a character it covers that character's box: the full
			// width in overwrite mode, or a thin bar in insert mode or while text is selected.
			// After the last character, it is a thin bar at the right edge of the mask's last
			// character. The result is clipped to the visible children area, so a scrolled-off
			// caret becomes empty.
			get
			{
				MaskedEditUIElement editElem = this.MaskEditElement;
				if ( null == editElem )
					return Rectangle.Empty;


				// With no mask characters, the caret is a 1-pixel-wide bar one pixel inside the
				// element's border.
				if ( !this.IsInitialized )
				{
					Rectangle rect = this.MaskEditElement.RectInsideBorders;
					rect.Inflate( -1, -1 );
					rect.Width = 1;
					return rect;
				}

				Rectangle retValue = Rectangle.Empty;

				DisplayCharBase curDisplayChar = this.GetCurrentDisplayChar( );
				if ( null != curDisplayChar )
				{
					Rectangle rc = this.GetDisplayCharLocation( curDisplayChar );

					retValue = rc;
					if ( InsertMode || this.IsAnyTextSelected )
					{
						retValue.Width = EditorWithMask.DEFAULT_CARET_WIDTH_IN_INSERT_MODE;
					}
				}
					// At the end.
					//
				else
				{
					if ( null != this.LastSection )
						curDisplayChar = this.LastSection.LastDisplayChar;

					if ( null != curDisplayChar 
						&& null != this.MaskEditEmbeddableElement )
					{
						DisplayCharUIElement dcUIElement = (DisplayCharUIElement)
							this.MaskEditEmbeddableElement.GetDescendant( typeof( DisplayCharUIElement ), curDisplayChar );

						if ( null != dcUIElement )
						{
							retValue.X = dcUIElement.Rect.Right;
							retValue.Y = dcUIElement.Rect.Top;
							retValue.Height = dcUIElement.Rect.Height;

							retValue.Width = EditorWithMask.DEFAULT_CARET_WIDTH_IN_INSERT_MODE;
						}
					}
				}

				MaskedEditUIElement maskedEditElem = this.MaskEditElement;
				if ( null != maskedEditElem )
					retValue = Rectangle.Intersect( retValue, maskedEditElem.InternalClipRectChildren );

				return retValue;
			}
		}

		/// <summary>
		/// Returns the caret bitmap.
		/// </summary>
		/// <returns></returns>
		internal Bitmap GetCaretBitmap( Graphics gr )
		{
            // Returns a solid black bitmap of the caret's size, or null when the caret rectangle
            // is empty or clipped to nothing. The previous bitmap is disposed first, so a caller
            // must not keep a returned bitmap after the next call.
            Rectangle caretRect = this.CaretRect;

			if ( Rectangle.Empty == caretRect || caretRect.Width <= 0 || caretRect.Height <= 0 )
                return null;

            if (this.lastCreatedCaretBitmap != null)
                this.lastCreatedCaretBitmap.Dispose();

			this.lastCreatedCaretBitmap = null;
			// When a Graphics is given, the bitmap takes its resolution from it, so its pixels
			// line up with those captured in OnAfterDraw.
			if (gr != null)
				this.lastCreatedCaretBitmap = new Bitmap(caretRect.Width, caretRect.Height, gr);
			else
				this.lastCreatedCaretBitmap = new Bitmap(caretRect.Width, caretRect.Height);

			Graphics gr2 = Graphics.FromImage( this.lastCreatedCaretBitmap );
			if ( null != gr2 )
			{
				gr2.FillRectangle( System.Drawing.Brushes.Black, 
					new Rectangle( new Point(0, 0), this.lastCreatedCaretBitmap.Size ) );

				gr2.Dispose( );
				gr2 = null;
			}
			return this.lastCreatedCaretBitmap;
		}

		/// <summary>
		/// Builds the image that ShowCaret paints over the caret area by combining, channel by
		/// channel, the pixels under the caret with the caret bitmap. The caret bitmap is solid
		/// black, so each result is the inverse of the background. For example, a background red of
		/// 200 gives 255 ^ 200 ^ 0 = 55. All three bitmaps are read at the size of dest, so src1
		/// and src2 must be at least that large. GetPixel and SetPixel work per pixel, which is
		/// affordable only because the caret area is a narrow strip.
		/// </summary>
		private static void BitmapCombineXor( Bitmap dest, Bitmap src1, Bitmap src2 )
		{
			for ( int row = 0; row < dest.Height; row++ )
			{
				for ( int col = 0; col < dest.Width; col++ )
				{
					Color clr1 = src1.GetPixel(col, row);
					Color clr2 = src2.GetPixel(col, row);

					// Color.FromArgb with three arguments sets alpha to 255, so the inverted caret
					// image is always fully opaque.
					int r = 255 ^ clr1.R ^ clr2.R;
					int g = 255 ^ clr1.G ^ clr2.G;
					int b = 255 ^ clr1.B ^ clr2.B;

					dest.SetPixel( col, row, Color.FromArgb( r, g, b ) );
				}
			}
		}

		/// <summary>
		/// To be called after the UIElement is drawn.
		/// </summary>
		/// <param name="drawParams"></param>
		internal void OnAfterDraw( ref UIElementDrawParams drawParams )
		{	
			// This rebuilds the two cached caret bitmaps that ShowCaret later uses to draw and
			// erase the caret without a full repaint. It must run after the element has painted,
			// so the pixels captured under the caret are the current ones.
			if ( DesignMode )
				return;

			if ( !this.MaskInfo.IsBeingEditedAndFocused )
				return;			
			
			// Protect against the OnAfterDraw getting called in the middle
			// of drawing the caret, resulting in the DrawImage to draw the
			// caret image again on the screen causing the duplicates to
			// be left out on the screen.
			//
			if ( this.inOnAfterDraw )
				return;

			this.inOnAfterDraw = true;

			// try block for sure to reset the flag.
			//
			try
			{
				Rectangle caretRect = CaretRect;
				Control control = this.MaskInfo.Owner.GetControl( this.MaskInfo.OwnerContext );

				// Use the graphics of the drawParams. It must not be disposed here since
				// it was created by someone else.
				// 
				Graphics gr = drawParams.Graphics;

				// Any failure while building the caret images is swallowed so that painting the
				// control goes on. In that case the caches may be null, and ShowCaret checks for
				// null before drawing them.
				try
				{
					// Get a bitmap representing the caret.
					//
					Bitmap caretBitmap = this.GetCaretBitmap( gr );
					if ( null == caretBitmap )
						return;
				
					// To make cachedCaretBitmapXXX's be of same size of
					// the caretBitmp, these always need to be disposed.
					//
					if ( null != this.cachedCaretBitmapOrig )
						this.cachedCaretBitmapOrig.Dispose( );
					this.cachedCaretBitmapOrig = null;
				
					if ( null != this.cachedCaretBitmapInverted )
						this.cachedCaretBitmapInverted.Dispose( );
					this.cachedCaretBitmapInverted = null;

					this.cachedCaretBitmapOrig		= new Bitmap( caretBitmap.Width, caretBitmap.Height, gr );
					this.cachedCaretBitmapInverted	= new Bitmap( caretBitmap.Width, caretBitmap.Height, gr );

					Graphics grTemp = Graphics.FromImage( cachedCaretBitmapOrig );
					// This transform moves caretRect's top-left to (0,0), so drawing the element
					// with caretRect as the clip puts exactly the pixels under the caret into the
					// bitmap.
					System.Drawing.Drawing2D.Matrix matrix	= new System.Drawing.Drawing2D.Matrix( 1, 0, 0, 1, -caretRect.X, -caretRect.Y );
					grTemp.Transform = matrix;
					
					// Draw the area under the caret into the bitmap.
					//
					UIElement rootEmbeddableElem = this.MaskEditEmbeddableElement.HighestLevelEmbeddableElement;
					if ( null == rootEmbeddableElem )
						rootEmbeddableElem = this.MaskEditEmbeddableElement;
					rootEmbeddableElem.Draw( grTemp, caretRect, false, AlphaBlendMode.Disabled );

					grTemp.Dispose( );
					matrix.Dispose( );

					grTemp = null;
					matrix = null;

					// Combine the original bitmap and the caret bitmap.
					//
					BitmapCombineXor( cachedCaretBitmapInverted, cachedCaretBitmapOrig, caretBitmap );

					// Reset the variable used for flicker free painting of the caret.
					//
					this.oldCaretRect = Rectangle.Empty;

					// Draw and save.
					//
					if ( this.MaskInfo.MaskEditor.ShowHideCaretFlag )
						gr.DrawImageUnscaled( cachedCaretBitmapInverted, caretRect );
				}
				catch ( System.Exception )
				{
				}				
			}
			finally
			{
				// Reset the flag.
				//
				this.inOnAfterDraw = false;
			}
		}

		/// <summary>
		/// Any change to a sub-object, such as the insert mode, changes how characters render, so
		/// the element is rebuilt.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo info )
		{
			if ( null != this.MaskEditEmbeddableElement )
			{
				// When inserting/overwriting, sections have to be rendered again.
				//
				this.DirtyMaskElement( );
			}
		}
    }
}
