/*
 * Holds the digits after a decimal separator as a fixed row of digit characters, one per digit,
 * with values running from 0 up to 1 minus one step of the last digit. Typed characters are
 * inserted by pushing later digits right, and deletions pull them left, so the section's own
 * shifting replaces the base-class shift operations, which are turned off. Spinning goes through
 * GetFractionValue, DeltaValue and SetFractionValue: the current digits are read as a fraction,
 * one step is added or removed, and the result is written back as padded digit text.
 * ValidateSection closes gaps and PadWithZero fills the trailing empty places with zeros.
 */
using System;
using Infragistics.Shared;
using System.Globalization;
using System.Windows.Forms;
using System.Text;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    /// <summary>
    /// The FractionPart section can be used to group adjacent DigitChars for the sake of input validation and display.
    /// </summary>
    public sealed class FractionPart : EditSectionBase
	{
		private double minValue;
		private double maxValue;
		private int digits = 2;

		internal FractionPart(int digits) : base()
		{
			this.digits = digits;
			this.minValue = 0.0;
			// The largest value the digits can show: with 2 digits this is 1 - 0.01 = 0.99.
			this.maxValue = 1.0 - Math.Pow(10.0, -digits);

			CreateDisplayChars();
		}

		internal double MinValue
		{
			get
			{
				return this.minValue;
			}
		}

		internal double MaxValue
		{
			get
			{
				return this.maxValue;
			}
		}

		internal double DeltaValue
		{
			get
			{
				// One unit in the last digit, which is the spin step: 0.01 for 2 digits.
				double delta = Math.Pow(10.0, -digits);
				return delta;
			}
		}

		#region CanInsertCharAt
		internal override bool CanInsertCharAt(int pos, char c)
		{
			// pos equal to Count is past the last char, so it is refused before the indexer call
			// below.
			if (pos < 0 || pos >= this.DisplayChars.Count)
				return false;
			
			DisplayCharBase digitChar = this.DisplayChars[pos];
			if (digitChar == null)
				return false;

			if (digitChar.IsEditable == false)
				return false;
			if (! digitChar.MatchChar(c))
				return false;

			// Inserting pushes the last digit out, so insertion is allowed only when that digit is
			// empty or a zero that can be dropped without changing the value.
			if (! this.LastDisplayChar.IsEmpty )
				if (this.LastDisplayChar.Char != '0') 
					return false;

			return true;
		}
		#endregion CanInsertCharAt

		#region InsertCharAt
		internal override bool InsertCharAt(int pos, char c)
		{
			if (c == TermValidator.NullChar )
				return false;
		
			if (CanInsertCharAt(pos, c))
			{	
				// Shifts right from the end down to pos; the old last char is overwritten. Example
				// with chars "30", inserting '5' at 0: the chars become "33" and then "53", and
				// the trailing zero is dropped.
				for (int i = this.DisplayChars.Count -1; i > pos; i--)
					this.DisplayChars[i].Char = this.DisplayChars[i-1].Char;

				this.DisplayChars[pos].Char = c;
				return true;
			}

			return false;
		}
		#endregion InsertCharAt

		#region DeleteCharAndShift
		internal override bool DeleteCharAndShift(int pos)
		{
			return DeleteCharsAndShift(pos, 1);
		}
		#endregion DeleteCharAndShift

		internal override bool DeleteCharsAndShift(int pos, int count)
		{
			int displayCharCount = this.DisplayChars.Count;
			if (pos < 0 || pos >= displayCharCount)
				return false;

			// Pulls each char count places to the left; places with nothing to pull become
			// NullChar.
			for (int j = pos; j < displayCharCount; j++)
			{
				char c = TermValidator.NullChar;
			
				if (count + j < displayCharCount)
					c = this.DisplayChars[count + j].Char;

				this.DisplayChars[j].Char = c;
			}

			// Blanks the last count places so that no copy of a shifted char is left at the end.
			for (int k = 0; k < count; k++)
				this.DisplayChars[displayCharCount - k - 1].Char = TermValidator.NullChar;

			return true;
		}


		#region SetText
		/// <summary>
		/// Copy the input to the editable chars of DisplayChars
		/// </summary>
		/// <param name="text"></param>
		internal override void SetText(string text)
		{
			int pos = 0;
			
			// Editable chars are filled in order from the text; a short text leaves the remaining
			// chars as NullChar, and extra text is ignored.
			for(int i = 0; i < this.DisplayChars.Count; i++)
			{
				
				DisplayCharBase displayChar = this.DisplayChars[i];
				
				if (! displayChar.IsEditable)
					continue;

				char c = TermValidator.NullChar;
				if (pos >= 0 && pos < text.Length)
					c = text[pos++];

				displayChar.Char = c;
			}
		}
		#endregion SetText

		#region IsInputFull
		internal override bool IsInputFull()
		{
			bool b = base.IsInputFull();
			if (b)
				return b;
			
			// Mirrors the insertion rule: the section counts as full only when the last digit
			// holds a non-zero char, because only then is an insertion refused.
			if (this.LastDisplayChar.IsEmpty )
				return false;

			if (this.LastDisplayChar.Char == '0') 
				return false;

			return true;
		}
		#endregion IsInputFull

		#region EraseChars
		internal override void EraseChars(int startIndex, int endIndex)
		{
			int i;

			// erase first [startIndex , endIndex] chars and shift 
			if (startIndex > endIndex)
			{
				int temp = startIndex;
				startIndex = endIndex;
				endIndex = temp;
			}

			int span = 1 + endIndex - startIndex;
			
			for (i = startIndex; i < this.DisplayChars.Count ; i++)
			{
				if (i >= this.DisplayChars.Count)
					continue;

				char nchar = '\0';
				if (i + span < this.DisplayChars.Count)
					nchar = this.DisplayChars[i + span].Char;

				if (this.DisplayChars[i].IsEditable)
					this.DisplayChars[i].Char = nchar;

			}
		}
		#endregion EraseChars

		#region GetValueIfInserted
		private double GetValueIfInserted(int pos, char c)
		{
			int i;
			int count = this.DisplayChars.Count;

			string strValue = String.Empty;

			for(i = 0; i < count; i++)
			{
				DisplayCharBase displayChar = this.DisplayChars[i];

				if (displayChar is DigitChar == false)
					break;

				if (i == pos)
					strValue += displayChar.Char.ToString();

				strValue += displayChar.Char.ToString();
			}

			if (i == pos)
				strValue += "c";

			if (strValue.Length <= 0)
				strValue = "0";

			return Double.Parse("0." + strValue);
		}
		#endregion GetValueIfInserted

		internal double GetFractionValue()
		{
			// Starts the string as "0" followed by the separator. Only digit chars are appended
			// after it, so empty places are skipped.
			StringBuilder sb = new StringBuilder("0" + this.DecimalSeperatorChar.ToString(), 5 + this.DisplayChars.Count);

			int i;
			int count;

			for (i = 0, count = this.DisplayChars.Count; i < count; i++)
			{
				char cc = this.DisplayChars[i].Char;
				if (cc != TermValidator.NullChar)
				{
					bool isDigit = Char.IsDigit(cc);
					if (isDigit )
						sb.Append(cc);
				}
			}
			// The trailing '0' leaves the value unchanged and gives a number to parse when no
			// digits are filled. Example: "25" becomes "0" + separator + "250", which is 0.25.
			sb.Append('0');

			return Double.Parse(sb.ToString());
		}
		
		internal bool IsSectionEmpty
		{
			get
			{
				// All chars are checked, not only the editable ones.
				for(int i = 0; i < this.DisplayChars.Count; i++)
				{
					DisplayCharBase displayChar = this.DisplayChars[i];
					if ( displayChar.Char != TermValidator.NullChar ) 
						return false;
				}

				return true;
			}
		}

		// disable those methods
		#region CanShiftRight
		internal override bool CanShiftRight(int from, int positionsToShift)
		{
			// These shift operations return false because insertion and deletion in this section
			// do their own shifting.
			return false;
		}
		#endregion CanShiftRight

		#region CanShiftLeft
		internal override bool CanShiftLeft(int from, int positionsToShift)
		{
			return false;
		}
		#endregion CanShiftLeft

		#region ShiftLeft
		internal override bool ShiftLeft(int from, int positionsToShift)
		{
			return false;
		}
		#endregion ShiftLeft

		#region ShiftRight
		internal override bool ShiftRight(int from, int positionsToShift)
		{
			return false;
		}
		#endregion ShiftRight

		#region DeleteCharWithNoShift
		internal override bool DeleteCharWithNoShift(int pos)
		{
			return false;
		}
		#endregion DeleteCharWithNoShift

		#region ValidateSection
		/// <summary>
		/// Method to validate all of the input entered into the editable chars of the section.
		/// If the section fails validation false is returned.
		/// </summary>
		/// <returns>Method returns  false if the section fails validation. True if valid.</returns>
		public override bool ValidateSection(bool contentModificationsAllowed)
		{

			if (contentModificationsAllowed)
			{
				int count = this.DisplayChars.Count;

				// Each empty char that comes before the last filled one is removed and the chars
				// after it are pulled left. i-- checks the same place again after the shift.
				// Example: "_5" becomes "5_".
				for (int i = 0; i < count; i ++)
				{
					DisplayCharBase displayChar = this.DisplayChars[i];
				
					if (displayChar.IsEmpty == false)
						continue;

					if (this.LastFilledChar == null || displayChar.Index >= this.LastFilledChar.Index)
						break;

					this.DeleteCharAndShift( i );
					i--;
				}
			}
			// The section always passes; at most its content is compacted.
			return true;
		}
		#endregion ValidateSection

		#region PadWithZero
		internal void PadWithZero()
		{
			
			int count = this.DisplayChars.Count;
			// Works from the right and stops at the first filled char, so only trailing gaps
			// become zeros: "5_" becomes "50".
			for( int i = count -1; i >= 0; i -- )
			{
				DisplayCharBase displayChar = this.DisplayChars[i];
				
				if (displayChar == null)
					continue;
				
				if ( !displayChar.IsEmpty )
					break;

				displayChar.Char = '0';
			}
		}
		#endregion PadWithZero

		#region Orientation
		public override Orientation Orientation
		{
			get
			{
				return Orientation.LeftToRight;
			}
		}
		#endregion Orientation

		#region ValidateString
		public override bool ValidateString(ref string str)
		{
			// Any non-digit rejects the whole string; an empty string passes.
			for (int i = 0; i < str.Length; i++ )
			{
				if (!Char.IsDigit(str, i))
					return false;
			}
			
			// Extra digits are cut off on the right: "12345" with 2 places becomes "12".
			if (str.Length > this.DisplayChars.Count)
				str = str.Substring(0, this.DisplayChars.Count);

			return true;
		}
		#endregion ValidateString

		#region CreateDisplayChars
		private void CreateDisplayChars()
		{
			// Clearing first leaves exactly one DigitChar per digit.
			this.DisplayChars.Clear();
			for(int i =0; i < this.digits; i++)
			{
				this.DisplayChars.Add(new DigitChar(this));
			}
		}
		#endregion CreateDisplayChars

		#region SupportsSpinning
		internal override bool SupportsSpinning
		{
			get
			{
				return true;
			}
		}
		#endregion SupportsSpinning

		#region CanSpin
		internal override bool CanSpin(bool up)
		{
			string text = this.GetText(MaskMode.Raw);
			
			// An empty section can always spin, because Spin then starts from MinValue.
			if (text == null || text.Length == 0)
				return true;

			double v;
			try
			{
				v = this.GetFractionValue();
			}
			catch(Exception)
			{
				return false;
			}
			
			// A step is allowed only while the result stays inside [MinValue, MaxValue].
			if (up)
				return this.DeltaValue + v <= this.MaxValue;
			else
				return v - this.DeltaValue >= this.MinValue;
		}
		#endregion CanSpin

		internal void SetFractionValue(double fractionValue)
		{
			// Only the fractional part is kept. Example: 1.37 gives about 0.37, then 37 with 2
			// digits, and that number is written through PadNumber and SetText. On an exception
			// the text stays unchanged.
			fractionValue -= Math.Floor(fractionValue);
			try
			{
				int intVal = (int)Math.Round(fractionValue * Math.Pow(10.0, digits), digits);
				this.SetText(NumberSection.PadNumber(intVal, digits) );
				
			}
			catch(Exception)
			{
			}
		}
	
		#region Spin
		internal override bool Spin(bool up, bool setLimit)
		{
			try
			{
				double dv;
				// With setLimit the section jumps straight to MaxValue or MinValue.
				if (setLimit)
					dv = up ? this.MaxValue : this.MinValue;
				else
				{

					string text = this.GetText(MaskMode.Raw);
				
					// `&` evaluates both operands. Spinning up from empty starts at MinValue with
					// no step added.
					if ((text == null || text.Length == 0) & up)
						dv = this.MinValue;
					else
					{
						if (text != null && text.Length > 0 && IsInt(text))
							dv = Double.Parse("0." + text, CultureInfo.InvariantCulture);
						else
							dv = up ? this.MinValue - 1.0 : this.MaxValue + 1.0;

						dv = up ? dv + this.DeltaValue : dv - this.DeltaValue;
					}
				}

				// Values outside the range are dropped, so spinning up from "99" leaves the digits
				// as they are. The method still returns true.
				if (dv >= this.MinValue && dv <= this.MaxValue)
					this.SetFractionValue(dv);

				return true;
			}
			catch(Exception)
			{

			}
			return false;
		}
		#endregion Spin

		#region InternalClone
		internal override SectionBase InternalClone(SectionsCollection sections)
		{
			// The copy has the same digit count, takes its contents from InternalCopy and is then
			// attached to the given collection.
			FractionPart cc = new FractionPart(this.digits);
			this.InternalCopy(cc);
			
			cc.InitSectionsCollection(sections);

			return cc;
		}
		#endregion InternalClone

	}
}
