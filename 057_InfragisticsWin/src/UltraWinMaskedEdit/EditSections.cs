/*
 * Implements the editable pieces of a masked edit field: a general number section, month, day,
 * year, hour, minute and second sections, and an AM/PM section. Each piece holds a row of display
 * characters. NumberSection keeps digits right-aligned. SetText fills from the last character
 * backwards, InsertCharAt pushes existing digits one place left before writing the new one, and
 * DeleteCharsAndShift slides the left-hand digits rightwards over the removed ones. MinValue and
 * MaxValue limit insertion and spinning, and the date and time subclasses narrow those limits,
 * zero-pad their text and add per-position digit rules. Clones are built by constructing a section
 * with the same layout, copying state through InternalCopy, then attaching it to the target
 * sections collection.
 */
using System;
using System.Text;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// Right-aligned numeric section with one digit character per digit, plus one leading slot when
	/// a sign is displayed. Values and limits are handled as decimal.
	/// </summary>
	public class NumberSection : EditSectionBase
	{
		private int				digits;
		/// <summary>
		/// Zero-based digit indexes, not counting the sign slot, whose character is followed by a
		/// comma; null means no commas.
		/// </summary>
		private int[]			commaPositions;
		/// <summary>
		/// Initial value only; InternalInitialize replaces it with the largest value the digit
		/// count can hold.
		/// </summary>
		private decimal			maxValue = Int32.MaxValue;
		private decimal			minValue;
		private SignDisplayType signType;
		/// <summary>
		/// True only while DeleteCharsAndShift is moving characters, and exposed through
		/// IgnoreStrictSignChecking.
		/// </summary>
		private bool			ignoreStrictSignChecking;

		internal NumberSection( int digits )
		{
			InternalInitialize( digits, null, SignDisplayType.None );
		}

		internal NumberSection( int digits, int[] commaPositions, SignDisplayType signType)
		{
			InternalInitialize( digits, commaPositions, signType );
		}

		private void InternalInitialize( int digits, int[] commaPositions, SignDisplayType signType )
		{
			if ( digits <= 0 )
				throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_70"), SR.GetString("LE_ArgumentOutOfRangeException_71") );

			this.digits						 = digits;
			this.commaPositions				 = commaPositions;
			this.signType			 = signType;

			if ( SignDisplayType.None != signType )
			{
				// With a sign slot, the lower limit is the most negative number the digits can
				// show: 3 digits gives 1 - 1000 = -999. Math.Pow works in double, so the check
				// below rounds any fractional result up to the next whole number.
				minValue					 = decimal.One - (decimal)Math.Pow( 10, digits );
				if ( minValue != Decimal.Floor( minValue ) )
					minValue				 = Decimal.Floor( minValue ) + decimal.One;
			}
			else
				minValue					 = 0;
			// Largest unsigned value for the width: 3 digits gives floor(1000 - 1) = 999.
			maxValue						 = Decimal.Floor( (decimal)Math.Pow( 10, digits ) - decimal.One );
			// Must come last, because it reads digits, signType and commaPositions, which are set
			// above.
			CreateDisplayChars();
		}

		internal SignDisplayType SignType
		{
			get
			{
				return this.signType;
			}
			set
			{
				if(!Enum.IsDefined(typeof(SignDisplayType), value))
					throw new System.ComponentModel.InvalidEnumArgumentException(Infragistics.Shared.SR.GetString("LE_ArgumentException_145"), (int)value, typeof(SignDisplayType));
				this.signType = value;
			}
		}

		/// <summary>
		/// Scans left to right, skipping null entries. A minus sign before any other filled
		/// character means negative. The first filled non-minus character, or no filled character
		/// at all, means not negative.
		/// </summary>
		internal bool IsNegative
		{
			get
			{
				DisplayCharsCollection displayChars = this.DisplayChars;
				int count = displayChars.Count;

				for ( int i = 0; i < count; ++i )
				{
					DisplayCharBase dcb = displayChars[i];
					if ( null != dcb )
					{
						if ( this.MinusSignChar == dcb.Char )
							return true;
						else if ( false == dcb.IsEmpty )
							return false;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Places or removes a leading minus sign and reports whether the section can show the
		/// requested sign. It returns true at once when the sign already matches.
		/// </summary>
		internal bool SetNumberSign( bool negative )
		{
			if ( this.IsNegative == negative )
				return true;
			else
			{
				DisplayCharsCollection displayChars = this.DisplayChars;
				int count = displayChars.Count;

				DisplayCharBase sign = this.FirstFilledChar;
				// Nothing is filled, so a minus goes into the rightmost character, where digits
				// start. A positive request needs no change.
				if ( null == sign )
				{
					if ( negative )
					{
						DisplayCharBase lastDigit = this.LastDisplayChar;
						if ( null != lastDigit )
							lastDigit.Char = this.MinusSignChar;
					}

					return true;
				}
				else if ( this.MinusSignChar == sign.Char || this.PlusSignChar == sign.Char )
				{
					// The leading filled character is already a sign, so it becomes a minus or is
					// cleared; a plus is therefore dropped when positive is requested.
					if ( negative )
						sign.Char = this.MinusSignChar;
					else
						sign.Char = '\0';

					return true;
				}
				else
				{
					// First digit may be left space filled. Check the one before.
					// 
					DisplayCharBase prevChar = sign.PrevDisplayChar;

					// The leading filled character is a digit, so the minus can only go in the
					// character just before it, and only if that character belongs to this
					// section. Otherwise there is no room and false is returned.
					if ( null != prevChar && this == prevChar.Section )
					{
						if ( negative )
							prevChar.Char = this.MinusSignChar;

						return true;
					}

					return false;
				}
			}
		}

		/// <summary> MinValue property. </summary> 
		public decimal MinValue
		{
			get
			{
				return this.minValue;	
			}
			set
			{
				// Negative minimums are accepted only on a plain NumberSection; every subclass
				// rejects them.
				if ( value < 0m && typeof( NumberSection ) != this.GetType( ) )
					throw new ArgumentOutOfRangeException(Infragistics.Shared.SR.GetString("LER_ArgumentException_141"),Infragistics.Shared.SR.GetString("LER_ArgumentException_142")); 

				this.minValue = value;
			}
		}

		/// <summary> MaxValue property. </summary> 
		public decimal MaxValue
		{
			get
			{
				return this.maxValue;	
			}
			set
			{
				// Negative maximums are rejected for every section type.
				if (value < 0) 
					throw new ArgumentOutOfRangeException(Infragistics.Shared.SR.GetString("LER_ArgumentException_143"),Infragistics.Shared.SR.GetString("LER_ArgumentException_144")); 

				this.maxValue = value;
			}
		}

		internal int NumberOfDigits
		{
			get
			{
				return this.digits;
			}
		}

		internal override bool SupportsSpinning
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// An empty section can always spin, because Spin then starts from a limit. Otherwise the
		/// value must parse and one step must stay in range: with MaxValue 999, 998 can spin up but
		/// 999 cannot.
		/// </summary>
		internal override bool CanSpin( bool up )
		{
			string str = this.GetText( MaskMode.Raw );

			if ( null == str || str.Length <= 0 )
				return true;

			decimal num;
            try
            {
                num = this.ToDecimal();
            }
            catch ( Exception )
            {
                return false;
            }
			
			if ( up )
				return ( decimal.One + num <= MaxValue );
			else
				return ( num - decimal.One >= MinValue );
		}

		/// <summary>
		/// Computes the next value and writes it only when it stays within the limits. Returns true
		/// even when the text is left unchanged.
		/// </summary>
		internal override bool Spin( bool up, bool setLimit )
		{
			decimal newVal;
			// With setLimit, up jumps straight to MaxValue and down to MinValue.
			if ( setLimit )
				newVal = up ? this.MaxValue : this.MinValue;
			else
			{
				string str	   = this.GetText( MaskMode.Raw );
				// Empty or non-integer text starts from the opposite end: up begins at MinValue,
				// down at MaxValue.
				if ( null != str  && str.Length > 0 && IsInt( str ) )
				{
					newVal 					= this.ToDecimal( );
					newVal					= up ? ( newVal + decimal.One ) : ( newVal - decimal.One );
				}
				else
					newVal					= up ? this.MinValue : this.MaxValue;
			}

			// Example with limits 0..999: 999 spun up gives 1000, which fails this check, so the
			// text stays 999.
			if ( up )
			{
				if ( newVal <= this.MaxValue )
					this.SetText( DecimalToString( newVal ) );
			} 
			else
			{
				if ( newVal >= this.MinValue )
					this.SetText( DecimalToString( newVal ) );
			}

			return true;
		}

		/// <summary>
		/// Left-pads with zeros to the given width: n=7 with width 4 gives 0007. The width must be
		/// at least the length of n's text, minus sign included, because a negative count makes the
		/// String constructor throw.
		/// </summary>
		internal static string PadNumber( int n, int totalWidthOfResultingString )
		{
			string nString = n.ToString( );
            return new String( '0', totalWidthOfResultingString - nString.Length ) + nString;
		}

		/// <summary>
		/// The section counts as full once its leftmost digit position holds a non-zero digit, so
		/// no further digit can be pushed in from the right. With a sign slot, position 1 is that
		/// leftmost digit, and a sign there does not count. Any non-empty, non-zero character at
		/// position 0 also counts, including a minus.
		/// </summary>
		internal override bool IsInputFull( )
		{
			// This is required to prevent the minus sign from getting mashed with the sign display.
			if( this.SignType != SignDisplayType.None && this.DisplayChars.Count > 1)
			{
				DisplayCharBase d2 = this.FirstDisplayChar.NextDisplayChar;
				if ( null != d2 
					&& false == d2.IsEmpty 
					&& '0' != d2.Char 
				 && this.PlusSignChar != d2.Char 
				 && this.MinusSignChar != d2.Char)
				{
					return true;
				}
			}
			if ( false == this.FirstDisplayChar.IsEmpty && '0' != this.FirstDisplayChar.Char )
				return true;
			
			return false;
		}

		/// <summary>
		/// Writes text right-aligned. Characters are taken from the end of text and put into the
		/// editable characters from the last one backwards, comma characters in text are skipped,
		/// and positions left over become empty. With four characters, 1,23 becomes empty,1,2,3.
		/// Extra leading characters in text are dropped.
		/// </summary>
		internal override void SetText(string text )
		{
			int textLength								  = text.Length;
			int textIdx									  = textLength - 1;
			// Clears old content first so positions that text does not reach end up empty.
			EraseAllChars();
			DisplayCharsCollection chars				  = this.DisplayChars;
			char commaChar								  = this.CommaChar;

			for ( int i = chars.Count - 1; i >= 0; --i )
			{
				DisplayCharBase dcb						  = chars[i];

				if ( false == dcb.IsEditable )
					continue;

				while ( textIdx >= 0 && commaChar == text[textIdx] )
					textIdx--;

				char c = '\0';
				if ( textIdx >= 0 )
					c									  = text[textIdx--];

				dcb.Char								  = c;
			}
		}

		/// <summary>
		/// Throws when the raw text does not parse. The decimal-to-int cast throws
		/// OverflowException for values outside the int range.
		/// </summary>
		internal int ToInt( )
		{
			decimal num;
			if ( ! ParseToInt( out num ) )
				throw new Exception( Infragistics.Shared.SR.GetString("LE_Exception_72"), null );

			return (int)num;
		}

		internal decimal ToDecimal( )
		{
			decimal num;
			if ( ! ParseToInt( out num ) )
				throw new Exception( Infragistics.Shared.SR.GetString("LE_Exception_72"), null );

			return num;
		}

		/// <summary>
		/// Parses the raw text with Decimal.Parse in the current culture. On failure it returns
		/// false instead of throwing, and val stays 0.
		/// </summary>
		internal bool ParseToInt( out decimal val )
		{
			val				= 0;

			string s		= this.GetText( MaskMode.Raw );
			if ( null == s || ! this.IsInt( s ) )
				return false;
			
			try
			{
				val			= System.Decimal.Parse( s );
				return true;
			}
			catch ( Exception )
			{
				return false;
			}
		}

		/// <summary>
		/// Formats with the current culture; Spin passes the result back into SetText.
		/// </summary>
		internal static string DecimalToString( decimal val )
		{
			return val.ToString( );
		}

		/// <summary>
		/// Throws FormatException for text that is not a number, including an empty string.
		/// </summary>
		internal static decimal StringToDecimal ( string val )
		{			
			return System.Decimal.Parse( val );
		}

		/// <summary>
		/// Joins the filled digit characters from left to right, so empty positions add nothing and
		/// there is no padding. A comma follows each digit whose ShouldIncludeComma returns true
		/// for the mode. Returns null when there are no display characters.
		/// </summary>
		internal override string GetText( MaskMode maskMode )
		{
			if ( null == this.DisplayChars || this.DisplayChars.Count <= 0 )
				return null;

			int count = this.DisplayChars.Count;
			StringBuilder sb = new StringBuilder(string.Empty, 1 + this.digits );
			for ( int i = 0; i < count; ++i )
			{
				DigitChar digit = this.DisplayChars[i] as DigitChar;
				if ( null != digit && '\0' != digit.Char )
				{
					sb.Append( digit.Char );
					if ( digit.ShouldIncludeComma(maskMode) )
					{
						char comma = this.CommaChar;
						if ( '\0' != comma )
							sb.Append( comma );
					}
				}
			}

			return sb.ToString( );
		}

		/// <summary>
		/// The positional shift operations do not apply to this right-aligned section, so each of
		/// them throws. Editing goes through DeleteCharsAndShift and InsertCharAt instead.
		/// </summary>
		internal override bool CanShiftRight( int from, int positionsToShift )
		{
			throw new InvalidOperationException( Infragistics.Shared.SR.GetString("LE_InvalidOperationException_73"),null );	
		}

		internal override bool CanShiftLeft( int from, int positionsToShift )
		{
			throw new InvalidOperationException( Infragistics.Shared.SR.GetString("LE_InvalidOperationException_74"),null );	
		}

		internal override bool ShiftLeft( int from, int positionsToShift )
		{
			throw new InvalidOperationException( Infragistics.Shared.SR.GetString("LE_InvalidOperationException_75"),null );	
		}

		internal override bool ShiftRight( int from, int positionsToShift )
		{
			throw new InvalidOperationException( Infragistics.Shared.SR.GetString("LE_InvalidOperationException_76"),null );	
		}

		internal override bool DeleteCharWithNoShift( int pos )
		{
			throw new InvalidOperationException( Infragistics.Shared.SR.GetString("LE_InvalidOperationException_77"), null );
		}

		internal bool IgnoreStrictSignChecking
		{
			get
			{
				return this.ignoreStrictSignChecking;
			}
		}

		/// <summary>
		/// Removes count characters ending at pos and slides the characters to their left
		/// rightwards to fill the gap, keeping the number right-aligned. Example with 1234, pos 2,
		/// count 1: position 2 takes '2', position 1 takes '1', and position 0 has no source and is
		/// emptied, giving empty,1,2,4.
		/// </summary>
		internal override bool DeleteCharsAndShift( int pos, int count )
		{
			if ( pos < 0 || pos >= this.DisplayChars.Count )
				return false;			

			// Raised for the whole move and reset in finally, even if a character setter throws.
			this.ignoreStrictSignChecking = true;
			try
			{
				for ( int i = pos; i >= 0; --i )
				{
					DisplayCharBase toDisdc				= SafeDisplayCharAt( i );
					DisplayCharBase fromDisdc			= SafeDisplayCharAt( i - count );

					if ( null != toDisdc && !toDisdc.IsEditable )
						continue;

					// A non-editable source is skipped by reaching further left until an editable
					// character is found or none is left.
					if ( null != fromDisdc && ! fromDisdc.IsEditable )
					{
						int tmpCount					= count + 1;
						while ( null != fromDisdc && ! fromDisdc.IsEditable )
						{
							fromDisdc					= SafeDisplayCharAt( i - tmpCount );
							tmpCount++;
						}
					}

					if ( null != toDisdc )
						toDisdc.Char					= ( null != fromDisdc ) ? fromDisdc.Char : '\0';
				}
			}
			finally
			{
				this.ignoreStrictSignChecking = false;
			}

			return true;
		}	

		internal override bool DeleteCharAndShift( int pos )
		{
			return DeleteCharsAndShift( pos, 1 );
		}

		/// <summary>
		/// Builds the text that the leading run of digit characters would hold after InsertCharAt.
		/// InsertCharAt shifts earlier digits left and puts c at pos, so here c is appended right
		/// after the character at pos. Example with empty,1,2 and c='5' at pos 2: 1, then 2, then
		/// 5, giving 125.
		/// </summary>
		private decimal GetIntValueIfInserted( int pos, char c )
		{
			int count			= this.DisplayChars.Count;
			string val			= string.Empty;
			int i				= 0;
			for ( ; i < count; ++i )
			{
				DisplayCharBase d = this.DisplayChars[i];
				if ( ! ( d is DigitChar ) )
					break;

				if ( '\0' != d.Char )
					val += d.Char.ToString();

				if ( i == pos && '\0' != c )
					val += c.ToString();
			}

			// if we didn't insert the character if it's a digit char, then 
			// increment the index because the didn't happen in the loop 
			// above.
			//
			if ( i == pos && '\0' != c )
				val += c.ToString();
			
			decimal ret			= Infragistics.Win.UltraWinMaskedEdit.NumberSection.StringToDecimal( val );
			return ret;
		}

		/// <summary>
		/// Checks in order: pos in range, a character exists at pos, c is non-null and accepted by
		/// that character, the section is not full, and, for digits, the resulting value does not
		/// exceed MaxValue. MinValue is not checked here.
		/// </summary>
		internal override bool CanInsertCharAt( int pos, char c )
		{
			if ( pos < 0 || pos > this.DisplayChars.Count )
				return false;

			DisplayCharBase curr_disdc								  = SafeDisplayCharAt( pos );
			if ( null == curr_disdc )
				return false;
			if ( '\0' == c )
				return false;

			if ( ! curr_disdc.MatchChar( c ) )
				return false;

			if ( IsInputFull() )
				return false;

			if ( Char.IsDigit( c ) )
			{
				decimal num											  = GetIntValueIfInserted( pos, c );
				if ( num > this.MaxValue )
					return false;
			}

			// Return true if either the first char is unfilled or the one we are trying to insert
			// into is unfilled, or if the first char is 0 in a plain number section.
			//
			return( this.FirstDisplayChar.IsEmpty || curr_disdc.IsEmpty || 
				'0' == this.FirstDisplayChar.Char	&& this.GetType( ) == typeof( NumberSection ) );
		}

		/// <summary>
		/// Shifts the characters before pos one place left, discarding position 0, then writes c at
		/// pos. Example with empty,1,2 and 5 at pos 2: position 0 takes '1', position 1 takes '2',
		/// and position 2 becomes '5', giving 125. Unlike CanInsertCharAt, this rejects pos equal
		/// to Count.
		/// </summary>
		internal override bool InsertCharAt( int pos, char c )
		{
			if ( pos < 0 || pos >= this.DisplayChars.Count )
				return false;

			// Captured before the shift; the loop below only touches positions below pos.
			DisplayCharBase curr_disdc					= SafeDisplayCharAt( pos );
				
			if ( ! CanInsertCharAt( pos, c ) )
				return false;

			for ( int i = 0; i < pos; i++ ) 
			{
				DisplayCharBase to_disdc				= SafeDisplayCharAt( i );
				DisplayCharBase from_disdc				= SafeDisplayCharAt( i + 1 );

				if ( !to_disdc.IsEditable )
					continue;

				// A non-editable neighbour is skipped by looking further right for the next
				// editable source.
				if ( !from_disdc.IsEditable ) 
				{
					int tmpCount						= 2;
					while ( null != from_disdc && ! from_disdc.IsEditable )
					{
						from_disdc						= SafeDisplayCharAt( i + tmpCount );
						tmpCount++;
					}
				}
				to_disdc.Char							= from_disdc.Char;
			}

			curr_disdc.Char								= c;

			return true;
		}

		/// <summary>
		/// Drops comma characters and accepts the rest only if IsInt does. str itself is not
		/// changed.
		/// </summary>
		public override bool ValidateString( ref string str )
		{
			StringBuilder s			= new StringBuilder( str.Length );
			char commaChar			= this.CommaChar;

			for ( int i = 0; i < str.Length; i++ )
				if ( commaChar != str[i] )
					s.Append( str[i] );

			if ( IsInt( s.ToString( ) ) )
				return true;

			return false;
		}

		/// <summary>
		/// When modifications are allowed, the raw text is written back through SetText, which
		/// right-aligns it again and skips commas.
		/// </summary>
		public override bool ValidateSection( bool contentModificationsAllowed )
		{
			string val							= null;

			val = this.GetText( MaskMode.Raw );

			if ( IsInt( val ) )
			{
				if ( contentModificationsAllowed )
					SetText( val );
				return true;	
			}
			else
				return false;
		}

		public override Orientation Orientation
		{
			get
			{
				// Matches the way SetText fills from the right and inserts push digits leftwards.
				return Infragistics.Win.UltraWinMaskedEdit.Orientation.RightToLeft;
			}
		}

		/// <summary>
		/// Creates one DigitChar per digit, plus one for the sign slot. Comma positions are
		/// numbered without the sign slot, hence i - 1: with a sign and commaPositions {2}, display
		/// character 3 gets the comma.
		/// </summary>
		protected virtual void CreateDisplayChars( )
		{
			DigitChar dc = null;
			int count = digits + (this.signType == SignDisplayType.None ? 0 : 1);
			for (int i = 0; i < count; i++)
			{ 
				dc = new DigitChar( this );
				this.DisplayChars.Add( dc ); 
				
				if( commaPositions != null )
				{
					if(-1 != Array.IndexOf(commaPositions, this.signType == SignDisplayType.None ? i : i - 1 ) ) 
						dc.HasComma = true;
				}
			}
		}

		/// <summary>
		/// The destination must have exactly the same runtime type. The comma array is copied into
		/// a new array so the two sections never share it; when this section has none, the
		/// destination keeps its own. digits and signType come from the destination's constructor
		/// rather than from here.
		/// </summary>
		internal override void InternalCopy( SectionBase dest )
		{
			if ( this.GetType( ) != dest.GetType( ) )
				throw new ArgumentException(SR.GetString("LE_ArgumentException_146"), SR.GetString("LE_ArgumentException_146"));

			base.InternalCopy( dest );

			NumberSection nsDest = (NumberSection)dest;
			if ( null != this.commaPositions )
			{
				nsDest.commaPositions = new int[ this.commaPositions.Length ];
				this.commaPositions.CopyTo( nsDest.commaPositions, 0 );
			}
			nsDest.maxValue = this.maxValue;
			nsDest.minValue = this.minValue;
		}

		/// <summary>
		/// Builds a section with the same layout, copies state into it, then attaches it to the
		/// given collection.
		/// </summary>
		internal override SectionBase InternalClone( SectionsCollection sections )
		{
			NumberSection s = new NumberSection( digits, commaPositions, signType );

			this.InternalCopy( s );
			s.InitSectionsCollection( sections );

			return s;
		}
	}

	/// <summary> MonthSection date section for the monthsection </summary>
	public sealed class MonthSection  : NumberSection
	{
		/// <summary> MonthSection constructor. </summary> 
		public MonthSection( ): base( 2 )
		{	
			// Replaces the base limits of 0..99 that two unsigned digits give.
			this.MinValue								= 1;
			this.MaxValue								= 12;
		}

		/// <summary> validates that the string is a valid month and if it is it sets the str to a valid month. </summary> 
		/// <param name="str"></param>
		/// <returns></returns>
		public override bool ValidateString( ref string str )
		{
			int monthInt								= -1;

			try 
			{
				// NumberStyles.None accepts digits only, with no sign, whitespace or separators. A
				// valid value is rewritten without leading zeros, so 07 becomes 7.
				monthInt								= Int32.Parse( str, System.Globalization.NumberStyles.None );	
			} 
			catch ( Exception )
			{
				return false;
			}

			if ( monthInt >= 1 && monthInt <= 12 )
			{
				str = monthInt.ToString( );
				return true;
			}
			else
				return false;
		}

		public override bool ValidateSection( bool contentModificationsAllowed )
		{
			// The base check may rewrite the text; the parsed value must then be 1 to 12.
			if ( ! base.ValidateSection( contentModificationsAllowed ) )
				return false;

			decimal val;
			if ( ! ParseToInt( out val ) )
				return false;

			if ( System.Decimal.One > val || new decimal( 12 ) < val )
				return false;

			return true;	
		}

		internal override void SetText( string text )
		{
			// Zero-pads to two digits before the right-aligned fill, so 7 becomes 07.
			base.SetText( text.PadLeft( NumberOfDigits, '0' ));
		}

		internal override bool CanInsertCharAt( int pos, char c )
		{
			if ( !base.CanInsertCharAt( pos, c ) )
				return false;
 
			// Typing at position 0 overwrites the first digit while the second digit, c2, stays. A
			// second digit above 2 allows only a leading 0, and any filled second digit refuses a
			// leading 2 or more, so 13 and 20 are both refused.
			if ( 0 == pos ) // First char in the month section
			{
				char c2											  = DisplayChars[1].Char;
				if ( c2 > '2' && c > '0')
					return false;
				
				if ( '\0' != c2 && c >= '2')
					return false;
			}
			
			// Typing at position 1 shifts the current second digit into first place, making it the
			// tens digit. A tens digit above 1 is refused, and 1 allows only 0 to 2, as in 12.
			if ( 1 == pos )
			{
				char c1											  = DisplayChars[1].Char;
				if ( c1 > '1')
					return false;
				
				if ( '1' == c1 && c > '2')
					return false;
			}

			return true;
		}

		internal override SectionBase InternalClone( SectionsCollection sections )
		{
			MonthSection s									= new MonthSection( );

			this.InternalCopy( s );
			s.InitSectionsCollection( sections );

			
			return s;
		}
	}

	/// <summary>
	/// DaySection constructor.
	/// </summary>
	public sealed class DaySection  : NumberSection
	{		
		/// <summary> DaySection constructor. </summary> 
		public DaySection( ): base( 2 )
		{	
			// Replaces the base limits of 0..99.
			this.MinValue					= 1;
			this.MaxValue					= 31;
		}

		/// <summary> validates that the string is a valid day and if it is it sets the str to the value. </summary> 
		/// <param name="str"></param>
		/// <returns></returns>
		public override bool ValidateString( ref string str )
		{
			int dayInt						= -1;

			try 
			{
				// Digits-only parse; leading zeros are dropped on success.
				dayInt						= Int32.Parse( str, System.Globalization.NumberStyles.None );	
			} 
			catch ( Exception )
			{
				return false;
			}

			if ( dayInt >= 1 && dayInt <= 31 )
			{
				str = dayInt.ToString( );
				return true;
			}
			else
				return false;
		}

		internal override void SetText( string text )
		{
			base.SetText( text.PadLeft( NumberOfDigits, '0' ));
		}

		internal override bool CanInsertCharAt( int pos, char c )
		{
			if ( !base.CanInsertCharAt( pos, c ) )
				return false;

			// Position 0 overwrites the first digit and c2 stays. With a second digit of 0 or 1,
			// the first may go up to 3, as in 31. With a higher second digit, the first may go up
			// to 2, as in 29.
			if ( 0 == pos )
			{
				char c2						= DisplayChars[1].Char;
				if ( '\0' != c2 && c2 <= '1' && c > '3' )
					return false;
				
				if ( '\0' != c2 && c2 > '1' && c > '2' )
					return false;
			}
			
			// Position 1 makes the current second digit the tens digit. A tens digit above 3 is
			// refused, and 3 allows only 0 or 1.
			if ( 1 == pos )
			{
				char c1						= DisplayChars[1].Char;
				if ( c1 > '3' )
					return false;
				
				if ( c1 > '2' && c > '1' )
					return false;
			}
			return true;
		}

		public override bool ValidateSection( bool contentModificationsAllowed )
		{
			if ( ! base.ValidateSection( contentModificationsAllowed ) )
				return false;

			decimal val;
			if ( ! ParseToInt( out val ) )
				return false;

			// Values outside 1..31 fail even though the text parsed.
			if ( System.Decimal.One > val || new decimal( 31 ) < val )
				return false;
			
			return true;	
		}

		internal override SectionBase InternalClone( SectionsCollection sections )
		{
			DaySection s					= new DaySection( );

			this.InternalCopy( s );
			s.InitSectionsCollection( sections );

			
			return s;
		}
	}

	/// <summary> YearSection constructor. </summary> 
	public sealed class YearSection : NumberSection
	{
		/// <summary>
		/// A four-digit year unless constructed with false, which gives a two-digit section.
		/// </summary>
		private bool isFourDigits = true;

		/// <summary> YearSection constructor. </summary> 
		public YearSection( bool isFourDigits ): base( isFourDigits ? 4 : 2 )
		{	
			this.isFourDigits = isFourDigits;
			
			// Replaces the base limits of 0 to 9999 or 0 to 99 with 0..9999 for both widths.
			MinValue			= 0;
			MaxValue			= 9999;
		}

		/// <summary>
		/// Reads the number and expands it with ConvertToFourYear when only two digits are present.
		/// A two-digit section is always expanded; a four-digit section only when its first two
		/// positions are empty. Throws when the text does not parse.
		/// </summary>
		internal int GetYear( )
		{
			int yearInt = this.ToInt( );
			
			if ( isFourDigits )
			{
				if ( '\0' == this.DisplayChars[0].Char && '\0' == this.DisplayChars[1].Char )
					yearInt = EditorWithMask.ConvertToFourYear( yearInt );
			}
			else
				yearInt = EditorWithMask.ConvertToFourYear( yearInt );

			return yearInt;
		}

		public override bool ValidateSection( bool contentModificationsAllowed )
		{
			// Passes false so the base never rewrites the text; any rewrite is done below instead.
			if ( ! base.ValidateSection( false ) )
				return false;

			if ( contentModificationsAllowed )
			{
				try
				{
					// Four-digit sections are rewritten as the expanded, zero-padded year, so a
					// year of 7 becomes 0007. A parse failure is written to the trace at Info
					// level and validation still returns true.
					if ( this.isFourDigits )
					{
						int year = this.GetYear();
						
						SetText( NumberSection.PadNumber( year, 4 ) );
					}
				}
				catch ( Exception exc )
				{
					Act.Shared.Diagnostics.Trace.WriteLine(exc, Act.Shared.Diagnostics.TraceCategory.MaskedEdit, System.Diagnostics.TraceLevel.Info);
				}
			}

			return true;
		}

		/// <summary>
		/// An empty or non-integer year is replaced by the current year and counts as spun. A
		/// two-digit section keeps that year's last two digits through the right-aligned SetText.
		/// Only if this throws does the normal step-or-limit spin run.
		/// </summary>
		internal override bool Spin( bool up, bool setLimit )
		{
			string str	   = this.GetText( MaskMode.Raw );
			if ( null == str  || str.Length <= 0 || false == this.IsInt( str ) )
			{
                try
                {
                    this.SetText( DateTime.Now.Year.ToString() );
                    return true;
                }
                catch ( Exception exc )
                {
					Act.Shared.Diagnostics.Trace.WriteLine(exc, Act.Shared.Diagnostics.TraceCategory.MaskedEdit, System.Diagnostics.TraceLevel.Info);
                }
			}

            return base.Spin( up, setLimit );
		}

		internal override void SetText( string text )
		{
			// Zero-pads to the section width before the right-aligned fill.
			base.SetText( text.PadLeft( NumberOfDigits, '0' ));
		}

		internal override SectionBase InternalClone( SectionsCollection sections )
		{
			YearSection s = new YearSection( isFourDigits );

			this.InternalCopy( s );
			s.InitSectionsCollection( sections );

			return s;
		}
	}

	/// <summary> HourSection constructor. </summary> 
	public sealed class HourSection : NumberSection
	{
		/// <summary> HourSection constructor. </summary> 
		public HourSection( ): base( 2 )
		{	
			// Twenty-four-hour limits; setting MaxValue to 12 or less switches CanInsertCharAt to
			// its twelve-hour rules.
			this.MinValue								= 0;
			this.MaxValue								= 23;
		}

		/// <summary> validates that the string is a valid hour and if it is it sets the str to a valid hour. </summary> 
		/// <param name="str"></param>
		/// <returns></returns>
		public override bool ValidateString( ref string str )
		{
			int hourInt = -1;

			try 
			{
				hourInt = System.Int32.Parse( str, System.Globalization.NumberStyles.None );	
			} 
			catch ( Exception )
			{
				return false;
			}

			// Checks against the current limits, so a lowered MaxValue also restricts validated
			// strings.
			if ( hourInt >= this.MinValue && hourInt <= this.MaxValue )
			{
				str = hourInt.ToString( );
				return true;
			}
			else
				return false;
		}

		internal override void SetText( string text )
		{
			base.SetText( text.PadLeft( NumberOfDigits, '0' ));
		}

		public override bool ValidateSection( bool contentModificationsAllowed )
		{
			if ( ! base.ValidateSection( contentModificationsAllowed ) )
				return false;

			decimal val;
			if ( ! ParseToInt( out val ) )
				return false;

			if ( this.MinValue > val || this.MaxValue < val )
				return false;

			return true;	
		}

		internal override bool CanInsertCharAt( int pos, char c )
		{
			if ( !base.CanInsertCharAt( pos, c ) )
				return false;

			if ( this.MaxValue > new decimal( 12 ) ) // Handle 24 hours	
			{
				// Position 0 overwrites the first digit and c2 stays. A second digit above 3
				// allows only 0 or 1 first, and any filled second digit refuses a first digit
				// above 2.
				if ( 0 == pos )
				{
					char c2											  = DisplayChars[1].Char;
					if ( c2 > '3' && c > '1')
						return false;
				
					if ( '\0' != c2 && c > '2')
						return false;
				}
			
				// Position 1 makes the current second digit the tens digit. A tens digit above 2
				// is refused, and 2 allows only 0 to 3, as in 23.
				if ( 1 == pos )
				{
					char c1											  = DisplayChars[1].Char;
					if ( c1 > '2')
						return false;
				
					if ( '2' == c1 && c > '3')
						return false;
				}
			}
			else // Handle 12 hours
			{
				// Twelve-hour rules: a second digit above 2 allows only a leading 0, and any
				// filled second digit allows only a leading 0 or 1.
				if ( 0 == pos )
				{
					char c2											  = DisplayChars[1].Char;
					if ( c2 > '2' && c > '0')
						return false;
				
					if ( '\0' != c2 && c > '1')
						return false;
				}
			
				// A tens digit above 1 is refused, and 1 allows only 0 to 2, as in 12.
				if ( 1 == pos )
				{
					char c1											  = DisplayChars[1].Char;
					if ( c1 > '1')
						return false;
				
					if ( '1' == c1 && c > '2')
						return false;
				}
			}
			
			return true;
		}

		internal override SectionBase InternalClone( SectionsCollection sections )
		{
			HourSection s				= new HourSection( );

			this.InternalCopy( s );
			s.InitSectionsCollection( sections );

			return s;
		}

	}

	/// <summary> AMPMSection constructor. </summary> 
	public sealed class AMPMSection : DisplayCharsEditSection
	{
		/// <summary>
		/// Marker texts, compared by position and case-insensitively in the current culture.
		/// </summary>
		private string amValue;
		private string pmValue;

		internal AMPMSection( string amValue, string pmValue )
		{
			// Both markers are required because their lengths set the number of display
			// characters.
			if ( null == amValue )
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_85"), SR.GetString("LE_ArgumentNullException_86"));
			if ( null == pmValue )
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_87"), SR.GetString("LE_ArgumentNullException_88"));

			this.amValue = amValue;
			this.pmValue = pmValue;

			CreateDisplayChars( );
		}

		internal string AMValue
		{
			get
			{
				return this.amValue;
			}
		}

		internal string PMValue
		{
			get
			{
				return this.pmValue;
			}
		}

		internal override bool SupportsSpinning
		{
			get
			{
				return true;
			}
		}

		internal override bool CanSpin( bool up )
		{
			// Spinning only toggles the marker, so it is always possible.
			return true;
		}

		internal override bool Spin( bool up, bool setLimit )
		{
			this.ToggleAMPM( );
			return true;
		}

		/// <summary>
		/// Case-insensitive. The am text switches to pm, the pm text switches to am, and any other
		/// text, including empty, becomes am.
		/// </summary>
		internal void ToggleAMPM( )
		{
			string val									  = this.GetText( MaskMode.Raw );
			
			if ( string.Compare( val, this.amValue, true, System.Globalization.CultureInfo.CurrentCulture ) == 0 )
				this.SetText( this.pmValue );
			else if ( string.Compare( val, this.pmValue, true, System.Globalization.CultureInfo.CurrentCulture ) == 0 )
				this.SetText( this.amValue );
			else 
				this.SetText( this.amValue );
		}

		internal override bool IsInputFull( )
		{
			// Full only when the raw text equals one of the markers, ignoring case.
			string val									  = this.GetText( MaskMode.Raw );

			if ( ( string.Compare( amValue, val, true, System.Globalization.CultureInfo.CurrentCulture ) == 0 ) || 
				( string.Compare( pmValue, val, true, System.Globalization.CultureInfo.CurrentCulture ) == 0 ) )

				return true;
			
			return false;
		}

		private void CreateDisplayChars( )
		{
			// The width is the longer marker's length, so AM and PM give two characters.
			int max = Math.Max( this.amValue.Length, this.pmValue.Length );

			// One character for each width
			//
			for ( int i = 0; i < max; i++ )
			{
				this.DisplayChars.Add( new CustomDisplayChar( this ) );
			}
		}

		internal override SectionBase InternalClone( SectionsCollection sections )
		{
			AMPMSection s = new AMPMSection( amValue, pmValue );

			this.InternalCopy( s );
			s.InitSectionsCollection( sections );

			return s;
		}

		/// <summary>
		/// Display character that accepts only letters matching either marker at its own index.
		/// </summary>
		private sealed class CustomDisplayChar : DisplayCharBase
		{
			#region CustomDisplayChar constructor

			internal CustomDisplayChar( AMPMSection section )
				: base( section )
			{
				if ( null == section )
					throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_90"),
						SR.GetString("LE_ArgumentNullException_89"));

				// allows optionally suppress the char.
				//
				this.IncludeMethod = DisplayCharIncludeMethod.Always;
			}

			#endregion CustomDisplayChar constructor

			#region CustomDisplayChar Overrides

			internal override bool IsEditable
			{
				get
				{
					return true;
				}
			}

			/// <summary>
			/// c must equal the am or pm character at this index, ignoring case. Past index 0, the
			/// previous display character must also accept the preceding character of the same
			/// marker, and that check recurses back to index 0.
			/// </summary>
			internal override bool MatchChar( char c )
			{
				char cf = this.Filter( c );

				AMPMSection section						= (AMPMSection)this.Section;
				DisplayCharsCollection chars			= section.DisplayChars;
				int currIdx								= this.Index;
				bool amMatch							= false;
				bool pmMatch							= false;
				
				char charToCompare						= char.ToLower( c, System.Globalization.CultureInfo.CurrentCulture );

				// A marker shorter than this index cannot match here.
				if ( section.amValue.Length > currIdx && char.ToLower( section.amValue[currIdx], System.Globalization.CultureInfo.CurrentCulture ) == charToCompare )
					amMatch								= true;					

				if ( section.pmValue.Length > currIdx && char.ToLower( section.pmValue[currIdx], System.Globalization.CultureInfo.CurrentCulture ) == charToCompare )
					pmMatch								= true;

				if ( !amMatch && !pmMatch ) //case of nothing matching.
					return false;

				// If this is the first character available then don't check the previous chars, 
				// because there are none.
				//
				if ( 0 == currIdx )
					return true;

				// Check that the previous character matches either the pm or am string, otherwise
				// we depend upon the developer to definatively set the first am or pm char.
				//
				if ( amMatch && PrevDisplayChar.MatchChar( section.amValue[currIdx - 1] ) )
					return true;
					
				if ( pmMatch && PrevDisplayChar.MatchChar( section.pmValue[currIdx - 1] ) )
					return true;
					
				return false;
			}
			
			internal override char Char
			{
				get
				{
					// A stored character that no longer matches reads as empty.
					if ( ! MatchChar( this.inputChar ) )
						return '\0';

					return this.inputChar;
				}
				set
				{
					// Input that does not match is stored as empty; input that matches passes
					// through Filter before it is stored.
					char ch = value;
					if ( value != '\0' )
						if ( ! this.MatchChar( ch ) )
							ch = '\0';

					if ( '\0' != ch )
						ch = Filter( ch );

					if ( ch != inputChar )
						this.inputChar = ch;
				}
			}

			internal override void InternalCopy( DisplayCharBase dest )
			{
				base.InternalCopy( dest );

				// inputChar is copied directly, bypassing the setter's matching; the cast requires
				// a CustomDisplayChar destination.
				CustomDisplayChar dc = (CustomDisplayChar) dest;
				dc.inputChar = this.inputChar;
			}

			internal override DisplayCharBase InternalClone( SectionBase section )
			{
				// The cast throws when the target section is not an AMPMSection.
				CustomDisplayChar dc = new CustomDisplayChar( (AMPMSection)section );
				InternalCopy( dc );
				return dc;
			}

			#endregion CustomDisplayChar Overrides

			#region CustomDisplayChar property(s)

			private char inputChar;

			#endregion CustomDisplayChar property(s)
		}
	}
 
	/// <summary> MinuteSection constructor. </summary> 
	public sealed class MinuteSection  : NumberSection
	{		
		/// <summary> MinuteSection constructor. </summary> 
		public MinuteSection( ): base( 2 )
		{	
			// Replaces the base limits of 0..99.
			this.MinValue			= 0;
			this.MaxValue			= 59;
		}

		/// <summary> validates that the string is a valid minute and if it is it sets the str to a valid minute. </summary> 
		/// <param name="str"></param>
		/// <returns></returns>
		public override bool ValidateString( ref string str )
		{
			int minuteInt			= -1;

			try 
			{
				// Digits-only parse; leading zeros are dropped on success.
				minuteInt			= System.Int32.Parse( str, System.Globalization.NumberStyles.None );	
			} 
			catch ( Exception )
			{
				return false;
			}

			if ( minuteInt >= 0 && minuteInt <= 59 )
			{
				str					= minuteInt.ToString( );
				return true;
			}
			else
				return false;
		}

		public override bool ValidateSection( bool contentModificationsAllowed )
		{
			if ( ! base.ValidateSection( contentModificationsAllowed ) )
				return false;

			decimal val;
			if ( ! ParseToInt( out val ) )
				return false;

			// 59 is the last accepted minute.
			if ( val < 0 || val >= new decimal( 60 ) )
				return false;
			
			return true;	
		}

		internal override void SetText( string text )
		{
			// Zero-pads to two digits, so 5 becomes 05.
			base.SetText( text.PadLeft( NumberOfDigits, '0' ));
		}

		internal override SectionBase InternalClone( SectionsCollection sections )
		{
			MinuteSection s		= new MinuteSection( );

			this.InternalCopy( s );
			s.InitSectionsCollection( sections );

			return s;
		}
	}

	/// <summary> SecondSection constructor. </summary> 
	public sealed class SecondSection	: NumberSection
	{		
		/// <summary> SecondSection constructor. </summary> 
		public SecondSection( ): base( 2 )
		{	
			// Replaces the base limits of 0..99.
			this.MinValue		= 0;
			this.MaxValue		= 59;
		}

		/// <summary> validates that the string is a valid second and if it is it sets the str to a valid second. </summary> 
		/// <param name="str"></param>
		/// <returns></returns>
		public override bool ValidateString( ref string str )
		{
			int secondInt		= -1;

			try 
			{
				// Digits-only parse; leading zeros are dropped on success.
				secondInt		= System.Int32.Parse( str, System.Globalization.NumberStyles.None );	
			} 
			catch ( Exception )
			{
				return false;
			}

			if ( secondInt >= 0 && secondInt <= 59 )
			{
				str = secondInt.ToString( );
				return true;
			}
			else
				return false;
		}

		internal override void SetText( string text )
		{
			// Zero-pads to two digits, so 5 becomes 05.
			base.SetText( text.PadLeft( NumberOfDigits, '0' ));

		}

		public override bool ValidateSection( bool contentModificationsAllowed )
		{
			if ( ! base.ValidateSection( contentModificationsAllowed ) )
				return false;

			decimal val;
			if ( ! ParseToInt( out val ) )
				return false;

			// 59 is the last accepted second.
			if ( val < 0 || val >= new decimal( 60 ) )
				return false;
			
			return true;	
		}

		internal override SectionBase InternalClone( SectionsCollection sections )
		{
			SecondSection s = new SecondSection( );

			this.InternalCopy( s );
			s.InitSectionsCollection( sections );

			return s;
		}
	}

}
