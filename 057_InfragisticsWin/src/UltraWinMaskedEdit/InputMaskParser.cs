/*
 * Turns an input-mask string into the SectionsCollection that the masked editor edits against.
 * Parse builds a fresh parser for each call and runs Analyze, a single left-to-right scan whose
 * state field switches between plain, escaped-literal, date, time, number and fraction modes.
 * Date, time and numeric tokens each become one typed section, while runs of literals and runs of
 * character placeholders are grouped into LiteralSection and DisplayCharsEditSection objects. A
 * final pass over the result adjusts decimal-point display and hour limits. Culture separators and
 * AM/PM designators come from the format provider passed to Parse.
 */
using System;
using System.Collections;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	internal class InputMaskParser
	{
		#region State

		/// <summary>
		/// Scan mode of Analyze. Several branches set it without consuming input, so the next
		/// iteration re-reads the same position under the new mode.
		/// </summary>
		private State state;

		/// <summary>
		/// Created lazily by the Sections property and read directly by Parse.
		/// </summary>
		private SectionsCollection sections;

		#endregion State

		#region Constructors

		/// <summary>
		/// Private, so instances only come from Parse, each starting with no sections.
		/// </summary>
		private InputMaskParser( IFormatProvider formatProvider )
		{
			this.formatProvider = formatProvider;
		}

		#endregion Constructors

		#region FormatProvider

		private IFormatProvider formatProvider;

		private IFormatProvider FormatProvider
		{
			get
			{
				return this.formatProvider;
			}
		}

		#endregion // FormatProvider

		#region DateSeperators

		/// <summary>
		/// Characters accepted between date parts: the culture's replacement for '/' when
		/// GetCultureChar returns a nonzero char, followed by '-' and '/'. If it returns '.', the
		/// array is ['.', '-', '/']; if it returns 0, the array is just ['-', '/'].
		/// </summary>
		private char[] DateSeperators
		{
			get
			{
				char cultureSlashChar = EditorWithMask.GetCultureChar( '/', this.FormatProvider );
				string str = @"-/";

				if ( cultureSlashChar != (char)0 )
					str = cultureSlashChar.ToString( ) + str;

				return str.ToCharArray();
			}
		}

		#endregion DateSeperators

		#region CultureTimeSeperator

		/// <summary>
		/// Same scheme for time: the culture's replacement for ':' when it is nonzero, then ':'
		/// itself.
		/// </summary>
		private char[] TimeSeperators
		{
			get
			{
				char cultureColonChar = EditorWithMask.GetCultureChar( ':', this.FormatProvider );
				string str = @":";

				if ( cultureColonChar != (char)0 )
					str = cultureColonChar.ToString( ) + str;

				return str.ToCharArray( );
			}
		}

		#endregion CultureTimeSeperator

		#region DecimalSeperator

		private char CultureDecimalSeperator
		{
			get
			{
				return EditorWithMask.GetCultureChar( '.', this.FormatProvider );
			}
		}

		#endregion DecimalSeperator

		#region Sections

		/// <summary>
		/// Created on first access, so callers never see null here.
		/// </summary>
		private SectionsCollection Sections
		{
			get
			{
				if( this.sections == null )
				{
					this.sections = new SectionsCollection( null );
				}
              
				return this.sections;
			}
		}
            
		#endregion Sections

		#region SafeSubstring
		/// <summary>
		/// Substring that clamps instead of throwing. A negative start becomes 0, a start past the
		/// end or a non-positive length gives an empty string, and an overlong length is cut to the
		/// end: "abc" with start 2 and length 5 gives "c". Analyze compares these results with
		/// token literals, so lookahead past the end simply fails to match.
		/// </summary>
		private string SafeSubstring( string str, int startIndex, int length )
		{
			if( startIndex < 0 )
				startIndex = 0;

			if( startIndex >= str.Length )
				return String.Empty;

			if( length <= 0 )
				return String.Empty;

			if( startIndex + length - 1 >= str.Length )
				length = str.Length - startIndex;

			if( length <= 0 )
				return String.Empty;
            
			return str.Substring( startIndex, length );
		}
		#endregion SafeSubstring

		#region SafeIndexOfAny
		/// <summary>
		/// IndexOfAny with the window clamped to the string. It returns -1 when the start is past
		/// the end or nothing is left to search. Analyze calls it with a count of 1 to test whether
		/// a given position holds a separator.
		/// </summary>
		private int SafeIndexOfAny( string str, char[] array, int startIndex, int count )
		{
			if( startIndex < 0 )
				startIndex = 0;

			if( startIndex >= str.Length )
				return -1;

			if( 1 + startIndex + count >= str.Length )
				count = str.Length - startIndex;

			if( count <= 0 )
				return -1;
            
			return str.IndexOfAny( array, startIndex, count );
		}
		#endregion SafeIndexOfAny

		#region Analyze

		/// <summary>
		/// Each iteration either consumes input and yields a typed section or a display char, or
		/// only changes state and loops again at the same index. The variable section also serves
		/// as the open LiteralSection or DisplayCharsEditSection that consecutive chars of the same
		/// kind are appended to.
		/// </summary>
		private void Analyze( string inputMask )
		{
			int index = 0;

			SectionBase section = null;

			FilterType filterType = FilterType.Unchanged;

			State stateAtPreviousLoop = state;

			char [] timeSeperators = TimeSeperators;

			char [] dateSeperators = DateSeperators;

			// Set when the mask starts with the localized escape sequence. Then '/', ':' and the
			// symbols handled in the final else are replaced with the format provider's characters
			// instead of being kept as typed.
			bool cultureParsing = false;

			// First check if the mask starts with the localized escape sequence.
			//
			if ( inputMask.StartsWith( EditorWithMask.LOCALIZED_ESCAPE_SEQUENCE ) )
			{
				cultureParsing = true;

				index = EditorWithMask.LOCALIZED_ESCAPE_SEQUENCE.Length;
			}

			while( index < inputMask.Length )
			{
				// NOTE: Handle the new line character by ignoring it.
				if ( '\n' == inputMask[index] || '\r' == inputMask[index] )
				{
					// CR and LF are skipped wherever they appear, so a mask may span lines.
					index ++;

					continue;
				}

				DisplayCharBase displayChar = null;

				// If this is the escape character then set the state to 
				// literal escape
				if( state != State.LiteralEscape && @"\".Equals(SafeSubstring( inputMask, index, 1 )) && inputMask.Length > 1 + index )
				{
					// A backslash escapes only when another character follows it. A trailing
					// backslash falls through to the final else and becomes a literal backslash. A
					// doubled backslash yields one literal backslash, because the second is read
					// in LiteralEscape state, which skips this check.
					state = State.LiteralEscape;
					index++;
					continue;
				}

				// NOTE: The display char for the literal is actually created when the
				// next character is analyzed.
				if( state == State.LiteralEscape )
				{
					displayChar = new LiteralChar( inputMask[index] );						    
					displayChar.Required = false;
					index++;
					state = State.Initial;
				}
				else
				{
					// Date mode needs two date parts joined by a separator. "mm/dd/yyyy" matches
					// here because "mm" is followed by '/' at index 2 and "dd" at index 3. The
					// continue re-reads the same "mm" in Date state, where it becomes a
					// MonthSection.
					if ( state == State.Initial && @"mm".Equals(SafeSubstring( inputMask, index, 2 )) && this.SafeIndexOfAny( inputMask, dateSeperators, index + 2, 1 ) >= 0 )
					{
						if( @"dd".Equals(SafeSubstring( inputMask, index + 3, 2 )) || @"yy".Equals(SafeSubstring( inputMask, index + 3, 2 )) )
						{
							state = State.Date;
							continue;
						}
					}

					if ( state == State.Initial && @"dd".Equals(SafeSubstring( inputMask, index, 2 )) && this.SafeIndexOfAny( inputMask, dateSeperators, index + 2, 1 ) >= 0 )
					{
						if( @"mm".Equals(SafeSubstring( inputMask, index + 3, 2 )) || @"yy".Equals(SafeSubstring( inputMask, index + 3, 2 )) )
						{
							state = State.Date;
							continue;
						}
					}

					if ( state == State.Initial && @"yy".Equals(SafeSubstring( inputMask, index, 2 )) && this.SafeIndexOfAny( inputMask, dateSeperators, index + 2, 1 ) >= 0 )
					{
						if( @"mm".Equals(SafeSubstring( inputMask, index + 3, 2 )) || @"dd".Equals(SafeSubstring( inputMask, index + 3, 2 )) )
						{
							state = State.Date;
							continue;
						}
					}

					// A leading four-digit year is tested separately because its separator sits at
					// index+4 and the next part at index+5, as in "yyyy-mm-dd".
					if ( state == State.Initial && @"yyyy".Equals(SafeSubstring( inputMask, index, 4 )) && this.SafeIndexOfAny( inputMask, dateSeperators, index + 4, 1 ) >= 0 )
					{
						if( @"mm".Equals(SafeSubstring( inputMask, index + 5, 2 )) || @"dd".Equals(SafeSubstring( inputMask, index + 5, 2 )) )
						{
							state = State.Date;
							continue;
						}
					}


					// In Date state "mm" always means month. "yyyy" is tested before "yy", so a
					// four-digit year is not read as a two-digit one.
					if ( State.Date == state && @"mm".Equals(SafeSubstring( inputMask, index, 2 )) )
					{
						section = new MonthSection();
						index += 2;
					}
					else if( State.Date == state && @"yyyy".Equals(SafeSubstring( inputMask, index, 4 )) )
					{
						section = new YearSection( true );
						index += 4;
					}
					else if( State.Date == state && @"yy".Equals(SafeSubstring( inputMask, index, 2 )) )
					{
						section = new YearSection( false );
						index += 2;
					}
					else if( State.Date == state && @"dd".Equals(SafeSubstring( inputMask, index, 2 )) )
					{
						section = new DaySection();
						index += 2;
					}
					else if ( state == State.Initial && @"hh".Equals(SafeSubstring( inputMask, index, 2 )) && this.SafeIndexOfAny( inputMask, timeSeperators, index + 2, 1 ) >= 0 && @"mm".Equals(SafeSubstring( inputMask, index + 3, 2 )) )
					{
						// Time mode starts from "hh:mm", "h:mm" or "mm:ss". As with dates nothing
						// is consumed, so the same characters are re-read as hour or minute
						// sections. In "mm/dd/yyyy hh:mm" the space leaves Date state through the
						// final literal branch, which lets "hh:mm" be detected here.
						state = State.Time;
					}
					else if ( state == State.Initial && @"h".Equals(SafeSubstring( inputMask, index, 1 )) && this.SafeIndexOfAny( inputMask, timeSeperators, index + 1, 1 ) >= 0 && @"mm".Equals(SafeSubstring( inputMask, index + 2, 2 )) )
					{
						state = State.Time;
					}
					else if ( state == State.Initial && @"mm".Equals(SafeSubstring( inputMask, index, 2 )) && this.SafeIndexOfAny( inputMask, timeSeperators, index + 2, 1 ) >= 0 && @"ss".Equals(SafeSubstring( inputMask, index + 3, 2 )) )
					{
						state = State.Time;
					}
					else if( State.Time == state && @"mm".Equals(SafeSubstring( inputMask, index, 2 )) ) 
					{
						// In Time state "mm" always means minutes.
						section = new MinuteSection();
						index += 2;
					}
					else if( State.Time == state && @"hh".Equals(SafeSubstring( inputMask, index, 2 )) ) 
					{
						section = new HourSection();
						index += 2;
					}
					else if( State.Time == state && @"h".Equals(SafeSubstring( inputMask, index, 1 )) ) 
					{
						section = new HourSection();
						index ++;
					}
					else if( State.Time == state && @"ss".Equals(SafeSubstring( inputMask, index, 2 )) )
					{
						section = new SecondSection();
						index += 2;
					}
					else if( State.Time == state && @" ".Equals(SafeSubstring( inputMask, index, 1 )) ) 
					{
						// A space keeps Time state, so "hh:mm tt" still reaches the "tt" branch.
						displayChar = new LiteralChar(' ');
						index++;
					}
					else if( State.Time == state && @"tt".Equals(SafeSubstring( inputMask, index, 2 )) )
					{
						// Get the culture specific AMPM designators
						string amDesignator = EditorWithMask.GetCultureAMPMDesignator( true, this.FormatProvider );
						string pmDesignator = EditorWithMask.GetCultureAMPMDesignator( false, this.FormatProvider );

						section = new AMPMSection( amDesignator, pmDesignator );
						index += 2;
					}
					else if ( State.Time == state && SafeIndexOfAny( inputMask, timeSeperators, index, 1 ) >= 0 )
					{
						// Only ':' is translated, and only under culture parsing. Any other
						// matched separator, such as the culture's own character, is kept as
						// typed.
						char sepVal = ( !cultureParsing ) 
							? inputMask[index] 
							: ( ( ':' == inputMask[ index ] ) 
							? EditorWithMask.GetCultureChar( inputMask[index], this.FormatProvider ) 
								: inputMask[index] );

						displayChar = new LiteralChar( sepVal );
						index ++;
					}
					else if ( State.Date == state && SafeIndexOfAny( inputMask, dateSeperators, index, 1 ) >= 0 )
					{
						// Same rule for dates: only '/' is translated under culture parsing.
						char sepVal = ( !cultureParsing ) 
							? inputMask[index] 
							: ( ( '/' == inputMask[ index ] ) 
							? EditorWithMask.GetCultureChar( inputMask[index], this.FormatProvider ) 
							: inputMask[index] );

						displayChar = new LiteralChar( sepVal );
						index ++;
					}

					else if (@"#".Equals(SafeSubstring( inputMask, index, 1 )))
					{
						// '#' is a required digit and '9' an optional one. Both, like the other
						// single-character placeholders, put the scan back into Initial state.
						displayChar = new DigitChar();
						displayChar.FilterType = filterType;
						displayChar.Required = true;
						index++;
						state = State.Initial;
					}
					else if (@"9".Equals(SafeSubstring( inputMask, index, 1 )))
					{
						displayChar = new DigitChar();
						displayChar.FilterType = filterType;
						displayChar.Required = false;
						index++;
						state = State.Initial;
					}
					else if( State.Number == state && @".".Equals(SafeSubstring( inputMask, index, 1 )) && @"n".Equals(SafeSubstring( inputMask, 1 + index, 1 )) )
					{
						// Get culture specific decimal seperator
						displayChar = new DecimalSeperatorChar(this.CultureDecimalSeperator);
						// Reached only after a NumberSection or the ".n" branch below set Number
						// state. The '.' becomes a decimal-separator char holding the culture's
						// separator, and the following run of 'n's is read as the fraction.
						index++;
						state = State.FractionPart;
					}
					else if( State.FractionPart == state && @"n".Equals(SafeSubstring( inputMask, index, 1 )) )
					{
						// Counts the run of 'n's. In "nnn.nn" the integer run gives a
						// NumberSection of 3 digits, the '.' gives the separator, and here
						// endIndex - index = 2 gives FractionPart(2).
						int endIndex = index;
						for ( ; endIndex < inputMask.Length && 'n' == inputMask[endIndex]; endIndex++ );

						FractionPart sec = new FractionPart( endIndex - index );
						section = sec;
						index = endIndex;

						state = State.Initial;
					}
					else if ( state == State.Initial && @".n".Equals(SafeSubstring( inputMask, index, 2 )) )
					{
						// A number that begins with ".n" has no integer run, so this only enters
						// Number state. The next iteration then reads the '.' as the decimal
						// separator.
						state = State.Number;
					}
					else if( @"n".Equals(SafeSubstring( inputMask, index, 1 )) || @"-n".Equals(SafeSubstring( inputMask, index, 2 )) || @"+n".Equals(SafeSubstring( inputMask, index, 2 )) )
					{
						NumberSection sec;

						SignDisplayType signDisplayType = SignDisplayType.None;

						// A leading '-' shows the sign only for negative values, and '+' shows it
						// always. The sign is consumed before the digits are counted.
						if ( '-' == inputMask[index] )
						{
							signDisplayType = SignDisplayType.ShowWhenNegative;
							index ++;
						}
						else if ( '+' == inputMask[index] )
						{
							signDisplayType = SignDisplayType.ShowAlways;
							index ++;
						}

						int i;
					
						ArrayList groupSizes = new ArrayList( 5 );
						// Digits are the 'n's and commas in the run. Each comma records the index
						// of the digit it follows, e.g. "nn,nnn" gives 5 digits with comma
						// positions [1]. A comma not followed by 'n' ends the run and stays for
						// the next pass.
						for( i = index; i < inputMask.Length && ( 'n' == inputMask[i] || ',' == inputMask[i] ); i++ )
						{
							if ( ',' == inputMask[i] && 1 + i < inputMask.Length )
							{
								if( 1 + i >= inputMask.Length || 'n' != inputMask[1+i] )
									break;
                        
								groupSizes.Add( i - index - groupSizes.Count - 1 );
							}
						}

						// The digit count is the run length minus its commas, hence the
						// subtraction of groupSizes.Count. Number state lets a following ".n"
						// become the fraction part.
						sec = new NumberSection( i - index - groupSizes.Count, (int [])groupSizes.ToArray( typeof(int) ), signDisplayType );

						section = sec;
						index = i;
						state = State.Number;
					}
						// Handle culture specific symbols when the input mask
						// starts with the localized escape sequence.
					else
					{
						// These symbols reach here only when no earlier branch took them; for
						// example, '-' followed by 'n' is taken by the number branch.
						if ( cultureParsing &&
							( '$' == inputMask[index] || // currency symbol
							'/' == inputMask[index] ||	// date seperator
							':' == inputMask[index] ||  // time seperator
							',' == inputMask[index] ||  // group seperator
							'.' == inputMask[index]	||	// decimal symbol
							'+' == inputMask[index] || 
							'-' == inputMask[index] ) )
						{
							char sepVal = EditorWithMask.GetCultureChar( inputMask[index],
								this.FormatProvider );
							displayChar = new LiteralChar( sepVal ); 
							displayChar.FilterType = filterType;	
							index ++;
							state = State.Initial;
						}
						else if( @"A".Equals(SafeSubstring( inputMask, index, 1 )) )
						{
							displayChar = new AlphaNumericChar();
							displayChar.FilterType = filterType;
							displayChar.Required = true;
							index++;
							state = State.Initial;
						}
						else if( @"a".Equals(SafeSubstring( inputMask, index, 1 )) )
						{
							displayChar = new AlphaNumericChar();
							displayChar.FilterType = filterType;
							displayChar.Required = false;
							index++;
							state = State.Initial;
						}
						else if( @"?".Equals(SafeSubstring( inputMask, index, 1 )) )
						{
							displayChar = new AlphaChar();
							displayChar.FilterType = filterType;
							displayChar.Required = false;
							index++;
							state = State.Initial;
						}
						else if( @"&".Equals(SafeSubstring( inputMask, index, 1 )) || @"C".Equals(SafeSubstring( inputMask, index, 1 )) )
						{
							displayChar = new KeyboardAndForeignChar();
							displayChar.FilterType = filterType;
							displayChar.Required = false;
							index++;
							state = State.Initial;
						}
						else if( @"<".Equals(SafeSubstring( inputMask, index, 1 )) )
						{
							// Case filters carry forward: every later placeholder and typed
							// section gets this FilterType until the other sign changes it. No
							// char is produced for '<' or '>' themselves.
							filterType = FilterType.LowerCase;
							index++;
						}
						else if( @">".Equals(SafeSubstring( inputMask, index, 1 )) )
						{
							filterType = FilterType.UpperCase;
							index++;
						}
						else
						{
							// Any character not matched above, letters included, is a literal.
							displayChar = new LiteralChar( inputMask[index] );
							displayChar.Required = false;
							state = State.Initial;
							index++;
						}
					}
				}

				if ( null != section )
				{
					// For date, time, number and currency input masks we
					// only want to add one section since the placing of 
					// the individual displayChars within the mask doesn't
					// matter.
					if ( !( section is DisplayCharsEditSection ) && !( section is LiteralSection ) || section is AMPMSection ) 
					{
						// Sections other than LiteralSection and DisplayCharsEditSection, and
						// every AMPMSection, are added whole and given the current case filter on
						// all their chars. Clearing section makes the next literal or placeholder
						// start a new grouped section instead of joining this one.
						this.Sections.Add( section );
						section.SetFilterToAllChars( filterType );
						section = null;
						continue;
					}
				}

				stateAtPreviousLoop = state;
				
				if ( null != displayChar )
				{
					// Consecutive literals share one LiteralSection and consecutive placeholders
					// share one DisplayCharsEditSection, so "##-##" yields edit, literal and edit
					// sections of 2, 1 and 2 chars.
					if ( displayChar is LiteralChar )
					{
						// If the current section is not LiteralSection then create a new literal
						// section.
						//
						if( null == section || !( section is LiteralSection ) )
						{
							section = new LiteralSection( );
							this.Sections.Add( section );
						}
					}
					else
					{
						// If the current section is not DisplayCharsEditSection then create a 
						// new edit section.
						//
						if( null == section || !( section is DisplayCharsEditSection ) )
						{
							section = new DisplayCharsEditSection( );
							this.Sections.Add( section );
						}
					}

					if ( null != section )
					{
						section.DisplayChars.Add( displayChar );
						displayChar.Initialize( section );
					}
				}
			}

			bool ampmPresent = false;

			HourSection hourSec = null;

			// Post pass over the built sections. It records whether an AMPMSection exists and
			// keeps the last HourSection seen, while the decimal handling below visits every char
			// of every section.
			for ( int i = 0; i < Sections.Count; i++ )
			{
				SectionBase sec = Sections[i];

				if ( typeof(AMPMSection) == sec.GetType( ) )
					ampmPresent = true;

				if ( typeof(HourSection) == sec.GetType( ) )
					hourSec = sec as HourSection;

				for ( int j = 0; j < sec.DisplayChars.Count; j++ )
				{
					DisplayCharBase dc = sec.DisplayChars[j];

					// If this is a literal display char and the display char is a
					// decimal seperator then scan the neighboring display chars
					// and determine if we should show this decimal when it's empty.
					//
					if ( dc is LiteralChar )
					{
						// A literal '.' or culture decimal separator between two DigitChars, or
						// between chars of two NumberSections, is always included, so "##.##"
						// shows its point. The state test uses where the whole scan ended, so a
						// mask that ends in Date state skips this for every such char.
						if ( dc.Char == this.CultureDecimalSeperator 
							|| '.' == dc.Char )
						{
							DisplayCharBase prevDC = dc.PrevDisplayChar;
							DisplayCharBase nextDC = dc.NextDisplayChar;
							
							if ( null != nextDC && null != prevDC )
							{
								if ( ( nextDC is DigitChar && prevDC is DigitChar )
									|| ( nextDC.Section is NumberSection && prevDC.Section is NumberSection ) )
								{
									if ( state != State.Date )
										dc.IncludeMethod = DisplayCharIncludeMethod.Always;
								}
							}
						}
					}
				}
			}

			// If ampm character is present, then the hour spin limits need to be from 1 - 12
			// instead of 0 - 23.
			// 
			if ( ampmPresent && null != hourSec )
			{
				// Only the last HourSection found receives this range.
				hourSec.MinValue = 1;
				hourSec.MaxValue = 12;
			}

		}

		#endregion Analyze

		#region Parse

		internal static void Parse( 
			string inputMask,
			out SectionsCollection sections,
			IFormatProvider formatProvider )
		{
			// A new parser per call, so state and sections never carry over between masks.
			InputMaskParser parser = new InputMaskParser( formatProvider );

			parser.Analyze( inputMask );

			// Not null after Analyze, because its final pass reads Sections.Count; an empty mask
			// yields an empty collection.
			sections = parser.sections;
		}

		#endregion Parse
	}
}
